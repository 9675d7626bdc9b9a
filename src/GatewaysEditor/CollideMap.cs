/*
 * Keeps one collision type per map tile in a SIZE x SIZE grid indexed [x, y]. Tiles are read and
 * written singly, copied or exchanged as rectangular blocks, drawn over the visible part of the
 * Map, and saved as run-length pairs. SwapArea returns what it replaced, so calling it again with
 * the returned block restores the earlier tiles.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GatewaysEditor
{
    // One collision tile a map tile.
    class CollideMap
    {
        /// <summary>
        /// Save writes the value as one byte, and Render uses the value minus one as the sprite
        /// column, so the order of the members matters.
        /// </summary>
        public enum TileType : byte
        {
            Empty,
            Solid,       // 'Normal'
            SolidNoGate, // 'Metal'
            Deadly,
            SmallArea
        }

        TileType[,] tiles = new TileType[Map.SIZE, Map.SIZE];

        public TileType GetTile(int x, int y)
        {
            // Reads outside the grid count as Empty, and SetTile below ignores writes outside it.
            if (x < 0 || y < 0 || x >= Map.SIZE || y >= Map.SIZE)
            {
                return TileType.Empty;
            }
            return tiles[x, y];
        }

        public void SetTile(int x, int y, TileType type)
        {
            if (x >= 0 && y >= 0 && x < Map.SIZE && y < Map.SIZE)
            {
                tiles[x, y] = type;
            }
        }

        // the block of tiles at x,y of the size given
        public TileType[,] GetArea(int x, int y, int width, int height)
        {
            TileType[,] area = new TileType[width, height];
            for (int i = 0; i < width; i++)
            {
                for (int j = 0; j < height; j++)
                {
                    // Nothing is clamped here, unlike GetTile, so any part of the block outside
                    // the grid throws IndexOutOfRangeException.
                    area[i, j] = tiles[x + i, y + j];
                }
            }
            return area;
        }

        // puts the block at x,y and returns the block that was there
        public TileType[,] SwapArea(TileType[,] area, int x, int y)
        {
            TileType[,] old = GetArea(x, y, area.GetLength(0), area.GetLength(1));
            for (int i = 0; i < area.GetLength(0); i++)
            {
                for (int j = 0; j < area.GetLength(1); j++)
                {
                    tiles[x + i, y + j] = area[i, j];
                }
            }
            return old;
        }

        public void Render(SpriteBatch batch, Map map)
        {
            int x0, y0, x1, y1;
            map.VisibleTiles(out x0, out y0, out x1, out y1);
            // This is one pixel more than a tile's screen size, so neighbouring tiles overlap by a
            // pixel; at scale 1 it is 33, and a 16-pixel source tile is drawn at 33/16.
            int size = (int)(map.Scale * 32) + 1;
            int tilesize = ContentStore.collidetiles.Height;
            for (int x = x0; x <= x1; x++)
            {
                for (int y = y0; y <= y1; y++)
                {
                    if (tiles[x, y] != TileType.Empty)
                    {
                        Vector2 screen = map.WorldToScreen(new Vector(x << 16, y << 16));
                        // The sprite strip starts at Solid, so Solid takes column 0 and Deadly (3)
                        // takes column 2; Empty is skipped above, so the column is never -1.
                        Rectangle src = new Rectangle(((int)tiles[x, y] - 1) * tilesize, 0, tilesize, tilesize);
                        batch.Draw(ContentStore.collidetiles, screen, src, Color.White, 0, Vector2.Zero,
                            (float)size / tilesize, SpriteEffects.None, 0);
                    }
                }
            }
        }

        // runs of tiles: a count then the type
        public void Save(BinaryWriter writer)
        {
            int run = 0;
            TileType last = TileType.Empty;
            // foreach over a 2D array varies the last index fastest, giving tiles[0,0], tiles[0,1]
            // and so on, which is the order Load rebuilds with pos / SIZE and pos % SIZE.
            foreach (TileType tile in tiles)
            {
                // A run closes only when the type changes, so a run can cross into the next
                // column; an all-Empty map saves as the single pair 1048576, 0.
                if (tile != last && run > 0)
                {
                    writer.Write(run);
                    writer.Write((byte)last);
                    run = 0;
                }
                last = tile;
                run++;
            }
            writer.Write(run);
            writer.Write((byte)last);
        }

        public void Load(BinaryReader reader)
        {
            int pos = 0;
            // Pairs are read until they cover all SIZE * SIZE tiles, so every tile is overwritten.
            while (pos < Map.SIZE * Map.SIZE)
            {
                int run = reader.ReadInt32();
                TileType type = (TileType)reader.ReadByte();
                for (int i = 0; i < run; i++, pos++)
                {
                    tiles[pos / Map.SIZE, pos % Map.SIZE] = type;
                }
            }
        }
    }
}
