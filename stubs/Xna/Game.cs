// Stand-in for the XNA Framework 4.0 (not the real XNA): the game, its Windows Forms window and its loop.
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public enum PlayerIndex
    {
        One,
        Two,
        Three,
        Four
    }

    public class GameTime
    {
        public GameTime()
        {
        }

        public TimeSpan TotalGameTime { get; internal set; }

        public TimeSpan ElapsedGameTime { get; internal set; }
    }

    public class GameWindow
    {
        private readonly Form form;

        internal GameWindow(Form form)
        {
            this.form = form;
            form.ClientSizeChanged += (sender, e) =>
            {
                EventHandler<EventArgs> handler = ClientSizeChanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            };
        }

        public event EventHandler<EventArgs> ClientSizeChanged;

        public bool AllowUserResizing
        {
            get { return form.FormBorderStyle == FormBorderStyle.Sizable; }
            set
            {
                System.Drawing.Size size = form.ClientSize;
                form.FormBorderStyle = value ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle;
                form.MaximizeBox = value;
                form.ClientSize = size;
                if (value)
                {
                    // Mono keeps the fixed size hints it gave the X window for a fixed border; setting
                    // limits and clearing them again replaces those hints (and changes nothing on Windows).
                    form.MinimumSize = new System.Drawing.Size(1, 1);
                    form.MaximumSize = SystemInformation.VirtualScreen.Size + new System.Drawing.Size(1, 1);
                    form.MinimumSize = System.Drawing.Size.Empty;
                    form.MaximumSize = System.Drawing.Size.Empty;
                }
            }
        }

        public Rectangle ClientBounds
        {
            get
            {
                System.Drawing.Point origin = form.PointToScreen(System.Drawing.Point.Empty);
                System.Drawing.Size size = form.ClientSize;
                return new Rectangle(origin.X, origin.Y, size.Width, size.Height);
            }
        }

        public IntPtr Handle
        {
            get { return form.Handle; }
        }
    }

    public class GraphicsDeviceManager
    {
        private readonly Game game;

        public GraphicsDeviceManager(Game game)
        {
            if (game == null)
            {
                throw new ArgumentNullException("game");
            }
            this.game = game;
        }

        public GraphicsDevice GraphicsDevice
        {
            get { return game.GraphicsDevice; }
        }
    }

    public class Game : IDisposable
    {
        private static Cursor blankCursor;

        private readonly Form form;
        private readonly GameTime gameTime = new GameTime();
        private readonly Stopwatch clock = new Stopwatch();
        private bool inFrame;
        private bool exiting;
        private bool mouseVisible = true;
        private Exception failure;

        public Game()
        {
            form = new Form();
            Assembly entry = Assembly.GetEntryAssembly();
            form.Text = entry != null ? entry.GetName().Name : "Game";
            form.ClientSize = new System.Drawing.Size(800, 480);
            form.StartPosition = FormStartPosition.CenterScreen;
            // Reading Handle creates the window now, so Window.Handle is valid before Run().
            if (form.Handle == IntPtr.Zero)
            {
                throw new InvalidOperationException("The game window could not be created.");
            }

            Window = new GameWindow(form);
            Window.AllowUserResizing = false;
            GraphicsDevice = new GraphicsDevice(form);
            Content = new ContentManager(null);
            IsMouseVisible = false;
            GameInput.Attach(form);

            form.Activated += (sender, e) => OnActivated(this, EventArgs.Empty);
            form.Deactivate += (sender, e) =>
            {
                GameInput.ReleaseAll();
                OnDeactivated(this, EventArgs.Empty);
            };
            form.FormClosing += (sender, e) => OnExiting(this, EventArgs.Empty);
        }

        public ContentManager Content { get; private set; }

        public GameWindow Window { get; private set; }

        public GraphicsDevice GraphicsDevice { get; private set; }

        public bool IsMouseVisible
        {
            get { return mouseVisible; }
            set
            {
                mouseVisible = value;
                form.Cursor = value ? Cursors.Default : BlankCursor();
            }
        }

        public void Run()
        {
            Initialize();
            if (exiting)
            {
                UnloadContent();
                return;
            }

            using (Timer timer = new Timer())
            {
                timer.Interval = 16;
                timer.Tick += (sender, e) => Tick();
                clock.Start();
                timer.Start();
                Application.Run(form);
                timer.Stop();
            }
            UnloadContent();

            if (failure != null)
            {
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
        }

        public void Exit()
        {
            exiting = true;
            if (form.Visible)
            {
                form.Close();
            }
        }

        public void Dispose()
        {
            GameInput.Detach(form);
            Content.Unload();
            form.Dispose();
        }

        protected virtual void Initialize()
        {
            LoadContent();
        }

        protected virtual void LoadContent()
        {
        }

        protected virtual void UnloadContent()
        {
        }

        protected virtual void Update(GameTime gameTime)
        {
        }

        protected virtual void Draw(GameTime gameTime)
        {
        }

        protected virtual void OnActivated(object sender, EventArgs args)
        {
        }

        protected virtual void OnDeactivated(object sender, EventArgs args)
        {
        }

        protected virtual void OnExiting(object sender, EventArgs args)
        {
        }

        // One frame per timer tick. A tick that arrives while a frame is still running
        // (a modal dialog opened by Update pumps messages) is skipped.
        private void Tick()
        {
            if (inFrame || exiting)
            {
                return;
            }

            inFrame = true;
            try
            {
                TimeSpan now = clock.Elapsed;
                gameTime.ElapsedGameTime = now - gameTime.TotalGameTime;
                gameTime.TotalGameTime = now;
                Update(gameTime);
                if (!exiting)
                {
                    Draw(gameTime);
                }
            }
            catch (Exception e)
            {
                // As in XNA, an exception in Update or Draw ends the game and leaves Run().
                failure = e;
                exiting = true;
                form.Close();
            }
            finally
            {
                inFrame = false;
            }
        }

        // A 32x32 cursor whose every pixel is transparent, built as a .cur file in memory.
        private static Cursor BlankCursor()
        {
            if (blankCursor == null)
            {
                MemoryStream stream = new MemoryStream();
                BinaryWriter writer = new BinaryWriter(stream);
                // File header: reserved, type 2 (cursor), one image.
                writer.Write((short)0);
                writer.Write((short)2);
                writer.Write((short)1);
                // Directory entry: 32x32, two colours, hot spot 0,0, image size and offset.
                writer.Write((byte)32);
                writer.Write((byte)32);
                writer.Write((byte)2);
                writer.Write((byte)0);
                writer.Write((short)0);
                writer.Write((short)0);
                writer.Write(40 + 8 + 128 + 128);
                writer.Write(22);
                // Bitmap header: height is doubled for the colour and mask planes, 1 bit per pixel.
                writer.Write(40);
                writer.Write(32);
                writer.Write(64);
                writer.Write((short)1);
                writer.Write((short)1);
                writer.Write(0);
                writer.Write(128 + 128);
                writer.Write(0);
                writer.Write(0);
                writer.Write(2);
                writer.Write(0);
                // Palette, then an all-zero colour plane and an all-one (transparent) mask.
                writer.Write(0x00000000);
                writer.Write(0x00FFFFFF);
                writer.Write(new byte[128]);
                for (int i = 0; i < 128; i++)
                {
                    writer.Write((byte)0xFF);
                }
                writer.Flush();
                stream.Position = 0;
                blankCursor = new Cursor(stream);
            }
            return blankCursor;
        }
    }
}
