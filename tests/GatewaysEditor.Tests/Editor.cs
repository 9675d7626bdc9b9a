using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GatewaysEditor;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using ButtonState = Microsoft.Xna.Framework.Input.ButtonState;
using XnaKeys = Microsoft.Xna.Framework.Input.Keys;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GatewaysEditor.Tests
{
    // The editor as the program starts it: Game1 initialised and past its first Update, which builds the menus.
    static class Editor
    {
        static Game1 game;

        /// <summary>
        /// Built once and shared by every test, which is why the assembly turns off parallel tests.
        /// Initialize and Update are not public, so they are reached by reflection.
        /// </summary>
        public static Game1 Game
        {
            get
            {
                if (game == null)
                {
                    game = new Game1();
                    Call("Initialize");
                    Call("Update", new GameTime());
                }
                return game;
            }
        }

        static void Call(string method, params object[] args)
        {
            typeof(Game1).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(game, args);
        }

        public static Form Form
        {
            get { return (Form)Control.FromHandle(Game.Window.Handle); }
        }

        // the level the editor works on
        public static Level Level
        {
            get { return (Level)typeof(Game1).GetField("Level", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game); }
        }

        // a blank level, as File > New gives, with nothing to undo
        public static Level NewLevel()
        {
            // The answer is queued before the click because the menu handler shows a modal dialog,
            // and PerformClick does not return until that dialog closes.
            Answer(f => f.DialogResult = DialogResult.Yes);
            Menu("File", "New");
            AssertAnswered();
            // Cleared so that the first Frame of a test sees no button, key or wheel movement left
            // over from an earlier test.
            Global.prevmouse = new MouseState();
            Global.prevkeys = new KeyboardState();
            return Level;
        }

        public static void Menu(params string[] path)
        {
            ToolStripItemCollection items = Form.MainMenuStrip.Items;
            ToolStripMenuItem item = null;
            foreach (string text in path)
            {
                // Matches the exact menu text, ellipsis included. A missing item throws from
                // First.
                item = items.OfType<ToolStripMenuItem>().First(i => i.Text == text);
                items = item.DropDownItems;
            }
            item.PerformClick();
        }

        // one frame of the editor's Update with this mouse and these keys
        public static void Frame(Level level, int x, int y, bool left, params XnaKeys[] keys)
        {
            // The wheel value is carried over so that an ordinary frame never reads as a scroll.
            // Only the left button is ever pressed.
            Frame(level, new MouseState(x, y, Global.prevmouse.ScrollWheelValue, left ? ButtonState.Pressed : ButtonState.Released,
                ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released), keys);
        }

        public static void Frame(Level level, MouseState mouse, params XnaKeys[] keys)
        {
            KeyboardState keyboard = new KeyboardState(keys);
            // The previous state is stored only after Update, so Update compares this frame with
            // the last one.
            level.Update(mouse, keyboard);
            Global.prevmouse = mouse;
            Global.prevkeys = keyboard;
        }

        // a key pressed and released
        public static void Key(Level level, XnaKeys key)
        {
            // Two frames, so the key is down in one and up in the next. The mouse stays where it
            // was.
            Frame(level, Global.prevmouse.X, Global.prevmouse.Y, false, key);
            Frame(level, Global.prevmouse.X, Global.prevmouse.Y, false);
        }

        // a left-button drag from one screen point to another
        public static void Drag(Level level, int x0, int y0, int x1, int y1)
        {
            // A first frame without the button puts the press at the start point rather than where
            // the mouse last was.
            Frame(level, x0, y0, false);
            Frame(level, x0, y0, true);
            Frame(level, x1, y1, true);
            Frame(level, x1, y1, false);
        }

        static Queue<Action<Form>> answers = new Queue<Action<Form>>();
        static Timer timer;
        static Form answered;
        static List<Form> seen = new List<Form>();

        // The dialogs to come, one action each, taken in turn as each modal form opens.
        public static void Answer(params Action<Form>[] actions)
        {
            foreach (Action<Form> action in actions)
            {
                answers.Enqueue(action);
            }
            if (timer == null)
            {
                timer = new Timer();
                // A Windows Forms timer ticks on the UI thread, so it still runs while a modal
                // dialog's message loop blocks the test.
                timer.Interval = 20;
                timer.Tick += (s, e) =>
                {
                    // The last visible modal form is the one opened most recently.
                    Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                    // A form already answered is skipped, so a dialog that stays open after its
                    // action does not take the next one.
                    if (top != null && top != answered && answers.Count > 0)
                    {
                        // run outside the tick, which Mono does not fire again while it runs
                        answered = top;
                        seen.Add(top);
                        Action<Form> action = answers.Dequeue();
                        top.BeginInvoke((MethodInvoker)(() => action(top)));
                    }
                };
            }
            answered = null;
            timer.Start();
        }

        // every dialog asked for has been answered, and none is left open
        public static void AssertAnswered()
        {
            Assert.Empty(answers);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.Modal && f.Visible);
            // disposed now: Mono fails to finalize a form while the test domain unloads
            foreach (Form form in seen)
            {
                form.Dispose();
            }
            seen.Clear();
        }

        // a private field of one of the editor's objects
        public static T Field<T>(object obj, string name)
        {
            Type type = obj.GetType();
            FieldInfo field;
            // Private fields of a base class are not found through the derived type, hence the
            // walk up.
            while ((field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)) == null)
            {
                type = type.BaseType;
            }
            return (T)field.GetValue(obj);
        }

        // the screen point over a map position in tiles, for a new level's view
        public static int ScreenX(float tilex)
        {
            // At a new level's view, one tile is 32 pixels and tile SIZE/2 sits at the screen
            // centre. Tile SIZE/2 + 3 lands 96 pixels right of centre.
            return (int)(Global.screenWidth / 2 + (tilex - Map.SIZE / 2) * 32);
        }

        public static int ScreenY(float tiley)
        {
            return (int)(Global.screenHeight / 2 + (tiley - Map.SIZE / 2) * 32);
        }

        // a texture picked with Edit > Select Texture, by a point of the atlas, unturned and unmirrored
        public static TexObject PickTexture(Level level, int atlasx, int atlasy)
        {
            // Reset so the atlas is drawn where the arithmetic below assumes: centred, and filling
            // the screen height less 64 pixels.
            TexSelect.ResetView();
            Menu("Edit", "Select Texture");
            float scale = (Global.screenHeight - 64) / TexSelect.TexSize;
            int x = (int)(Global.screenWidth / 2 + (atlasx - TexSelect.TexSize / 2) * scale);
            int y = (int)(Global.screenHeight / 2 + (atlasy - TexSelect.TexSize / 2) * scale);
            Frame(level, x, y, true);
            Frame(level, x, y, false);
            // Picking a texture closes the selector.
            Assert.False(level.selecttex);
            TexObject tex = TexSelect.GetTexAtCoords(atlasx, atlasy);
            tex.opts.rotate = 0;
            tex.opts.fliphor = tex.opts.flipver = false;
            return tex;
        }

        // a drag placing the current texture from one tile to another
        public static void Place(Level level, float tx0, float ty0, float tx1, float ty1)
        {
            Drag(level, ScreenX(tx0), ScreenY(ty0), ScreenX(tx1), ScreenY(ty1));
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            // Searches nested controls too. No match throws from the index.
            return (T)form.Controls.Find(name, true)[0];
        }

        public static void Click(Form form, string button)
        {
            Find<Button>(form, button).PerformClick();
        }

        // a message box, closed
        public static void Message(Form form)
        {
            Assert.Equal("MessageBoxForm", form.GetType().Name);
            form.Close();
        }
    }
}
