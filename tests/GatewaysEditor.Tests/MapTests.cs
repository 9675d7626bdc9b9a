/*
 * Checks map editing: placing tiled textures, splitting placements across the map's areas, turning
 * and mirroring textures, stepping through the texture atlas, painting and auto-updating the
 * collision map, reordering textures, auto-edging and texture swap. Textures are chosen with
 * Editor.PickTexture by atlas pixel and placed with Editor.Place as a drag in tile coordinates.
 * The results are read back from the map's private front array of per-area GameModelTex objects
 * and their vertex data. Tests that switch on a toggled menu mode switch it off again in a finally
 * block.
 */
using GatewaysEditor;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;
using Keys = Microsoft.Xna.Framework.Input.Keys;
using TileType = GatewaysEditor.CollideMap.TileType;

namespace GatewaysEditor.Tests
{
    public class MapTests
    {
        static Map MapOf(Level level)
        {
            return Editor.Field<Map>(level, "map");
        }

        static CollideMap CollideMapOf(Level level)
        {
            return Editor.Field<CollideMap>(level, "collidemap");
        }

        /// <summary>
        /// Checks every tile of the inclusive rectangle x0..x1, y0..y1 and returns false at the
        /// first tile without the named type; for 512..515 by 512..513 that is eight tiles.
        /// </summary>
        static bool Covered(Map map, string name, int x0, int y0, int x1, int y1)
        {
            for (int x = x0; x <= x1; x++)
            {
                for (int y = y0; y <= y1; y++)
                {
                    if (!map.IsTypeAtPos(x, y, name))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        [Fact]
        public void TilingWallCoversItsTilesAndIsUndoneInOneStep()
        {
            Level level = Editor.NewLevel();
            Map map = MapOf(level);
            Editor.PickTexture(level, 100, 100);

            // a wall tiles in whole tiles: the drag ends inside tile 515, 513
            Editor.Place(level, 512.5f, 512.5f, 515.5f, 513.5f);

            Assert.True(Covered(map, "wall", 512, 512, 515, 513));
            // The tiles just past each edge of the drag stay bare, so the wall reaches 515, 513
            // and goes no further.
            Assert.False(map.IsTypeAtPos(516, 512, "wall"));
            Assert.False(map.IsTypeAtPos(512, 514, "wall"));
            Assert.False(map.IsTypeAtPos(511, 512, "wall"));
            // A wall also marks its tiles solid in the collision map, and one Undo removes both
            // the tiles and their collision.
            Assert.Equal(TileType.Solid, CollideMapOf(level).GetTile(515, 513));

            Editor.Menu("Edit", "Undo");
            Assert.False(map.IsTypeAtPos(512, 512, "wall"));
            Assert.Equal(TileType.Empty, CollideMapOf(level).GetTile(515, 513));
            Editor.Menu("Edit", "Redo");
            Assert.True(Covered(map, "wall", 512, 512, 515, 513));
        }

        [Fact]
        public void PlacementAcrossAreasIsCutAtTheirBorder()
        {
            Level level = Editor.NewLevel();
            Map map = MapOf(level);
            Editor.PickTexture(level, 100, 100);

            // The drag from tile 510 to 513 crosses 512: tile 510 lies in front[15, 15] and 513 in
            // front[16, 15], which makes areas 32 tiles wide, and each area receives one quad of
            // four vertices.
            Editor.Place(level, 510, 510, 513.5f, 511.5f);

            Assert.True(Covered(map, "wall", 510, 510, 513, 511));
            GameModelTex[,] front = Editor.Field<GameModelTex[,]>(map, "front");
            Assert.Equal(4, Editor.Field<int>(front[15, 15], "vert"));
            Assert.Equal(4, Editor.Field<int>(front[16, 15], "vert"));
            // One Undo removes the pieces in both areas.
            Editor.Menu("Edit", "Undo");
            Assert.False(map.IsTypeAtPos(510, 510, "wall"));
            Assert.False(map.IsTypeAtPos(513, 511, "wall"));
        }

        [Fact]
        public void TurnedTextureHasItsCornersTurned()
        {
            Level level = Editor.NewLevel();
            Editor.PickTexture(level, 950, 50); // 128x96, no tiling

            // Right gives the texture a quarter turn clockwise before it is placed.
            Editor.Key(level, Keys.Right);
            Editor.Place(level, 512, 512, 512, 512);

            GameModelTex area = Editor.Field<GameModelTex[,]>(MapOf(level), "front")[16, 16];
            VertexPositionTexture[] v = Editor.Field<VertexPositionTexture[]>(area, "vertices");
            // a quarter turn clockwise: 3 tiles wide, 4 tall, the texture's bottom-left corner at the top-left
            Assert.Equal(new Vector3(512, 512, 0), v[0].Position);
            Assert.Equal(new Vector3(515, 516, 0), v[3].Position);
            // The atlas is 2048 pixels square, hence the division; the texture spans pixels 900 to
            // 1028 across and 4 to 100 down, and after the turn its 96-pixel height becomes 3
            // tiles wide at 32 pixels a tile.
            Assert.Equal(new Vector2(900, 100) / 2048, v[0].TextureCoordinate);
            Assert.Equal(new Vector2(900, 4) / 2048, v[1].TextureCoordinate);
            Assert.Equal(new Vector2(1028, 100) / 2048, v[2].TextureCoordinate);
            Assert.Equal(new Vector2(1028, 4) / 2048, v[3].TextureCoordinate);

            // mirrored as well
            Editor.Key(level, Keys.Up);
            Editor.Place(level, 520, 512, 520, 512);
            // Up adds a mirror to the turn; the second quad starts at vertex 4, and its first two
            // corners have their texture coordinates swapped compared with the first quad's.
            Assert.Equal(new Vector2(900, 4) / 2048, v[4].TextureCoordinate);
            Assert.Equal(new Vector2(900, 100) / 2048, v[5].TextureCoordinate);
        }

        [Fact]
        public void PageUpAndDownStepThroughTheAtlasAndStopAtItsEnds()
        {
            Level level = Editor.NewLevel();
            Map map = MapOf(level);
            Editor.PickTexture(level, 100, 100); // the first texture of the atlas

            // PageDown and PageUp each step the chosen texture; whether the placed tile counts as
            // a wall shows which texture each step left selected.
            Editor.Key(level, Keys.PageDown);
            Editor.Place(level, 512, 512, 512, 512);
            Assert.True(map.IsTypeAtPos(512, 512, "wall"));
            Editor.Key(level, Keys.PageUp);
            Editor.Place(level, 520, 512, 520, 512);
            Assert.False(map.IsTypeAtPos(520, 512, "wall"));

            // Pixel 320, 2000 is the atlas's last texture; after PageUp there, Back and Select
            // Last Texture, the tile placed must not be a wall.
            Editor.PickTexture(level, 320, 2000); // the last one
            Editor.Key(level, Keys.PageUp);
            Editor.Key(level, Keys.Back);
            Editor.Menu("Edit", "Select Last Texture");
            Editor.Place(level, 530, 512, 530, 512);
            Assert.False(map.IsTypeAtPos(530, 512, "wall"));
        }

        [Fact]
        public void CollisionPaintingIsOneUndoStepAStroke()
        {
            Level level = Editor.NewLevel();
            CollideMap collide = CollideMapOf(level);
            Editor.Menu("Edit", "Collision Mode");
            try
            {
                // C chooses SolidNoGate painting; holding the left button over three frames paints
                // the tiles under the cursor, so 520, 522, never under it, stays empty.
                Editor.Key(level, Keys.C);
                Editor.Frame(level, Editor.ScreenX(520.5f), Editor.ScreenY(520.5f), true);
                Editor.Frame(level, Editor.ScreenX(521.5f), Editor.ScreenY(520.5f), true);
                Editor.Frame(level, Editor.ScreenX(521.5f), Editor.ScreenY(522.5f), true);
                Editor.Frame(level, Editor.ScreenX(521.5f), Editor.ScreenY(522.5f), false);
                Assert.Equal(TileType.SolidNoGate, collide.GetTile(520, 520));
                Assert.Equal(TileType.SolidNoGate, collide.GetTile(521, 522));
                Assert.Equal(TileType.Empty, collide.GetTile(520, 522));

                // the right button empties
                Editor.Frame(level, new Microsoft.Xna.Framework.Input.MouseState(Editor.ScreenX(520.5f), Editor.ScreenY(520.5f), 0, 0, 0,
                    Microsoft.Xna.Framework.Input.ButtonState.Pressed, 0, 0));
                // A frame with both buttons up ends the right-button stroke begun on the frame
                // before, whose MouseState set the right button as pressed.
                Editor.Frame(level, Editor.ScreenX(520.5f), Editor.ScreenY(520.5f), false);
                Assert.Equal(TileType.Empty, collide.GetTile(520, 520));

                // The first Undo reverts only the right-button stroke; the second reverts the
                // whole three-frame left stroke at once.
                Editor.Menu("Edit", "Undo");
                Assert.Equal(TileType.SolidNoGate, collide.GetTile(520, 520));
                Editor.Menu("Edit", "Undo");
                Assert.Equal(TileType.Empty, collide.GetTile(520, 520));
                Assert.Equal(TileType.Empty, collide.GetTile(521, 522));
            }
            finally
            {
                Editor.Menu("Edit", "Collision Mode");
            }
        }

        [Fact]
        public void AutoCollideFollowsWallsPlacedAndDeleted()
        {
            Level level = Editor.NewLevel();
            CollideMap collide = CollideMapOf(level);
            Editor.PickTexture(level, 100, 100);
            // The two walls overlap on tile 513, 512.
            Editor.Place(level, 512, 512, 513.5f, 512.5f);
            Editor.Place(level, 513, 512, 514.5f, 512.5f);
            Assert.Equal(TileType.Solid, collide.GetTile(514, 512));

            // a texture that is not a wall leaves the collision alone
            Editor.PickTexture(level, 100, 600);
            Editor.Place(level, 520, 512, 520, 512);
            Assert.Equal(TileType.Empty, collide.GetTile(520, 512));

            // deleting the second wall empties the tile only it covered
            Editor.Key(level, Keys.Back);
            // The click at 514.5, 512.5 after Back picks the second wall, the only one over tile
            // 514, and Delete removes it; 513, 512 stays solid because the first wall still covers
            // it.
            Editor.Frame(level, Editor.ScreenX(514.5f), Editor.ScreenY(512.5f), true);
            Editor.Frame(level, Editor.ScreenX(514.5f), Editor.ScreenY(512.5f), false);
            Editor.Key(level, Keys.Delete);
            Assert.False(MapOf(level).IsTypeAtPos(514, 512, "wall"));
            Assert.Equal(TileType.Empty, collide.GetTile(514, 512));
            Assert.Equal(TileType.Solid, collide.GetTile(513, 512));
            Editor.Menu("Edit", "Undo");
            Assert.Equal(TileType.Solid, collide.GetTile(514, 512));

            // With Auto-update Collision Map switched off, a new wall leaves its tile empty; the
            // finally block switches it back on.
            Editor.Menu("Edit", "Auto-update Collision Map");
            try
            {
                Editor.PickTexture(level, 100, 100);
                Editor.Place(level, 530, 512, 530, 512);
                Assert.Equal(TileType.Empty, collide.GetTile(530, 512));
            }
            finally
            {
                Editor.Menu("Edit", "Auto-update Collision Map");
            }
        }

        [Fact]
        public void PageUpAndDownMoveASelectedTextureInFrontOrBehind()
        {
            Level level = Editor.NewLevel();
            Map map = MapOf(level);
            // a wall repeated twice across its area
            Editor.PickTexture(level, 100, 100);
            // The wall spans columns 512 to 529; the 128x96 texture then goes on top of it at 512,
            // 512.
            Editor.Place(level, 512, 512, 529.5f, 513);
            Editor.PickTexture(level, 950, 50);
            Editor.Place(level, 512, 512, 512, 512);
            Editor.Key(level, Keys.Back);

            // the second texture is on top; select it and send it behind the wall
            Editor.Frame(level, Editor.ScreenX(512.5f), Editor.ScreenY(512.5f), true);
            Editor.Frame(level, Editor.ScreenX(512.5f), Editor.ScreenY(512.5f), false);
            // HitGroup gives the group hit at a point, and the texture placed second is group 2.
            // PageDown sends the selection behind the wall so the wall's group 1 is hit, PageUp
            // brings it back, and Undo reverts that PageUp.
            Assert.Equal(2u, map.HitGroup(new Vector(512 << 16, 512 << 16), false));
            Editor.Key(level, Keys.PageDown);
            Assert.Equal(1u, map.HitGroup(new Vector(512 << 16, 512 << 16), false));
            Editor.Key(level, Keys.PageUp);
            Assert.Equal(2u, map.HitGroup(new Vector(512 << 16, 512 << 16), false));
            Editor.Menu("Edit", "Undo");
            Assert.Equal(1u, map.HitGroup(new Vector(512 << 16, 512 << 16), false));

            // the wall's two pieces keep their order as it goes behind and in front
            GameModelTex area = Editor.Field<GameModelTex[,]>(map, "front")[16, 16];
            string tiles = Polygons(area, 1);
            // A click at 520.5, where only the wall lies, selects the wall; sending it behind
            // makes group 2 the one hit at 512, 512, and the quads of group 1 must keep their draw
            // order through both moves.
            Editor.Frame(level, Editor.ScreenX(520.5f), Editor.ScreenY(512.5f), true);
            Editor.Frame(level, Editor.ScreenX(520.5f), Editor.ScreenY(512.5f), false);
            Editor.Key(level, Keys.PageDown);
            Assert.Equal(2u, map.HitGroup(new Vector(512 << 16, 512 << 16), false));
            Assert.Equal(tiles, Polygons(area, 1));
            Editor.Key(level, Keys.PageUp);
            Assert.Equal(tiles, Polygons(area, 1));
        }

        // the corners of a group's polygons, in their draw order
        static string Polygons(GameModelTex area, uint group)
        {
            VertexPositionTexture[] vertices = Editor.Field<VertexPositionTexture[]>(area, "vertices");
            uint[] groupids = Editor.Field<uint[]>(area, "groupids");
            string text = "";
            // Each quad takes four vertices and groupids has one entry per quad, hence i / 4; only
            // the first corner of each quad in the group is written, so with vert at 8 and both
            // quads in the group the text holds two corners.
            for (int i = 0; i < Editor.Field<int>(area, "vert"); i += 4)
            {
                if (groupids[i / 4] == group)
                {
                    text += vertices[i].Position.X + "," + vertices[i].Position.Y + " ";
                }
            }
            return text;
        }

        [Fact]
        public void AutoEdgePutsConcreteAndMetalEdgesAlongWalls()
        {
            Level level = Editor.NewLevel();
            Map map = MapOf(level);
            // a stray concrete edge, away from any wall, goes
            Editor.PickTexture(level, 600, 20);
            Editor.Place(level, 600, 600, 601, 600);
            Assert.True(map.IsTypeAtPos(600, 600, "concrete"));

            Editor.PickTexture(level, 100, 100);
            // A wall block from 512, 512 to 519, 515: eight tiles across, four down.
            Editor.Place(level, 512, 512, 519.5f, 515.5f);
            // the right column of the block is metal
            Editor.Menu("Edit", "Collision Mode");
            // C paints SolidNoGate down column 519, rows 512 to 515, and the final frame with the
            // button up ends the stroke.
            Editor.Key(level, Keys.C);
            for (int y = 512; y <= 515; y++)
            {
                Editor.Frame(level, Editor.ScreenX(519.5f), Editor.ScreenY(y + 0.5f), true);
            }
            Editor.Frame(level, Editor.ScreenX(519.5f), Editor.ScreenY(515.5f), false);
            Editor.Menu("Edit", "Collision Mode");

            // The confirmation dialog is answered by setting its DialogResult to OK directly.
            Editor.Answer(f => f.DialogResult = System.Windows.Forms.DialogResult.OK);
            Editor.Menu("Edit", "Auto-edge Map");
            Editor.AssertAnswered();

            // Concrete lines the top row, the bottom row and the left column up to column 518,
            // metal takes column 519, and tiles inside or outside the block get none, while the
            // wall stays under the edges.
            Assert.False(map.IsTypeAtPos(600, 600, "concrete"));
            Assert.True(Covered(map, "concrete", 512, 512, 518, 512));
            Assert.True(Covered(map, "concrete", 512, 515, 518, 515));
            Assert.True(Covered(map, "concrete", 512, 512, 512, 515));
            Assert.True(Covered(map, "metal", 519, 512, 519, 515));
            Assert.False(map.IsTypeAtPos(514, 513, "concrete"));
            Assert.False(map.IsTypeAtPos(511, 513, "concrete"));
            Assert.True(Covered(map, "wall", 512, 512, 519, 515));

            // with this random sequence, a wide block's 30-tile right side is met by one cross edge:
            // the side is gone over once, also when new edges are put in the list before it
            level = Editor.NewLevel();
            map = MapOf(level);
            Editor.PickTexture(level, 100, 100);
            Editor.Place(level, 512, 512, 591.5f, 541.5f);
            // Seeding Global.rnd with 14 makes Auto-edge's random choices the same on every run,
            // so the count of crossings is fixed.
            Global.rnd = new System.Random(14);
            Editor.Answer(f => f.DialogResult = System.Windows.Forms.DialogResult.OK);
            Editor.Menu("Edit", "Auto-edge Map");
            Editor.AssertAnswered();
            // The block spans 512 to 591 across and 512 to 541 down; concrete found in column 589,
            // rows 513 to 540, counts the cross edges met along the right side.
            int crossings = 0;
            for (int y = 513; y <= 540; y++)
            {
                if (map.IsTypeAtPos(589, y, "concrete"))
                {
                    crossings++;
                }
            }
            Assert.Equal(1, crossings);
        }

        [Fact]
        public void TextureSwapReplacesTheLastTextureWithTheCurrentOne()
        {
            Level level = Editor.NewLevel();
            Map map = MapOf(level);
            // Both placements use the wall texture; the texture at 100, 600 then becomes the
            // current one, with the wall as the last.
            Editor.PickTexture(level, 100, 100);
            Editor.Place(level, 512, 512, 513, 513);
            Editor.Place(level, 600, 600, 600, 600);
            Editor.PickTexture(level, 100, 600);

            Editor.Menu("Map", "Texture Swap");

            Assert.False(map.IsTypeAtPos(512, 512, "wall"));
            Assert.False(map.IsTypeAtPos(600, 600, "wall"));
            // The texture now in use is found from the first vertex of area 16, 16: its texture
            // coordinate times 2048 gives an atlas pixel, and +1 moves one pixel in from that
            // corner before the lookup.
            Assert.Same(TexSelect.GetTexAtCoords(100, 600), TexSelect.GetTexAtCoords(
                (int)(Editor.Field<VertexPositionTexture[]>(Editor.Field<GameModelTex[,]>(map, "front")[16, 16], "vertices")[0].TextureCoordinate.X * 2048) + 1,
                (int)(Editor.Field<VertexPositionTexture[]>(Editor.Field<GameModelTex[,]>(map, "front")[16, 16], "vertices")[0].TextureCoordinate.Y * 2048) + 1));
            // One Undo brings back both walls.
            Editor.Menu("Edit", "Undo");
            Assert.True(map.IsTypeAtPos(512, 512, "wall"));
            Assert.True(map.IsTypeAtPos(600, 600, "wall"));

            // Select Last Texture goes back to the wall
            Editor.Menu("Edit", "Select Last Texture");
            Editor.Place(level, 700, 700, 700, 700);
            Assert.True(map.IsTypeAtPos(700, 700, "wall"));
        }
    }
}
