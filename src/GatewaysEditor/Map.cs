/*
 * Holds the level's picture as two layers of AREAS x AREAS area models, each covering AREASIZE x
 * AREASIZE tiles, and converts between 16.16 world positions and screen pixels through a centre
 * tile and a scale. Edits work area by area: AddTexture, ChangeGroup and TextureSwap copy an area
 * into a MapUndoItem before changing it, and SwapArea puts a saved model back. Textured rectangles
 * carry a group id that ties together the pieces of one placement across area borders. Render
 * draws the back layer, then the front, through a BasicEffect whose view works in tile units; Save
 * and Load write only areas that hold a model.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GatewaysEditor
{
    // The level's picture: SIZE x SIZE tiles in two layers, front and back, each cut into square areas.
    // Vertex positions are in tiles, texture coordinates in the atlas ContentStore.maptiles.
    class Map
    {
        public const int SIZE = 1024;
        public const int AREASIZE = 32;
        const int AREAS = SIZE / AREASIZE;
        /// <summary>
        /// One area's width in 16.16 units: 32 &lt;&lt; 16 = 2097152.
        /// </summary>
        const int AREA16 = AREASIZE << 16;
        const int MAXPOLY = 2048;

        public enum GridType
        {
            None,
            Normal,
            Mega
        }

        /// <summary>
        /// A null entry is an area with nothing in it; AddTexture creates the model the first time
        /// something is placed there.
        /// </summary>
        GameModelTex[,] front = new GameModelTex[AREAS, AREAS];
        GameModelTex[,] back = new GameModelTex[AREAS, AREAS];

        BasicEffect effect;
        Vector2 centre = new Vector2(SIZE / 2, SIZE / 2); // the tile at the centre of the screen
        float scale = 1;                                  // 1 = 32 screen pixels a tile

        public Map()
        {
            // Global.graphics must be set before a Map is built, since the effect needs its
            // device.
            effect = new BasicEffect(Global.graphics.GraphicsDevice);
            effect.LightingEnabled = false;
        }

        public float Scale
        {
            get { return scale; }
        }

        public Vector2 WorldToScreen(Vector pos)
        {
            // Worked through on an 800 x 600 screen centred on tile (512, 512) at scale 1: tile
            // 513 in x gives (513 - 512) * 32 + 400 = 432.
            return (pos.AsVector2 / 65536f - centre) * (scale * 32) + Global.CentreScreen();
        }

        public Vector ScreenToWorld(Vector2 screen)
        {
            Vector2 pos = (screen - Global.CentreScreen()) / (scale * 32) + centre;
            // The casts truncate toward zero, so points left of or above the map's origin round up
            // toward it rather than down.
            return new Vector((int)(pos.X * 65536), (int)(pos.Y * 65536));
        }

        public void CentreOn(Vector pos)
        {
            centre = pos.AsVector2 / 65536f;
        }

        public void Scroll(Vector2 screendelta)
        {
            // Screen pixels become tiles, so at scale 0.5 a drag of 32 pixels moves the centre 2
            // tiles.
            centre += screendelta / (scale * 32);
        }

        public void Zoom(bool zoomin)
        {
            if (zoomin)
            {
                // Zoom steps by a factor of 1.25 and stops at 4 (128 pixels a tile); zooming out
                // stops at 1/32 (one pixel a tile).
                scale = Math.Min(scale * 1.25f, 4);
            }
            else
            {
                scale = Math.Max(scale / 1.25f, 1 / 32f);
            }
        }

        public void VisibleTiles(out int x0, out int y0, out int x1, out int y1)
        {
            Vector tl = ScreenToWorld(Vector2.Zero);
            Vector br = ScreenToWorld(new Vector2(Global.screenWidth, Global.screenHeight));
            // The shift floors negative positions, and the clamps keep every result a valid array
            // index; a view wholly off the map gives x0 > x1 or y0 > y1, so callers' loops do
            // nothing.
            x0 = Math.Max(tl.x >> 16, 0);
            y0 = Math.Max(tl.y >> 16, 0);
            x1 = Math.Min(br.x >> 16, SIZE - 1);
            y1 = Math.Min(br.y >> 16, SIZE - 1);
        }

        GameModelTex[,] Layer(bool back)
        {
            return back ? this.back : front;
        }

        // puts the model at area x,y of the layer and returns the one that was there
        public GameModelTex SwapArea(GameModelTex area, int x, int y, bool back)
        {
            GameModelTex[,] layer = Layer(back);
            GameModelTex old = layer[x, y];
            layer[x, y] = area;
            return old;
        }

        public bool IsTypeAtPos(int x, int y, string name)
        {
            if (x < 0 || y < 0 || x >= SIZE || y >= SIZE)
            {
                return false;
            }
            // Integer division picks the area holding the tile: tile (100, 40) is in area (3, 1).
            GameModelTex area = front[x / AREASIZE, y / AREASIZE];
            return area != null && area.IsTypeAtPos(new Vector2(x, y), new Vector2(x + 1, y + 1), name);
        }

        uint GetLargestGroupId()
        {
            // Both layers are scanned, so a new group id is unique across front and back.
            uint largest = 0;
            for (int b = 0; b < 2; b++)
            {
                foreach (GameModelTex area in Layer(b == 1))
                {
                    if (area != null)
                    {
                        largest = Math.Max(largest, area.GetLargestGroupId());
                    }
                }
            }
            return largest;
        }

        // Covers tl-br with the texture, repeated at its own size, as a new group, cut at area borders.
        // Each area changed gets an undo item with a copy of what it held, where undo is given.
        public uint AddTexture(TexObject tex, Vector tl, Vector br, bool back, List<IUndoItem> undo)
        {
            GameModelTex[,] layer = Layer(back);
            bool[,] changed = new bool[AREAS, AREAS];
            // On an empty map the first group is 1, which leaves 0 free to mean no group in
            // HitGroup.
            uint group = GetLargestGroupId() + 1;
            // Every 32 units of texture width make one tile: 64 << 11 = 131072, two tiles in
            // 16.16.
            int w = tex.Width << 11;
            int h = tex.Height << 11;
            // Copies of the texture are laid from tl in steps of its own size; x1 and y1 cut the
            // last copy in each row and column at br.
            for (int y = tl.y; y < br.y; y += h)
            {
                for (int x = tl.x; x < br.x; x += w)
                {
                    int x1 = Math.Min(x + w, br.x);
                    int y1 = Math.Min(y + h, br.y);
                    // The start is clamped to 0 and the end to the last area; using x1 - 1 keeps a
                    // copy that ends exactly on an area border out of the next area.
                    for (int ax = Math.Max(x, 0) / AREA16; ax <= Math.Min((x1 - 1) / AREA16, AREAS - 1); ax++)
                    {
                        for (int ay = Math.Max(y, 0) / AREA16; ay <= Math.Min((y1 - 1) / AREA16, AREAS - 1); ay++)
                        {
                            int cx0 = Math.Max(x, ax * AREA16), cx1 = Math.Min(x1, (ax + 1) * AREA16);
                            int cy0 = Math.Max(y, ay * AREA16), cy1 = Math.Min(y1, (ay + 1) * AREA16);
                            // A copy lying wholly left of the map, say x1 = -5, still reaches area
                            // 0 because -6 / AREA16 truncates to 0, and it is dropped here.
                            if (cx1 <= cx0 || cy1 <= cy0)
                            {
                                continue;
                            }
                            if (layer[ax, ay] == null)
                            {
                                layer[ax, ay] = new GameModelTex(MAXPOLY);
                            }
                            // changed gives each area one undo item per call however many copies
                            // fall in it; an area that was null gets its model first, so its undo
                            // item holds an empty model rather than null.
                            if (undo != null && !changed[ax, ay])
                            {
                                undo.Add(new MapUndoItem(this, new GameModelTex(layer[ax, ay]), ax, ay, back));
                            }
                            changed[ax, ay] = true;
                            // These fractions place the clipped piece within its whole copy, so a
                            // copy cut at an area border gets 0 to 0.5 in one area and 0.5 to 1 in
                            // the next, and the halves join.
                            float fx0 = (float)(cx0 - x) / w, fx1 = (float)(cx1 - x) / w;
                            float fy0 = (float)(cy0 - y) / h, fy1 = (float)(cy1 - y) / h;
                            layer[ax, ay].CreateRect(new Vector2(cx0, cy0) / 65536f, new Vector2(cx1, cy1) / 65536f,
                                TexCoord(tex, fx0, fy0), TexCoord(tex, fx1, fy0), TexCoord(tex, fx0, fy1), TexCoord(tex, fx1, fy1),
                                group, tex.PushToBack);
                        }
                    }
                }
            }
            return group;
        }

        // the atlas coordinate shown at a fraction fx,fy across the placed texture, turned and mirrored
        static Vector2 TexCoord(TexObject tex, float fx, float fy)
        {
            // Flips are applied before the turns, so a flipped and turned texture is mirrored in
            // its own frame first.
            if (tex.opts.fliphor)
            {
                fx = 1 - fx;
            }
            if (tex.opts.flipver)
            {
                fy = 1 - fy;
            }
            // Each pass maps (fx, fy) to (fy, 1 - fx), so corner (0, 0) becomes (0, 1); four turns
            // return to the start.
            for (int r = 0; r < tex.opts.rotate; r++)
            {
                // back one quarter turn clockwise
                float t = fx;
                fx = fy;
                fy = 1 - t;
            }
            // The rectangle is in atlas pixels, and dividing by TexSelect.TexSize gives the
            // coordinates the effect samples with.
            return new Vector2(tex.rect.X + fx * tex.rect.Width, tex.rect.Y + fy * tex.rect.Height) / TexSelect.TexSize;
        }

        // the edge strip Edger asks for: one tile thick along the line from start to end
        public void CreateEdge(TexObject tex, Vector start, Vector end)
        {
            Vector br;
            // Equal y means a horizontal strip; br reaches one 16.16 unit past end.x and one tile
            // below start.y, so from tile (0, 5) to (10, 5) it ends at (10 tiles + 1, 6 tiles).
            if (start.y == end.y)
            {
                br = new Vector(end.x + 1, start.y + (1 << 16));
            }
            else
            {
                br = new Vector(start.x + (1 << 16), end.y + 1);
            }
            // Edges go on the front layer with no undo, and DeleteEdges below removes them as a
            // whole.
            uint group = AddTexture(tex, start, br, false, null);
            // The same areas the strip spans are visited, and each has the new group moved back in
            // its own model.
            for (int ax = start.x / AREA16; ax <= (br.x - 1) / AREA16; ax++)
            {
                for (int ay = start.y / AREA16; ay <= (br.y - 1) / AREA16; ay++)
                {
                    front[ax, ay].MoveEdgeBack(group);
                }
            }
        }

        public void DeleteEdges()
        {
            foreach (GameModelTex area in front)
            {
                if (area != null)
                {
                    area.DeleteEdges();
                }
            }
        }

        public uint HitGroup(Vector pos, bool back)
        {
            // SIZE << 16 is 67108864; a point outside the map gives 0, the same as hitting
            // nothing.
            if (pos.x < 0 || pos.y < 0 || pos.x >= SIZE << 16 || pos.y >= SIZE << 16)
            {
                return 0;
            }
            GameModelTex area = Layer(back)[pos.x / AREA16, pos.y / AREA16];
            return area == null ? 0 : area.HitObject(pos.AsVector2 / 65536f);
        }

        public bool GetGroupBound(uint group, bool back, out Vector2 tl, out Vector2 br)
        {
            bool found = false;
            tl = br = Vector2.Zero;
            foreach (GameModelTex area in Layer(back))
            {
                Vector2 areatl, areabr;
                if (area != null && area.GetGroupBound(group, out areatl, out areabr))
                {
                    // The first area found seeds the box, so (0, 0) from the initial value is
                    // never pulled into it; with no area holding the group the result is false and
                    // a zero box.
                    if (!found)
                    {
                        tl = areatl;
                        br = areabr;
                    }
                    Global.Extend(ref tl, ref br, areatl, areabr);
                    found = true;
                }
            }
            return found;
        }

        // deletes the group, or moves it in front of or behind the group next to it in each area it is in
        public List<IUndoItem> ChangeGroup(uint group, bool back, bool delete, bool behind)
        {
            List<IUndoItem> undo = new List<IUndoItem>();
            GameModelTex[,] layer = Layer(back);
            for (int ax = 0; ax < AREAS; ax++)
            {
                for (int ay = 0; ay < AREAS; ay++)
                {
                    GameModelTex area = layer[ax, ay];
                    List<uint> groups = new List<uint>();
                    // BuildGroupList fills groups for this area, and areas where it returns false
                    // are left alone.
                    if (area == null || !area.BuildGroupList(groups, group))
                    {
                        continue;
                    }
                    // The copy is taken before the change, but it only becomes an undo item when
                    // DeleteGroup or ChangeLayer returns true.
                    GameModelTex copy = new GameModelTex(area);
                    if (delete ? area.DeleteGroup(group) : area.ChangeLayer(groups, group, behind))
                    {
                        undo.Add(new MapUndoItem(this, copy, ax, ay, back));
                    }
                }
            }
            return undo;
        }

        // replaces one texture of the atlas with another over the whole map
        public List<IUndoItem> TextureSwap(TexObject from, TexObject to)
        {
            List<IUndoItem> undo = new List<IUndoItem>();
            for (int b = 0; b < 2; b++)
            {
                GameModelTex[,] layer = Layer(b == 1);
                for (int ax = 0; ax < AREAS; ax++)
                {
                    for (int ay = 0; ay < AREAS; ay++)
                    {
                        if (layer[ax, ay] != null)
                        {
                            // Every area holding a model gets an undo item, whether or not it uses
                            // the texture; the rectangle is passed in atlas-size units, and only
                            // from's size is given.
                            undo.Add(new MapUndoItem(this, new GameModelTex(layer[ax, ay]), ax, ay, b == 1));
                            layer[ax, ay].TextureSwap(from.rect.X / TexSelect.TexSize, from.rect.Y / TexSelect.TexSize,
                                to.rect.X / TexSelect.TexSize, to.rect.Y / TexSelect.TexSize,
                                from.rect.Width / TexSelect.TexSize, from.rect.Height / TexSelect.TexSize);
                        }
                    }
                }
            }
            return undo;
        }

        Matrix View
        {
            // Translating by -centre then scaling by 32 * scale makes vertex positions, which are
            // in tiles, into pixels from the centre tile.
            get { return Matrix.CreateTranslation(-centre.X, -centre.Y, 0) * Matrix.CreateScale(scale * 32); }
        }

        // back layer first
        public void Render()
        {
            effect.Projection = Global.projection;
            effect.View = View;
            effect.Texture = ContentStore.maptiles;
            effect.TextureEnabled = true;
            effect.VertexColorEnabled = false;
            // The pass is applied once for all areas of both layers, which share the maptiles
            // atlas.
            effect.CurrentTechnique.Passes[0].Apply();
            int x0, y0, x1, y1;
            VisibleTiles(out x0, out y0, out x1, out y1);
            // b runs 1 then 0, so the back layer is drawn first and the front over it.
            for (int b = 1; b >= 0; b--)
            {
                GameModelTex[,] layer = Layer(b == 1);
                // x1 and y1 are at most SIZE - 1, so the area index never passes AREAS - 1.
                for (int ax = x0 / AREASIZE; ax <= x1 / AREASIZE; ax++)
                {
                    for (int ay = y0 / AREASIZE; ay <= y1 / AREASIZE; ay++)
                    {
                        if (layer[ax, ay] != null)
                        {
                            layer[ax, ay].Render();
                        }
                    }
                }
            }
        }

        public void RenderBox(Vector tl, Vector br, Color color)
        {
            effect.Projection = Global.projection;
            effect.View = View;
            effect.TextureEnabled = false;
            effect.VertexColorEnabled = true;
            effect.CurrentTechnique.Passes[0].Apply();
            Vector2 a = tl.AsVector2 / 65536f;
            Vector2 b = br.AsVector2 / 65536f;
            VertexPositionColor[] v = new VertexPositionColor[5];
            v[0] = new VertexPositionColor(new Vector3(a.X, a.Y, 0), color);
            v[1] = new VertexPositionColor(new Vector3(b.X, a.Y, 0), color);
            v[2] = new VertexPositionColor(new Vector3(b.X, b.Y, 0), color);
            v[3] = new VertexPositionColor(new Vector3(a.X, b.Y, 0), color);
            // The fifth vertex repeats the first, so the line strip of 4 lines closes the box.
            v[4] = v[0];
            Global.graphics.GraphicsDevice.DrawUserPrimitives(PrimitiveType.LineStrip, v, 0, 4);
        }

        // the grid texture drawn over each square of the number of tiles it shows
        public void RenderGrid(SpriteBatch batch, Texture2D grid, int tiles)
        {
            int x0, y0, x1, y1;
            VisibleTiles(out x0, out y0, out x1, out y1);
            // The start is rounded down to a multiple of tiles, so grid squares stay fixed to the
            // map while scrolling: x0 = 37 with 16-tile squares starts at 32.
            for (int x = x0 - x0 % tiles; x <= x1; x += tiles)
            {
                for (int y = y0 - y0 % tiles; y <= y1; y += tiles)
                {
                    // The texture is scaled so its width spans tiles tiles on screen: at scale 1 a
                    // 512-pixel grid over 16 tiles is drawn at 1.
                    batch.Draw(grid, WorldToScreen(new Vector(x << 16, y << 16)), null, Color.White, 0, Vector2.Zero,
                        scale * 32 * tiles / grid.Width, SpriteEffects.None, 0);
                }
            }
        }

        public void Save(BinaryWriter writer)
        {
            SaveLayer(writer, front);
            SaveLayer(writer, back);
        }

        static void SaveLayer(BinaryWriter writer, GameModelTex[,] layer)
        {
            List<int> used = new List<int>();
            // i runs across a row of areas first: i % AREAS is the column, so i = 33 is area (1,
            // 1).
            for (int i = 0; i < AREAS * AREAS; i++)
            {
                if (layer[i % AREAS, i / AREAS] != null)
                {
                    used.Add(i);
                }
            }
            // Only areas with a model are written, each as its index followed by the model's data.
            writer.Write(used.Count);
            foreach (int i in used)
            {
                writer.Write(i);
                layer[i % AREAS, i / AREAS].Save(writer);
            }
        }

        public void Load(BinaryReader reader)
        {
            LoadLayer(reader, front);
            LoadLayer(reader, back);
        }

        static void LoadLayer(BinaryReader reader, GameModelTex[,] layer)
        {
            int count = reader.ReadInt32();
            for (int n = 0; n < count; n++)
            {
                int i = reader.ReadInt32();
                // Only the listed areas are set; an area not in the file keeps whatever model it
                // already held.
                layer[i % AREAS, i / AREAS] = new GameModelTex(reader, MAXPOLY);
            }
        }
    }
}
