/*
 * Exercises whole-level behaviour through the editor UI: saving and reopening, refusing files it
 * cannot read, undo and redo, the map information dialog, and scrolling and zooming. Each test
 * starts from Editor.NewLevel, drives the editor with Editor.Menu, Editor.Frame and dialog answers
 * queued with Editor.Answer, and reads private state through Editor.Field by field name. Answers
 * are queued in the order their dialogs are expected to open, and Editor.AssertAnswered follows
 * the action that opens them.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GatewaysEditor;
using Xunit;
using Keys = Microsoft.Xna.Framework.Input.Keys;

namespace GatewaysEditor.Tests
{
    public class LevelTests
    {
        /// <summary>
        /// Serializes a level into memory with WriteSave so two levels can be compared byte for
        /// byte without going through a file.
        /// </summary>
        static byte[] Bytes(Level level)
        {
            MemoryStream stream = new MemoryStream();
            level.WriteSave(stream, false);
            return stream.ToArray();
        }

        [Fact]
        public void SavedLevelOpensTheSame()
        {
            Level level = Editor.NewLevel();
            level.Title = "Round trip";
            Editor.PickTexture(level, 100, 100);
            // Coordinates are whole tiles; this wall spans 512 to 515 across and 512 to 513 down,
            // so the tile 514, 512 checked after reopening lies inside it.
            Editor.Place(level, 512, 512, 515, 513);
            Editor.PickTexture(level, 100, 600);
            // Background Mode is a toggle: the first click makes the next placement go to the
            // background and the second click turns it off again.
            Editor.Menu("Edit", "Background Mode");
            Editor.Place(level, 520, 512, 521, 513);
            Editor.Menu("Edit", "Background Mode");
            Editor.Menu("Objects", "Mechanisms", "Add Door");
            Editor.Menu("Objects", "Interactable", "Add Permagate");
            Editor.Menu("Objects", "Lights", "Add Swinging Light");
            string path = Path.GetTempFileName();
            // Save with no argument fails while the level has no path; once Save(path) has run, it
            // succeeds.
            Assert.False(level.Save());
            level.Save(path);
            Assert.True(level.Save());

            Level opened = new Level(path);

            Assert.Equal("Round trip", opened.Title);
            Assert.True(Editor.Field<Map>(opened, "map").IsTypeAtPos(514, 512, "wall"));
            Assert.Equal(CollideMap.TileType.Solid, Editor.Field<CollideMap>(opened, "collidemap").GetTile(514, 512));
            Assert.Equal(3, Editor.Field<Objects>(opened, "objects").Count);
            // Re-serializing both levels must give identical bytes, so a save and load neither
            // drops nor changes anything.
            Assert.Equal(Bytes(level), Bytes(opened));
            Editor.AssertAnswered();
        }

        // the message that File > Open shows for a file
        static string OpenMessage(string path)
        {
            string message = null;
            Editor.Answer(
                f =>
                {
                    // The first answer types the path into the only DropDown-style combo box and
                    // presses the accept button; the second reads the message box text and closes
                    // it.
                    f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                    ((Button)f.AcceptButton).PerformClick();
                },
                f =>
                {
                    message = Editor.Field<string>(f, "msgbox_text");
                    f.Close();
                });
            Editor.Menu("File", "Open...");
            Editor.AssertAnswered();
            return message;
        }

        [Fact]
        public void NewerOrUnknownFileIsRefused()
        {
            Level level = Editor.NewLevel();
            string path = Path.GetTempFileName();
            level.Save(path);
            byte[] bytes = File.ReadAllBytes(path);

            // A first byte of 2 must be refused and reported by File > Open as coming from a new
            // version; a first byte of 0, plain text and a four-byte file are refused too.
            bytes[0] = 2;
            File.WriteAllBytes(path, bytes);
            Assert.ThrowsAny<Exception>(() => new Level(path));
            Assert.Contains("new version", OpenMessage(path));
            bytes[0] = 0;
            File.WriteAllBytes(path, bytes);
            Assert.ThrowsAny<Exception>(() => new Level(path));
            File.WriteAllText(path, "not a level");
            Assert.ThrowsAny<Exception>(() => new Level(path));
            File.WriteAllBytes(path, new byte[] { 1, 0, 0, 0 });
            Assert.ThrowsAny<Exception>(() => new Level(path));
            // a cut-off file is not taken for a newer one
            Assert.DoesNotContain("new version", OpenMessage(path));
        }

        [Fact]
        public void UndoAndRedoAnAction()
        {
            Level level = Editor.NewLevel();
            Objects objects = Editor.Field<Objects>(level, "objects");
            Editor.Menu("Objects", "Interactable", "Add Orb");
            Editor.Menu("Objects", "Interactable", "Add Orb");

            Editor.Menu("Edit", "Undo");
            Assert.Equal(1, objects.Count);
            Editor.Menu("Edit", "Undo");
            Assert.Equal(0, objects.Count);
            // This third Undo has nothing left to undo, so the Redo after it brings back exactly
            // one orb.
            Editor.Menu("Edit", "Undo");
            Editor.Menu("Edit", "Redo");
            Assert.Equal(1, objects.Count);

            // a new action drops what could be redone
            Editor.Menu("Objects", "Interactable", "Add Barrier");
            // The Barrier cleared the redo history, so this Redo changes nothing: the count stays
            // 2 with the barrier second.
            Editor.Menu("Edit", "Redo");
            Assert.Equal(2, objects.Count);
            Assert.Equal(ObjectType.Barrier, objects[1].Type);
        }

        [Fact]
        public void MapInformationKeepsItsValuesOnOkAndRefusesABadOne()
        {
            Level level = Editor.NewLevel();
            LevelInfo info = Editor.Field<LevelInfo>(level, "info");
            // The first Ok carries a jump boost of 3 and is refused with a message; the third
            // handler changes only that box, so the other values typed first must survive the
            // refusal.
            Editor.Answer(
                f =>
                {
                    Editor.Find<TextBox>(f, "TitleText").Text = "My level";
                    Editor.Find<ComboBox>(f, "DiffCombo").SelectedIndex = 2;
                    Editor.Find<CheckBox>(f, "TorchCheck").Checked = true;
                    Editor.Find<TextBox>(f, "MaxLightLevelText").Text = "0.5";
                    Editor.Find<TextBox>(f, "JumpBoostText").Text = "3";
                    Editor.Click(f, "Ok");
                },
                Editor.Message,
                f =>
                {
                    Editor.Find<TextBox>(f, "JumpBoostText").Text = "2";
                    Editor.Click(f, "Ok");
                });
            Editor.Menu("Edit", "Map Information");

            Editor.AssertAnswered();
            Assert.Equal("My level", level.Title);
            Assert.Equal(2, info.difficulty);
            // The checked torch box comes back as a startpowerups value of 4.
            Assert.Equal(4, info.startpowerups);
            Assert.Equal(2, info.startjumpboosts);
            Assert.Equal(0.5f, info.lightlevels.lightlevel);

            Form dialog = null;
            // Cancel must close and dispose the dialog and leave the title as it was.
            Editor.Answer(f =>
            {
                dialog = f;
                Editor.Find<TextBox>(f, "TitleText").Text = "Not this";
                Editor.Click(f, "Cancel");
            });
            Editor.Menu("Edit", "Map Information");
            Assert.True(dialog.IsDisposed);
            Editor.AssertAnswered();
            Assert.Equal("My level", level.Title);
        }

        [Fact]
        public void SpaceDragScrollsAndWheelZooms()
        {
            Level level = Editor.NewLevel();
            Map map = Editor.Field<Map>(level, "map");
            // Positions are 16.16 fixed point, so 512 << 16, which is 33554432, is tile 512.
            Vector tile = new Vector(512 << 16, 512 << 16);

            // Space held with the button up, then pressed at 100, 100, then dragged to 164, 132
            // moves the view by 64, 32 pixels, so tile 512, 512 ends up that far from the screen
            // centre.
            Editor.Frame(level, 100, 100, false, Keys.Space);
            Editor.Frame(level, 100, 100, true, Keys.Space);
            Editor.Frame(level, 164, 132, true, Keys.Space);
            Assert.Equal(Global.CentreScreen() + new Microsoft.Xna.Framework.Vector2(64, 32), map.WorldToScreen(tile));

            // A wheel value of 120 zooms in; Zoom Out must bring the scale back to 1 within three
            // decimal places.
            Editor.Frame(level, new Microsoft.Xna.Framework.Input.MouseState(100, 100, 120, 0, 0, 0, 0, 0));
            Assert.True(map.Scale > 1);
            Editor.Menu("View", "Zoom Out");
            Assert.Equal(1, map.Scale, 3);
        }
    }
}
