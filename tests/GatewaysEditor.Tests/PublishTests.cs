/*
 * Tests that drive the editor's Publish dialog with scripted form handlers and check what gets
 * published. Each test points GATEWAYS_STEAM_DIR at a fresh temporary folder, which is where the
 * saved level and published.dat are expected. Editor.Answer queues handlers for the forms opened
 * by the next menu command, and Editor.AssertAnswered is then called to confirm those handlers
 * ran. Set, Ok and Close are small handlers that fill and submit a form, accept it, or dismiss it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using GatewaysEditor;
using Xunit;

namespace GatewaysEditor.Tests
{
    public class PublishTests
    {
        // the items the Steam stand-in recorded: file, title and visibility of each
        static List<string[]> Published(string folder)
        {
            List<string[]> items = new List<string[]>();
            // The record layout is an Int32 count, then per item a UInt64, the file, a string, the
            // title, a string and an Int32 visibility.
            using (BinaryReader reader = new BinaryReader(File.OpenRead(Path.Combine(folder, "published.dat"))))
            {
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    // Skipped fields are still read so that the next field starts at the right
                    // offset.
                    reader.ReadUInt64();
                    string file = reader.ReadString();
                    reader.ReadString();
                    string title = reader.ReadString();
                    reader.ReadString();
                    // The visibility is kept as text so a record compares against a string array
                    // such as { file, "Workshop level", "1" }.
                    items.Add(new[] { file, title, reader.ReadInt32().ToString() });
                }
            }
            return items;
        }

        static Action<Form> Set(string title, int visibility, string preview, string button)
        {
            return f =>
            {
                Editor.Find<TextBox>(f, "TitleText").Text = title;
                // The visibility is a list index, so 1 and 2 here become the "1" and "2" expected
                // in the published records.
                Editor.Find<ComboBox>(f, "VisibilityCombo").SelectedIndex = visibility;
                Editor.Find<TextBox>(f, "PrevText").Text = preview;
                Editor.Click(f, button);
            };
        }

        static void Ok(Form form)
        {
            form.DialogResult = DialogResult.OK;
        }

        static void Close(Form form)
        {
            form.Close();
        }

        [Fact]
        public void PublishThenUpdateTheLevel()
        {
            // A new GUID folder means published.dat does not exist until a publish writes it.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Environment.SetEnvironmentVariable("GATEWAYS_STEAM_DIR", folder);
            // the default preview image is found beside the program, whatever the working folder
            Environment.CurrentDirectory = Path.GetTempPath();
            Level level = Editor.NewLevel();
            Editor.Menu("Objects", "Interactable", "Add Orb");

            // The handlers follow the order the forms are expected to open: the filled dialog with
            // Publish clicked, an OK, two messages and a final Close.
            Editor.Answer(Set("Workshop level", 1, "", "PublishButton"), Ok, Editor.Message, Editor.Message, Close);
            Editor.Menu("File", "Publish...");
            Editor.AssertAnswered();

            MemoryStream expected = new MemoryStream();
            level.WriteSave(expected, true);
            string file = Path.Combine(folder, level.GuidFileName);
            // The published file must match, byte for byte, the level saved with WriteSave(stream,
            // true).
            Assert.Equal(expected.ToArray(), File.ReadAllBytes(file));
            Assert.False(Editor.Field<LevelInfo>(new Level(file), "info").editmode);
            Assert.Equal(new[] { level.GuidFileName, "Workshop level", "1" }, Published(folder)[0]);

            bool update = false;
            Editor.Answer(
                f =>
                {
                    // Once the level is published, the dialog is expected to enable UpdateButton.
                    update = Editor.Find<Button>(f, "UpdateButton").Enabled;
                    Set("Updated level", 2, "", "UpdateButton")(f);
                },
                Editor.Message,
                Close);
            // the preview only needs reading: another program may hold it open for reading alone
            using (File.Open(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "defaulticon.jpg"), FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                Editor.Menu("File", "Publish...");
            }
            Editor.AssertAnswered();
            Assert.True(update);
            // Updating rewrites the existing record instead of adding a second one.
            Assert.Single(Published(folder));
            Assert.Equal(new[] { level.GuidFileName, "Updated level", "2" }, Published(folder)[0]);
        }

        [Fact]
        public void MissingPreviewImageFailsWithTheDialogsError()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Environment.SetEnvironmentVariable("GATEWAYS_STEAM_DIR", folder);
            Editor.NewLevel();
            string progress = null;

            Editor.Answer(Set("No preview", 0, "/no/such/preview.jpg", "PublishButton"), Ok, Editor.Message,
                f =>
                {
                    // With a preview path that does not exist, the dialog's progress box is
                    // expected to read "Failed!", and no record is written.
                    progress = Editor.Find<TextBox>(f, "ProgressText").Text;
                    f.Close();
                });
            Editor.Menu("File", "Publish...");
            Editor.AssertAnswered();
            Assert.Equal("Failed!", progress);
            Assert.False(File.Exists(Path.Combine(folder, "published.dat")));
        }
    }
}
