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

        /// <summary>
        /// In XNA, this manager creates the device when the game starts running. Here the Game
        /// constructor has already made the device, whether or not a manager exists, and this
        /// property only passes that device on.
        /// </summary>
        public GraphicsDevice GraphicsDevice
        {
            get { return game.GraphicsDevice; }
        }
    }

    public class Game : IDisposable
    {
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
                if (value != mouseVisible)
                {
                    if (value)
                    {
                        Cursor.Show();
                    }
                    else
                    {
                        Cursor.Hide();
                    }
                }
                mouseVisible = value;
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
                // Frames are driven by a 16 ms Windows Forms timer. This differs from XNA's
                // default fixed time step, which calls Update several times in a row to catch up
                // when frames run late; here each tick gives at most one Update and one Draw.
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
                // XNA's default fixed time step passes a constant ElapsedGameTime of one sixtieth
                // of a second. This stub passes the measured time since the previous frame
                // instead: a tick at 1.020 s after a frame at 1.000 s gives 20 ms.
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
    }
}
