/*
 * Checks level objects: that every kind added from the Objects menu survives a save and reload,
 * how ids are assigned, moving, turning, scaling and deleting with undo, the door, help point and
 * swinging light dialogs, and Find ID. Objects are added through menu items, selected by clicks
 * placed relative to an object's position and size, and their dialogs are answered through
 * Editor.Answer. Positions and sizes are 16.16 fixed point, so dividing by 65536 gives the tile
 * coordinates that Editor.ScreenX and ScreenY take.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GatewaysEditor;
using Xunit;
using Keys = Microsoft.Xna.Framework.Input.Keys;

namespace GatewaysEditor.Tests
{
    public class ObjectTests
    {
        static Objects ObjectsOf(Level level)
        {
            return Editor.Field<Objects>(level, "objects");
        }

        /// <summary>
        /// Writes one object's saved form to memory so an object and its reloaded copy can be
        /// compared byte for byte.
        /// </summary>
        static byte[] Bytes(GameObject obj)
        {
            MemoryStream stream = new MemoryStream();
            obj.Save(new BinaryWriter(stream));
            return stream.ToArray();
        }

        /// <summary>
        /// Walks a menu tree depth first, descending into each item that has a submenu and yielding
        /// the leaf items whose text starts with "Add ", in menu order.
        /// </summary>
        static IEnumerable<ToolStripMenuItem> AddItems(ToolStripItemCollection items)
        {
            foreach (ToolStripMenuItem item in items.OfType<ToolStripMenuItem>())
            {
                if (item.DropDownItems.Count > 0)
                {
                    foreach (ToolStripMenuItem sub in AddItems(item.DropDownItems))
                    {
                        yield return sub;
                    }
                }
                else if (item.Text.StartsWith("Add "))
                {
                    yield return item;
                }
            }
        }

        static void ClickAt(Level level, GameObject obj, float dx, float dy)
        {
            // Presses and releases the left button over two frames at the object's position offset
            // by dx, dy tiles.
            int x = Editor.ScreenX(obj.Pos.x / 65536f + dx), y = Editor.ScreenY(obj.Pos.y / 65536f + dy);
            Editor.Frame(level, x, y, true);
            Editor.Frame(level, x, y, false);
        }

        // a click on the menu icon at the selected object's top-right corner
        static void ClickMenuIcon(Level level, GameObject obj)
        {
            ClickAt(level, obj, obj.Size.x / 65536f, 0);
        }

        [Fact]
        public void EveryObjectComesBackFromItsFileWithItsFields()
        {
            Level level = Editor.NewLevel();
            Objects objects = ObjectsOf(level);
            // Clicking every Add item under Objects adds one object each, 30 in all.
            ToolStripMenuItem menu = Editor.Form.MainMenuStrip.Items.OfType<ToolStripMenuItem>().First(i => i.Text == "Objects");
            foreach (ToolStripMenuItem item in AddItems(menu.DropDownItems))
            {
                item.PerformClick();
            }
            Assert.Equal(30, objects.Count);
            List<GameObject> list = Enumerable.Range(0, objects.Count).Select(i => objects[i]).ToList();
            Door door = list.OfType<Door>().First();
            // Several object kinds get non-default values so the round trip has something to lose.
            door.Activators = "1 && !2 || 3";
            door.ViewThrough = Direction.Left;
            HelpPoint help = list.OfType<HelpPoint>().First();
            help.Enemies = "4, 5";
            help.jumpboosts = 2;
            SwingingLight light = list.OfType<SwingingLight>().First();
            light.flip = true;
            light.swingspeed = 0.5f;
            PermaGate perma = list.OfType<PermaGate>().First();
            perma.gateway.Up = Direction.Left;
            perma.otherid = 7;
            list.OfType<Barrier>().First().Up = Direction.Right;
            string path = Path.GetTempFileName();
            level.Save(path);

            // Objects must come back in the same order with the same type, position, direction and
            // saved bytes.
            Objects opened = ObjectsOf(new Level(path));

            Assert.Equal(objects.Count, opened.Count);
            for (int i = 0; i < objects.Count; i++)
            {
                Assert.Equal(objects[i].GetType(), opened[i].GetType());
                Assert.Equal(objects[i].Pos, opened[i].Pos);
                Assert.Equal(objects[i].Up, opened[i].Up);
                Assert.Equal(Bytes(objects[i]), Bytes(opened[i]));
            }
            List<GameObject> back = Enumerable.Range(0, opened.Count).Select(i => opened[i]).ToList();
            // Activators come back with each || term in parentheses: "1 && !2 || 3" becomes "(1 &&
            // !2) || (3)".
            Assert.Equal("(1 && !2) || (3)", back.OfType<Door>().First().Activators);
            Assert.Equal(Direction.Left, back.OfType<Door>().First().ViewThrough);
            Assert.Equal("4, 5", back.OfType<HelpPoint>().First().Enemies);
            Assert.True(back.OfType<SwingingLight>().First().flip);
            Assert.Equal(0.5f, back.OfType<SwingingLight>().First().swingspeed);
            Gateway gateway = back.OfType<PermaGate>().First().gateway;
            // The permagate's gateway is saved with it, keeping its position and direction.
            Assert.Equal(perma.gateway.Pos, gateway.Pos);
            Assert.Equal(Direction.Left, gateway.Up);
        }

        [Fact]
        public void AddedObjectsTakeTheNextFreeId()
        {
            Level level = Editor.NewLevel();
            Objects objects = ObjectsOf(level);
            Editor.Menu("Objects", "Interactable", "Add Orb");
            Editor.Menu("Objects", "Mechanisms", "Add Door");
            Editor.Menu("Objects", "Interactable", "Add Permagate");
            // Ids count up from 1 in the order objects are added, while the permagate's own
            // gateway has id -1.
            Assert.Equal(new[] { 1, 2, 3 }, new[] { objects[0].Id, objects[1].Id, objects[2].Id });
            Assert.Equal(-1, ((PermaGate)objects[2]).gateway.Id);

            // Delete removes the permagate, the last added, which frees id 3 for the new wall
            // light.
            Editor.Key(level, Keys.Delete);
            Editor.Menu("Objects", "Lights", "Add Wall Light");
            Assert.Equal(3, objects[2].Id);
            Assert.Equal(ObjectType.WallLight, objects[2].Type);
        }

        [Fact]
        public void MoveTurnScaleAndDeleteAreEachUndone()
        {
            Level level = Editor.NewLevel();
            Objects objects = ObjectsOf(level);
            Editor.Menu("Objects", "Mechanisms", "Add Door");
            Vector start = objects[0].Pos;

            // dragged two tiles right and one down
            Editor.Drag(level, Editor.ScreenX(512), Editor.ScreenY(512), Editor.ScreenX(514), Editor.ScreenY(513));
            Assert.Equal(start + new Vector(2 << 16, 1 << 16), objects[0].Pos);
            Editor.Menu("Edit", "Undo");
            Assert.Equal(start, objects[0].Pos);
            Editor.Menu("Edit", "Redo");
            Assert.Equal(start + new Vector(2 << 16, 1 << 16), objects[0].Pos);

            // A click half a tile in and one tile down selects the door; Right turns it to
            // Direction.Right and PageUp doubles its scale from 1 << 16 to 2 << 16, and each
            // change is its own Undo step, undone in reverse.
            ClickAt(level, objects[0], 0.5f, 1);
            Editor.Key(level, Keys.Right);
            Assert.Equal(Direction.Right, objects[0].Up);
            Editor.Key(level, Keys.PageUp);
            Assert.Equal(2 << 16, objects[0].Scale);
            Editor.Menu("Edit", "Undo");
            Assert.Equal(1 << 16, objects[0].Scale);
            Editor.Menu("Edit", "Undo");
            Assert.Equal(Direction.Up, objects[0].Up);

            ClickAt(level, objects[0], 0.5f, 1);
            Editor.Key(level, Keys.Delete);
            Assert.Equal(0, objects.Count);
            Editor.Menu("Edit", "Undo");
            Assert.Equal(1, objects.Count);

            // a swinging light neither turns nor scales
            Editor.Menu("Objects", "Lights", "Add Swinging Light");
            // Left and PageDown sent after adding the light leave its direction at Up and its
            // scale at 1 << 16.
            Editor.Key(level, Keys.Left);
            Editor.Key(level, Keys.PageDown);
            Assert.Equal(Direction.Up, objects[1].Up);
            Assert.Equal(1 << 16, objects[1].Scale);
        }

        [Fact]
        public void MovingAPermagatesGatewayIsUndone()
        {
            Level level = Editor.NewLevel();
            Objects objects = ObjectsOf(level);
            Editor.Menu("Objects", "Interactable", "Add Permagate");
            Gateway gateway = ((PermaGate)objects[0]).gateway;
            Vector start = gateway.Pos;
            // The gateway does not cover the permagate's corner, so the drag below, starting one
            // tile into the gateway, moves the gateway and not the permagate.
            Assert.False(gateway.Hit(objects[0].Pos + new Vector(1, 1)));

            Editor.Drag(level, Editor.ScreenX(start.x / 65536f + 1), Editor.ScreenY(start.y / 65536f + 1),
                Editor.ScreenX(start.x / 65536f + 1), Editor.ScreenY(start.y / 65536f - 1));
            // A drag of two tiles up takes 2 << 16 from y, and the gateway read before the drag is
            // the one the permagate still holds.
            Assert.Equal(start - new Vector(0, 2 << 16), gateway.Pos);
            Assert.Equal(start - new Vector(0, 2 << 16), ((PermaGate)objects[0]).gateway.Pos);

            Editor.Menu("Edit", "Undo");
            Assert.Equal(start, ((PermaGate)objects[0]).gateway.Pos);
        }

        [Fact]
        public void DoorDialogKeepsItsValuesOnOkAndRefusesABadOne()
        {
            Level level = Editor.NewLevel();
            Objects objects = ObjectsOf(level);
            Editor.Menu("Objects", "Mechanisms", "Add Door");
            Door door = (Door)objects[0];
            Form dialog = null;
            // The first Ok carries "1 && x" and is refused with a message; the retry sets "1 &&
            // !2" and ViewCombo index 3, which becomes Direction.Left.
            Editor.Answer(
                f =>
                {
                    Editor.Find<TextBox>(f, "ActivateText").Text = "1 && x";
                    Editor.Click(f, "Ok");
                },
                Editor.Message,
                f =>
                {
                    dialog = f;
                    Editor.Find<TextBox>(f, "ActivateText").Text = "1 && !2";
                    Editor.Find<ComboBox>(f, "ViewCombo").SelectedIndex = 3;
                    Editor.Click(f, "Ok");
                });
            ClickMenuIcon(level, door);
            Assert.True(dialog.IsDisposed);
            Editor.AssertAnswered();
            Assert.Equal("(1 && !2)", door.Activators);
            Assert.Equal(Direction.Left, door.ViewThrough);
            // The door's texture follows ViewThrough: Left gives doors[1][0] and Down gives
            // doors[0][0].
            Assert.Same(ContentStore.doors[1][0].Tex, Editor.Field<GameTex>(door, "tex").Tex);
            door.ViewThrough = Direction.Down;
            Assert.Same(ContentStore.doors[0][0].Tex, Editor.Field<GameTex>(door, "tex").Tex);

            // Undo restores empty Activators and Direction.None on the door now in the list.
            Editor.Menu("Edit", "Undo");
            Assert.Equal("", ((Door)objects[0]).Activators);
            Assert.Equal(Direction.None, ((Door)objects[0]).ViewThrough);

            door = (Door)objects[0];
            // The door is selected first so its menu icon can be clicked; Cancel must leave
            // Activators empty.
            ClickAt(level, door, 0.5f, 1);
            Editor.Answer(f =>
            {
                Editor.Find<TextBox>(f, "ActivateText").Text = "5";
                Editor.Click(f, "Cancel");
            });
            ClickMenuIcon(level, door);
            Editor.AssertAnswered();
            Assert.Equal("", door.Activators);
        }

        [Fact]
        public void HelpPointDialogKeepsItsValuesOnOkAndRefusesABadOne()
        {
            Level level = Editor.NewLevel();
            Editor.Menu("Objects", "Interactable", "Add Help Point");
            HelpPoint help = (HelpPoint)ObjectsOf(level)[0];
            // A jump boost of 3 is refused; 2 is kept along with the enemies list and the torch
            // box, which comes back as an itemneeded of 4.
            Editor.Answer(
                f =>
                {
                    Editor.Find<TextBox>(f, "JumpBoostText").Text = "3";
                    Editor.Click(f, "Ok");
                },
                Editor.Message,
                f =>
                {
                    Editor.Find<TextBox>(f, "JumpBoostText").Text = "2";
                    Editor.Find<TextBox>(f, "EnemiesText").Text = "4, 5";
                    Editor.Find<CheckBox>(f, "TorchCheck").Checked = true;
                    Editor.Click(f, "Ok");
                });
            ClickMenuIcon(level, help);
            Editor.AssertAnswered();
            Assert.Equal(2, help.jumpboosts);
            Assert.Equal("4, 5", help.Enemies);
            Assert.Equal(4, help.itemneeded);
        }

        [Fact]
        public void SwingingLightDialogKeepsItsValuesOnOkAndRefusesABadOne()
        {
            Level level = Editor.NewLevel();
            Editor.Menu("Objects", "Lights", "Add Swinging Light");
            SwingingLight light = (SwingingLight)ObjectsOf(level)[0];
            // A swing speed of 2 is refused; 0.5 is kept along with the flip box.
            Editor.Answer(
                f =>
                {
                    Editor.Find<TextBox>(f, "SwingSpeedText").Text = "2";
                    Editor.Click(f, "Ok");
                },
                Editor.Message,
                f =>
                {
                    Editor.Find<TextBox>(f, "SwingSpeedText").Text = "0.5";
                    Editor.Find<CheckBox>(f, "FlipCheck").Checked = true;
                    Editor.Click(f, "Ok");
                });
            ClickMenuIcon(level, light);
            Editor.AssertAnswered();
            Assert.Equal(0.5f, light.swingspeed);
            Assert.True(light.flip);
        }

        [Fact]
        public void FindIdSelectsAndShowsTheObjectOrSaysThereIsNone()
        {
            Level level = Editor.NewLevel();
            Objects objects = ObjectsOf(level);
            Map map = Editor.Field<Map>(level, "map");
            Editor.Menu("Objects", "Interactable", "Add Orb");
            // The space drag from 100, 100 to 300, 200 scrolls the view away, so Find ID has to
            // bring it back.
            Editor.Frame(level, 100, 100, false, Keys.Space);
            Editor.Frame(level, 100, 100, true, Keys.Space);
            Editor.Frame(level, 300, 200, true, Keys.Space);
            Editor.Frame(level, 300, 200, false);
            Editor.Menu("Objects", "Mechanisms", "Add Door");

            Form dialog = null;
            // Find ID 1 must close its dialog and centre the orb, meaning Pos plus half its Size
            // maps to the screen centre; the orb is then the one Delete removes, leaving the door
            // with id 2.
            Editor.Answer(f =>
            {
                dialog = f;
                Editor.Find<TextBox>(f, "IdText").Text = "1";
                Editor.Click(f, "Ok");
            });
            Editor.Menu("Objects", "Find ID...");
            Assert.True(dialog.IsDisposed);
            Editor.AssertAnswered();
            Assert.Equal(Global.CentreScreen(), map.WorldToScreen(objects[0].Pos + objects[0].Size / 2));
            Editor.Key(level, Keys.Delete);
            Assert.Equal(1, objects.Count);
            Assert.Equal(2, objects[0].Id);

            // Both "x" and "99", an id no object has, are refused with one message each.
            Editor.Answer(
                f =>
                {
                    Editor.Find<TextBox>(f, "IdText").Text = "x";
                    Editor.Click(f, "Ok");
                },
                Editor.Message,
                f =>
                {
                    Editor.Find<TextBox>(f, "IdText").Text = "99";
                    Editor.Click(f, "Ok");
                },
                Editor.Message);
            Editor.Menu("Objects", "Find ID...");
            Editor.AssertAnswered();
        }
    }
}
