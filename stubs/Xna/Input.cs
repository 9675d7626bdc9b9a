// Stand-in for the XNA Framework 4.0 (not the real XNA): mouse, keyboard and game pad state read from the game window.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.Xna.Framework.Input
{
    public enum ButtonState
    {
        Released,
        Pressed
    }

    // Values are the Windows virtual-key codes; keys not named here come through as their codes.
    public enum Keys
    {
        None = 0,
        Back = 8,
        Space = 32,
        PageUp = 33,
        PageDown = 34,
        Left = 37,
        Up = 38,
        Right = 39,
        Down = 40,
        Delete = 46,
        C = 67
    }

    public struct MouseState
    {
        private readonly int x;
        private readonly int y;
        private readonly int scrollWheel;
        private readonly ButtonState leftButton;
        private readonly ButtonState middleButton;
        private readonly ButtonState rightButton;

        public MouseState(int x, int y, int scrollWheel, ButtonState leftButton, ButtonState middleButton,
            ButtonState rightButton, ButtonState xButton1, ButtonState xButton2)
        {
            this.x = x;
            this.y = y;
            this.scrollWheel = scrollWheel;
            this.leftButton = leftButton;
            this.middleButton = middleButton;
            this.rightButton = rightButton;
        }

        public int X { get { return x; } }
        public int Y { get { return y; } }
        public int ScrollWheelValue { get { return scrollWheel; } }
        public ButtonState LeftButton { get { return leftButton; } }
        public ButtonState MiddleButton { get { return middleButton; } }
        public ButtonState RightButton { get { return rightButton; } }
    }

    public static class Mouse
    {
        public static MouseState GetState()
        {
            Form form = GameInput.Form;
            if (form == null || form.IsDisposed)
            {
                return new MouseState();
            }

            System.Drawing.Point p = form.PointToClient(Control.MousePosition);
            MouseButtons buttons = GameInput.Buttons;
            return new MouseState(p.X, p.Y, GameInput.WheelTotal,
                State(buttons, MouseButtons.Left), State(buttons, MouseButtons.Middle),
                State(buttons, MouseButtons.Right), ButtonState.Released, ButtonState.Released);
        }

        private static ButtonState State(MouseButtons buttons, MouseButtons button)
        {
            return (buttons & button) != 0 ? ButtonState.Pressed : ButtonState.Released;
        }
    }

    public struct KeyboardState
    {
        private readonly Keys[] keys;

        public KeyboardState(params Keys[] keys)
        {
            this.keys = keys == null ? new Keys[0] : (Keys[])keys.Clone();
        }

        public bool IsKeyDown(Keys key)
        {
            return keys != null && Array.IndexOf(keys, key) >= 0;
        }

        public bool IsKeyUp(Keys key)
        {
            return !IsKeyDown(key);
        }
    }

    public static class Keyboard
    {
        public static KeyboardState GetState()
        {
            return new KeyboardState(GameInput.HeldKeys());
        }
    }

    public struct GamePadButtons
    {
        public ButtonState Back { get { return ButtonState.Released; } }
    }

    public struct GamePadState
    {
        public GamePadButtons Buttons
        {
            get { return new GamePadButtons(); }
        }
    }

    // No game pad is ever connected.
    public static class GamePad
    {
        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            return new GamePadState();
        }
    }

    // Watches the game window's key, button and wheel messages before Windows Forms dispatches them,
    // so that keys Forms keeps for dialog navigation (arrows, Tab, ...) are seen too.
    internal static class GameInput
    {
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x0101;
        private const int WM_SYSKEYDOWN = 0x0104;
        private const int WM_SYSKEYUP = 0x0105;
        private const int WM_MOUSEWHEEL = 0x020A;
        private const int WM_LBUTTONDOWN = 0x0201;

        private static readonly List<Keys> held = new List<Keys>();
        private static readonly Filter filter = new Filter();

        internal static Form Form { get; private set; }

        internal static int WheelTotal { get; private set; }

        // the buttons pressed in the game window's own area (not on its menu strip, nor on a dialog)
        internal static MouseButtons Buttons { get; private set; }

        internal static void Attach(Form form)
        {
            Detach(Form);
            Form = form;
            WheelTotal = 0;
            held.Clear();
            Application.AddMessageFilter(filter);
        }

        internal static void Detach(Form form)
        {
            if (form != null && form == Form)
            {
                Application.RemoveMessageFilter(filter);
                Form = null;
                held.Clear();
            }
        }

        internal static void ReleaseAll()
        {
            held.Clear();
            Buttons = MouseButtons.None;
        }

        internal static Keys[] HeldKeys()
        {
            return held.ToArray();
        }

        private static bool FromGameWindow(IntPtr hwnd)
        {
            Control control = Control.FromChildHandle(hwnd);
            return control != null && Form != null && (control == Form || control.TopLevelControl == Form);
        }

        // Mono without a window manager can leave no control focused after a dialog closes, and then
        // posts key messages to no window. If the game window is the only form shown, the key is its own:
        // give it the focus back.
        private static bool Refocus(IntPtr hwnd)
        {
            if (hwnd != IntPtr.Zero || Form == null || !Form.Visible)
            {
                return false;
            }
            foreach (Form other in Application.OpenForms)
            {
                if (other != Form && other.Visible)
                {
                    return false;
                }
            }
            Form.Focus();
            return true;
        }

        private static Keys ToKey(IntPtr wParam)
        {
            return (Keys)(int)(wParam.ToInt64() & 0xFF);
        }

        private sealed class Filter : IMessageFilter
        {
            public bool PreFilterMessage(ref Message m)
            {
                // the down, up and double-click messages of the left, right and middle buttons
                int index = m.Msg - WM_LBUTTONDOWN;
                if (index >= 0 && index < 9)
                {
                    MouseButtons button = index < 3 ? MouseButtons.Left : index < 6 ? MouseButtons.Right : MouseButtons.Middle;
                    if (index % 3 == 1)
                    {
                        // as with keys, a release counts wherever it arrives
                        Buttons &= ~button;
                    }
                    else if (Control.FromHandle(m.HWnd) == Form)
                    {
                        Buttons |= button;
                    }
                }
                switch (m.Msg)
                {
                    case WM_KEYDOWN:
                    case WM_SYSKEYDOWN:
                        Keys down = ToKey(m.WParam);
                        if (down != Keys.None && !held.Contains(down) && (FromGameWindow(m.HWnd) || Refocus(m.HWnd)))
                        {
                            held.Add(down);
                        }
                        break;
                    case WM_KEYUP:
                    case WM_SYSKEYUP:
                        // A release counts wherever it arrives, so no key stays held by mistake.
                        held.Remove(ToKey(m.WParam));
                        break;
                    case WM_MOUSEWHEEL:
                        if (FromGameWindow(m.HWnd))
                        {
                            WheelTotal += (short)((m.WParam.ToInt64() >> 16) & 0xFFFF);
                        }
                        break;
                }
                return false;
            }
        }
    }
}
