/*
 * Holds one editable level, made of its info, tile map, collision map and placed objects, and
 * turns each frame's mouse and keyboard state into edits on them. Loading and WriteSave handle the
 * four parts in one fixed order after a version number. While the texture picker is open, Update
 * gives it all input. Otherwise Update zooms on the wheel and then sends input to one mode: Space
 * panning, collision painting, texture placing, or object and group selection. Presses are found
 * by comparing with Global.prevmouse and Global.prevkeys. Each finished edit goes to UndoQueue as
 * one step, and Draw renders the map, grid, collision, objects and selection boxes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ButtonState = Microsoft.Xna.Framework.Input.ButtonState;
using Keys = Microsoft.Xna.Framework.Input.Keys;
using TileType = GatewaysEditor.CollideMap.TileType;

namespace GatewaysEditor
{
    class Level
    {
        /// <summary>
        /// Written first in every save; a file whose leading int is below 1 or above this is
        /// refused with InvalidDataException.
        /// </summary>
        const int VERSION = 1;

        LevelInfo info = new LevelInfo();
        Map map = new Map();
        CollideMap collidemap = new CollideMap();
        Objects objects = new Objects();
        /// <summary>
        /// Built in a field initializer, so Global.graphics must be set up before any Level is
        /// constructed.
        /// </summary>
        SpriteBatch batch = new SpriteBatch(Global.graphics.GraphicsDevice);
        string path;

        // Edit menu
        public bool selecttex;
        public bool background;
        public bool collideon;
        /// <summary>
        /// When on, placing a wall texture on the foreground marks its tiles Solid, and deleting a
        /// foreground group empties the tiles only it walled.
        /// </summary>
        public bool autocollide = true;

        TexObject curtex;  // the texture being placed
        TexObject lasttex; // the one before it
        /// <summary>
        /// True from the click that starts a placement until the button is released; placestart and
        /// placeend are world units, 65536 to a tile.
        /// </summary>
        bool placing;
        Vector placestart;
        Vector placeend;

        uint selgroup; // the selected group of placed textures
        GameObject selobj;
        /// <summary>
        /// Position of selobj in objects, or -1 with nothing selected; the object undo items are
        /// built with it.
        /// </summary>
        int sellistpos;
        /// <summary>
        /// Copy of the selected object taken at the click that starts a drag, so the drag's undo
        /// step can restore it.
        /// </summary>
        GameObject before;
        Vector grab;
        bool dragging;
        /// <summary>
        /// Set once any SetPos call in the drag reports a change; a click that never moves the
        /// object adds no undo step.
        /// </summary>
        bool moved;

        TileType collidetype = TileType.Solid;
        /// <summary>
        /// Null between strokes; keys are x * Map.SIZE + y.
        /// </summary>
        Dictionary<int, TileType> stroke; // each tile painted in this stroke and what it was before

        // both the editor's first level and File > New are blank
        public Level(bool newlevel)
        {
        }

        /// <summary>
        /// Reads the version, then info, map, collision map and objects in the same order WriteSave
        /// writes them; the path is kept only once all of it has loaded.
        /// </summary>
        public Level(string path)
        {
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
            {
                int version = reader.ReadInt32();
                if (version < 1 || version > VERSION)
                {
                    throw new InvalidDataException("Unknown level file version " + version);
                }
                info = new LevelInfo(reader);
                map.Load(reader);
                collidemap.Load(reader);
                objects.Load(reader);
            }
            this.path = path;
        }

        /// <summary>
        /// Writes to the path the level was loaded from or last saved to; a level with no path yet
        /// writes nothing and returns false.
        /// </summary>
        public bool Save()
        {
            if (path == null)
            {
                return false;
            }
            Save(path);
            return true;
        }

        public void Save(string path)
        {
            using (FileStream stream = File.Create(path))
            {
                WriteSave(stream, false);
            }
            this.path = path;
        }

        /// <summary>
        /// The BinaryWriter is flushed but not disposed, since disposing it would close the
        /// caller's stream; publish reaches only the info part.
        /// </summary>
        public void WriteSave(Stream stream, bool publish)
        {
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write(VERSION);
            info.Save(writer, publish);
            map.Save(writer);
            collidemap.Save(writer);
            objects.Save(writer);
            writer.Flush();
        }

        public string Title
        {
            get { return info.title; }
            set { info.title = value; }
        }

        public string Description
        {
            get { return info.description; }
            set { info.description = value; }
        }

        public void NewGuid()
        {
            info.NewGuid();
        }

        public string GuidFileName
        {
            get { return info.guid.ToString() + ".gws"; }
        }

        public void ChangeInfo()
        {
            Global.menu = true;
            using (InformationDia dialog = new InformationDia(info))
            {
                dialog.ShowDialog();
            }
            Global.menu = false;
        }

        /// <summary>
        /// The selection is cleared afterwards, because sellistpos or selgroup may no longer refer
        /// to the same object or group after the step.
        /// </summary>
        public void Undo()
        {
            UndoQueue.Undo();
            Select(null, -1);
        }

        public void Redo()
        {
            UndoQueue.Redo();
            Select(null, -1);
        }

        public void Zoom(bool zoomin)
        {
            map.Zoom(zoomin);
        }

        /// <summary>
        /// lasttex changes only when the new texture differs from the current one: with A current,
        /// SetTex(B) makes lasttex A, and a later SetTex(null) makes it B, so SelectLastTex brings
        /// B back. Any placement drag in progress is dropped.
        /// </summary>
        void SetTex(TexObject tex)
        {
            if (curtex != null && curtex != tex)
            {
                lasttex = curtex;
            }
            curtex = tex;
            placing = false;
        }

        public void SelectLastTex()
        {
            if (lasttex != null)
            {
                SetTex(lasttex);
            }
        }

        // the last texture placed becomes the current one over the whole map
        public void TextureSwap()
        {
            if (lasttex != null && curtex != null)
            {
                UndoQueue.Add(map.TextureSwap(lasttex, curtex).ToArray());
            }
        }

        public void AutoEdge()
        {
            map.DeleteEdges();
            Edger.Process(map, collidemap);
        }

        /// <summary>
        /// Gives the object the next free ID and asks to place it with its centre at the screen
        /// centre, grab being half its size; each sub-object is asked to sit its own width left of
        /// the parent's position. The add is one undo step, texture mode ends and the object
        /// becomes the selection.
        /// </summary>
        public void AddObject(GameObject obj)
        {
            obj.Id = objects.NextId();
            obj.SetPos(map.ScreenToWorld(Global.CentreScreen()), obj.Size / 2);
            foreach (GameObject sub in obj.GetSubObjects())
            {
                sub.SetPos(obj.Pos - new Vector(sub.Size.x, 0), new Vector(0, 0));
            }
            int listpos = objects.Add(obj);
            UndoQueue.Add(new ObjectAddRemoveItem(objects, null, listpos, false));
            SetTex(null);
            Select(obj, listpos);
        }

        void Select(GameObject obj, int listpos)
        {
            selobj = obj;
            sellistpos = listpos;
            selgroup = 0;
            dragging = false;
        }

        public void FindId()
        {
            FindIdDia dialog = new FindIdDia();
            Global.menu = true;
            DialogResult result = dialog.ShowDialog();
            Global.menu = false;
            dialog.Dispose();
            if (result != DialogResult.OK)
            {
                return;
            }
            int listpos = objects.Find(dialog.id);
            if (listpos == -1)
            {
                MessageBox.Show("No object has the ID " + dialog.id, "Gateways Editor");
                return;
            }
            SetTex(null);
            Select(objects[listpos], listpos);
            map.CentreOn(selobj.Pos + selobj.Size / 2);
        }

        /// <summary>
        /// True only on the frame the key goes down; a key held over several frames counts once.
        /// </summary>
        static bool Pressed(KeyboardState keys, Keys key)
        {
            return keys.IsKeyDown(key) && Global.prevkeys.IsKeyUp(key);
        }

        /// <summary>
        /// The texture picker, when open, takes all input. Otherwise the wheel zooms and holding
        /// Space turns a left drag into panning with no editing. After that, collision mode wins
        /// over texture placing, which wins over selection.
        /// </summary>
        public void Update(MouseState mouse, KeyboardState keys)
        {
            if (selecttex)
            {
                TexObject picked = TexSelect.CheckInput(mouse, keys);
                if (picked != null)
                {
                    SetTex(picked);
                    selecttex = false;
                }
                return;
            }

            int scroll = mouse.ScrollWheelValue - Global.prevmouse.ScrollWheelValue;
            if (scroll != 0)
            {
                map.Zoom(scroll > 0);
            }
            if (keys.IsKeyDown(Keys.Space))
            {
                if (mouse.LeftButton == ButtonState.Pressed)
                {
                    // The drag is passed reversed: moving the mouse 10 pixels right passes -10 for
                    // X.
                    map.Scroll(new Vector2(Global.prevmouse.X - mouse.X, Global.prevmouse.Y - mouse.Y));
                }
                return;
            }

            Vector pos = map.ScreenToWorld(new Vector2(mouse.X, mouse.Y));
            bool click = mouse.LeftButton == ButtonState.Pressed && Global.prevmouse.LeftButton == ButtonState.Released;
            if (collideon)
            {
                UpdateCollision(mouse, keys, pos);
            }
            else if (curtex != null)
            {
                UpdatePlacing(mouse, keys, pos, click);
            }
            else
            {
                UpdateSelection(mouse, keys, pos, click);
            }
        }

        void UpdateCollision(MouseState mouse, KeyboardState keys, Vector pos)
        {
            if (Pressed(keys, Keys.C))
            {
                // Steps to the next TileType value, wrapping from SmallArea back to Solid.
                collidetype = collidetype == TileType.SmallArea ? TileType.Solid : collidetype + 1;
            }
            bool left = mouse.LeftButton == ButtonState.Pressed;
            if (left || mouse.RightButton == ButtonState.Pressed)
            {
                if (stroke == null)
                {
                    stroke = new Dictionary<int, TileType>();
                }
                int x = pos.MainX, y = pos.MainY;
                if (x >= 0 && y >= 0 && x < Map.SIZE && y < Map.SIZE)
                {
                    // Only the first visit to a tile records its type, so going over a tile twice
                    // in one stroke still keeps its type from before the stroke.
                    if (!stroke.ContainsKey(x * Map.SIZE + y))
                    {
                        stroke.Add(x * Map.SIZE + y, collidemap.GetTile(x, y));
                    }
                    collidemap.SetTile(x, y, left ? collidetype : TileType.Empty);
                }
            }
            else if (stroke != null)
            {
                // one stroke is one undo step: the block it touched as it was before
                int x0 = Map.SIZE, y0 = Map.SIZE, x1 = -1, y1 = -1;
                // Bounding box of the stroke: tiles (3,5) and (4,7) give x0 3, x1 4, y0 5, y1 7.
                foreach (int tile in stroke.Keys)
                {
                    x0 = Math.Min(x0, tile / Map.SIZE);
                    x1 = Math.Max(x1, tile / Map.SIZE);
                    y0 = Math.Min(y0, tile % Map.SIZE);
                    y1 = Math.Max(y1, tile % Map.SIZE);
                }
                // x1 stays -1 when every painted position was off the map, and then no step is
                // added.
                if (x1 >= 0)
                {
                    // The box is read as it is now and the recorded tiles are put back to their
                    // old types; tiles in the box the stroke never touched are unchanged, so the
                    // block matches the state before the stroke.
                    TileType[,] area = collidemap.GetArea(x0, y0, x1 - x0 + 1, y1 - y0 + 1);
                    foreach (KeyValuePair<int, TileType> tile in stroke)
                    {
                        area[tile.Key / Map.SIZE - x0, tile.Key % Map.SIZE - y0] = tile.Value;
                    }
                    UndoQueue.Add(new CollisionUndoItem(collidemap, area, x0, y0));
                }
                stroke = null;
            }
        }

        void UpdatePlacing(MouseState mouse, KeyboardState keys, Vector pos, bool click)
        {
            if (Pressed(keys, Keys.Left))
            {
                curtex.opts.RotateLeft();
            }
            if (Pressed(keys, Keys.Right))
            {
                curtex.opts.RotateRight();
            }
            if (Pressed(keys, Keys.Up))
            {
                curtex.opts.fliphor = !curtex.opts.fliphor;
            }
            if (Pressed(keys, Keys.Down))
            {
                curtex.opts.flipver = !curtex.opts.flipver;
            }
            if (Pressed(keys, Keys.PageUp) && TexSelect.GetNext(curtex) != null)
            {
                SetTex(TexSelect.GetNext(curtex));
            }
            if (Pressed(keys, Keys.PageDown) && TexSelect.GetPrev(curtex) != null)
            {
                SetTex(TexSelect.GetPrev(curtex));
            }
            if (Pressed(keys, Keys.Back))
            {
                SetTex(null);
                return;
            }

            // A click starts a placement at the cursor snapped down to the texture's alignment: x
            // 200000 with XAlign 32768 gives 200000 - 3392 = 196608. C# % keeps the sign, so
            // negative coordinates snap toward zero.
            if (click)
            {
                // the start snaps to the texture's alignment
                placestart = new Vector(pos.x - pos.x % curtex.XAlign, pos.y - pos.y % curtex.YAlign);
                placing = true;
            }
            if (!placing)
            {
                return;
            }
            // the texture's own size, or whole steps of its alignment along an axis where it tiles
            Vector2 step = curtex.GetAlignSize(true);
            int stepx = (int)(step.X * 65536), stepy = (int)(step.Y * 65536);
            // Width and Height shift left 11, times 2048, so a Width of 32 spans 65536 units, one
            // tile; this is the end on any axis that does not tile.
            placeend = placestart + new Vector(curtex.Width << 11, curtex.Height << 11);
            if (curtex.HTile)
            {
                // Rounds the drag up to whole steps, at least one: with stepx 65536 and the cursor
                // 100000 right of the start, (100000 + 65535) / 65536 = 2, so the end is 131072
                // past it; dragging left still gives one step.
                placeend.x = placestart.x + stepx * Math.Max(1, (pos.x - placestart.x + stepx - 1) / stepx);
            }
            if (curtex.VTile)
            {
                placeend.y = placestart.y + stepy * Math.Max(1, (pos.y - placestart.y + stepy - 1) / stepy);
            }
            if (mouse.LeftButton == ButtonState.Released)
            {
                placing = false;
                List<IUndoItem> undo = new List<IUndoItem>();
                map.AddTexture(curtex, placestart, placeend, background, undo);
                if (autocollide && curtex.Wall && !background)
                {
                    // Covered tiles run from start >> 16 to (end - 1) >> 16, clamped to the map: a
                    // start of 0 and an end of 131072 covers tiles 0 and 1, not 2.
                    int x0 = Math.Max(placestart.x >> 16, 0), y0 = Math.Max(placestart.y >> 16, 0);
                    int x1 = Math.Min((placeend.x - 1) >> 16, Map.SIZE - 1), y1 = Math.Min((placeend.y - 1) >> 16, Map.SIZE - 1);
                    // The snapshot is taken before the tiles turn Solid and follows the map's
                    // items in the step; UndoQueue undoes items last to first, so the collision is
                    // restored before the map.
                    undo.Add(CollisionBefore(x0, y0, x1, y1));
                    for (int x = x0; x <= x1; x++)
                    {
                        for (int y = y0; y <= y1; y++)
                        {
                            collidemap.SetTile(x, y, TileType.Solid);
                        }
                    }
                }
                UndoQueue.Add(undo.ToArray());
            }
        }

        /// <summary>
        /// Snapshots the collision tiles in the inclusive box x0..x1, y0..y1 as an undo item, so
        /// callers take it before changing those tiles.
        /// </summary>
        IUndoItem CollisionBefore(int x0, int y0, int x1, int y1)
        {
            return new CollisionUndoItem(collidemap, collidemap.GetArea(x0, y0, x1 - x0 + 1, y1 - y0 + 1), x0, y0);
        }

        /// <summary>
        /// A click on the selected object's menu icon opens its dialog; any other click hit-tests
        /// the objects and, on a miss, selects the texture group under the cursor on the current
        /// layer. While the button stays down a hit object follows the cursor, and the release adds
        /// an undo step from the copy taken at the click.
        /// </summary>
        void UpdateSelection(MouseState mouse, KeyboardState keys, Vector pos, bool click)
        {
            if (click)
            {
                // An object with no dialog makes OpenDialog return false, so the click falls
                // through to hit-testing.
                if (selobj != null && OnMenuIcon(mouse) && OpenDialog())
                {
                    return;
                }
                int listpos;
                Select(objects.Hit(pos, out listpos), listpos);
                if (selobj != null)
                {
                    before = objects[listpos].Duplicate();
                    grab = pos - selobj.Pos;
                    dragging = true;
                    moved = false;
                }
                else
                {
                    selgroup = map.HitGroup(pos, background);
                }
            }
            if (dragging)
            {
                if (mouse.LeftButton == ButtonState.Pressed)
                {
                    moved |= selobj.SetPos(pos, grab);
                }
                else
                {
                    dragging = false;
                    if (moved)
                    {
                        UndoQueue.Add(new ObjectModUndoItem(objects, before, sellistpos));
                    }
                }
            }
            else if (selobj != null)
            {
                UpdateObjectKeys(keys);
            }
            else if (selgroup != 0)
            {
                UpdateGroupKeys(keys);
            }
        }

        void UpdateObjectKeys(KeyboardState keys)
        {
            if (Pressed(keys, Keys.Delete))
            {
                UndoQueue.Add(new ObjectAddRemoveItem(objects, objects.UndoRemove(sellistpos), sellistpos, true));
                Select(null, -1);
                return;
            }
            Direction up = selobj.Up;
            int scale = selobj.Scale;
            if (selobj.Rotatable && Pressed(keys, Keys.Right))
            {
                // Right doubles the Direction value, wrapping from Left to Up; Left halves it,
                // wrapping from Up to Left.
                up = up == Direction.Left ? Direction.Up : (Direction)((int)up << 1);
            }
            if (selobj.Rotatable && Pressed(keys, Keys.Left))
            {
                up = up == Direction.Up ? Direction.Left : (Direction)((int)up >> 1);
            }
            // Scale counts 65536 as 1x, as OnMenuIcon divides by it; starting from 1x, PageUp
            // doubles up to 262144 (4x) and PageDown halves down to 16384 (a quarter).
            if (selobj.Scalable && Pressed(keys, Keys.PageUp) && scale < 4 << 16)
            {
                scale *= 2;
            }
            if (selobj.Scalable && Pressed(keys, Keys.PageDown) && scale > 1 << 14)
            {
                scale /= 2;
            }
            if (up != selobj.Up || scale != selobj.Scale)
            {
                // The copy is taken before up and scale change, so undoing restores the old
                // values; keys that change nothing add no step.
                UndoQueue.Add(new ObjectModUndoItem(objects, objects[sellistpos].Duplicate(), sellistpos));
                selobj.Up = up;
                selobj.Scale = scale;
            }
        }

        void UpdateGroupKeys(KeyboardState keys)
        {
            // Both keys call ChangeGroup with the third argument false and the fourth true only
            // for PageDown; Delete below passes true and false.
            if (Pressed(keys, Keys.PageUp) || Pressed(keys, Keys.PageDown))
            {
                UndoQueue.Add(map.ChangeGroup(selgroup, background, false, keys.IsKeyDown(Keys.PageDown)).ToArray());
            }
            if (!Pressed(keys, Keys.Delete))
            {
                return;
            }
            Vector2 tl, br;
            map.GetGroupBound(selgroup, background, out tl, out br);
            // Group bounds are in tiles and made inclusive: tl (2.5, 1) and br (4.2, 3) give x 2
            // to ceil(4.2) - 1 = 4 and y 1 to 2, clamped to the map.
            int x0 = Math.Max((int)tl.X, 0), y0 = Math.Max((int)tl.Y, 0);
            int x1 = Math.Min((int)Math.Ceiling(br.X) - 1, Map.SIZE - 1), y1 = Math.Min((int)Math.Ceiling(br.Y) - 1, Map.SIZE - 1);
            // Which tiles were under a wall before the delete; afterwards only those no longer
            // under any wall are emptied, so tiles another wall still covers keep their collision.
            bool[,] wall = new bool[x1 - x0 + 1, y1 - y0 + 1];
            for (int x = x0; x <= x1; x++)
            {
                for (int y = y0; y <= y1; y++)
                {
                    wall[x - x0, y - y0] = map.IsTypeAtPos(x, y, "wall");
                }
            }
            List<IUndoItem> undo = map.ChangeGroup(selgroup, background, true, false);
            if (autocollide && !background)
            {
                // tiles that a wall no longer covers are empty again
                undo.Add(CollisionBefore(x0, y0, x1, y1));
                for (int x = x0; x <= x1; x++)
                {
                    for (int y = y0; y <= y1; y++)
                    {
                        if (wall[x - x0, y - y0] && !map.IsTypeAtPos(x, y, "wall"))
                        {
                            collidemap.SetTile(x, y, TileType.Empty);
                        }
                    }
                }
            }
            UndoQueue.Add(undo.ToArray());
            selgroup = 0;
        }

        // the menu icon that RenderHighlighted draws at the object's top-right corner
        bool OnMenuIcon(MouseState mouse)
        {
            Vector2 icon = map.WorldToScreen(selobj.Pos + new Vector(selobj.Size.x, 0));
            // Half the icon's width, scaled by zoom and object scale: a 32-pixel icon at map.Scale
            // 1 and Scale 65536 gives 16, so the click must land within 16 pixels of the corner on
            // each axis.
            float half = ContentStore.menuicon[0].Width * map.Scale * selobj.Scale / 65536f / 2;
            return Math.Abs(mouse.X - icon.X) <= half && Math.Abs(mouse.Y - icon.Y) <= half;
        }

        bool OpenDialog()
        {
            Form dialog = null;
            if (selobj is Door)
            {
                dialog = new DoorDia((Door)selobj);
            }
            if (selobj is HelpPoint)
            {
                dialog = new HelpPointDia((HelpPoint)selobj);
            }
            if (selobj is SwingingLight)
            {
                dialog = new SwingLightDia((SwingingLight)selobj);
            }
            if (dialog == null)
            {
                return false;
            }
            // The copy is taken before the dialog opens and becomes an undo step only when it
            // returns OK; true is returned either way, so the click is used up.
            GameObject old = objects[sellistpos].Duplicate();
            Global.menu = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                UndoQueue.Add(new ObjectModUndoItem(objects, old, sellistpos));
            }
            dialog.Dispose();
            Global.menu = false;
            return true;
        }

        public void Draw(Map.GridType grid, bool copymode)
        {
            if (selecttex)
            {
                TexSelect.Render();
                return;
            }
            map.Render();

            // The map draws outside the batch; grids, collision, objects and the highlight share
            // one Begin and End, and the placement and group boxes are drawn after it.
            batch.Begin();
            if (grid == Map.GridType.Normal)
            {
                map.RenderGrid(batch, ContentStore.grid, Map.AREASIZE);
            }
            if (grid == Map.GridType.Mega)
            {
                Texture2D gridtex = copymode ? ContentStore.copygrid : ContentStore.megagrid;
                map.RenderGrid(batch, gridtex, gridtex.Width / 32);
            }
            if (collideon)
            {
                collidemap.Render(batch, map);
            }
            objects.Render(batch, map);
            if (selobj != null)
            {
                selobj.RenderHighlighted(batch, map);
            }
            batch.End();

            if (placing)
            {
                map.RenderBox(placestart, placeend, Color.White);
            }
            Vector2 tl, br;
            if (selgroup != 0 && map.GetGroupBound(selgroup, background, out tl, out br))
            {
                map.RenderBox(new Vector((int)(tl.X * 65536), (int)(tl.Y * 65536)),
                    new Vector((int)(br.X * 65536), (int)(br.Y * 65536)), Color.Yellow);
            }
        }
    }
}
