/*
 * Hosts the level editor inside an XNA game window. On the first Update it builds a Windows Forms
 * menu strip, attaches it to the form behind the game window, and wires each menu item to a
 * handler that mostly forwards to the current Level: adding objects, toggling modes, undo and
 * redo, zoom, load and save. Update sends mouse and keyboard to Level only while no menu or dialog
 * has set Global.menu, the window has focus and the cursor is inside the client area. It then
 * keeps those states as the previous frame's input. Draw turns the two View grid checkmarks into a
 * grid type and lets Level render. New and Open replace Level outright and clear the shared undo
 * queue.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Windows.Forms;
using Microsoft.Win32;
using Image = System.Drawing.Image;
using Keys = System.Windows.Forms.Keys;
using ButtonState = Microsoft.Xna.Framework.Input.ButtonState;

namespace GatewaysEditor {
    /// <summary>
    /// Game subclass that owns the menu items and the current Level. Handlers and the per-frame
    /// loop talk to each other only through these fields and the shared Global state.
    /// </summary>
    public class Game1 : Game
    {
        const string FILENAME = "../../../../Gateways/map.gws";
        const string NFILENAME = "../../../../Gateways/nmap.gws";

        SpriteBatch batch;
        /// <summary>
        /// Set once by Init, which runs on the first Update. Before that it stops Init from being
        /// skipped and stops the resize handler from resetting the texture selector.
        /// </summary>
        bool init = false;
        /// <summary>
        /// Tracks window focus through OnActivated and OnDeactivated. Update ignores all editor
        /// input while it is false.
        /// </summary>
        bool active = true;
        bool hard = true;

        /// <summary>
        /// Kept as fields so handlers can update their Checked state and Draw can read the grid
        /// choice.
        /// </summary>
        ToolStripMenuItem areaGridItem;
        ToolStripMenuItem tileGridItem;
        ToolStripMenuItem textureItem;
        ToolStripMenuItem backgroundItem;
        ToolStripMenuItem collisionItem;
        ToolStripMenuItem autoCollisionItem;

        /// <summary>
        /// The level being edited. New and Open assign a fresh instance, so every handler reads
        /// this field at call time instead of holding on to an older Level.
        /// </summary>
        Level Level;

        /// <summary>
        /// The graphics device manager is stored in Global so other classes can reach the device.
        /// Allowing resizing means ClientSizeChanged can fire at any time after startup.
        /// </summary>
        public Game1()
        {
            Global.graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            Window.AllowUserResizing = true;
            IsMouseVisible = true;
        }

        /// <summary>
        /// Re-enables editor input when the window regains focus.
        /// </summary>
        protected override void OnActivated(object sender, EventArgs args)
        {
            active = true;
            base.OnActivated(sender, args);
        }

        /// <summary>
        /// Clicks and keys made in other windows are not treated as edits while unfocused.
        /// </summary>
        protected override void OnDeactivated(object sender, EventArgs args)
        {
            active = false;
            base.OnDeactivated(sender, args);
        }

        protected override void Initialize()
        {
            // Calls the resize handler directly with null arguments, before subscribing, to seed
            // the screen size and projection from the initial viewport. Because init is still
            // false here, TexSelect.ResetView is not called.
            Window_ClientSizeChanged(null, null);
            Window.ClientSizeChanged += new EventHandler<EventArgs>(Window_ClientSizeChanged);

            batch = new SpriteBatch(Global.graphics.GraphicsDevice);
            
            base.Initialize();
        }

        protected override void OnExiting(object sender, EventArgs args)
        {
            base.OnExiting(sender, args);
        }

        /// <summary>
        /// Raised by the menu strip when a menu opens. Update checks the Global.menu flag and skips
        /// editing, so menu clicks are not also read as canvas clicks.
        /// </summary>
        private void MenuActivate(object sender, EventArgs e)
        {
            Global.menu = true;
        }
        private void MenuDeactivate(object sender, EventArgs e)
        {
            Global.menu = false;
        }

        /// <summary>
        /// Recomputes the screen size and projection from the current viewport after any client
        /// resize.
        /// </summary>
        void Window_ClientSizeChanged(object sender, EventArgs e)
        {
            Global.screenWidth = Global.graphics.GraphicsDevice.Viewport.Width;
            Global.screenHeight = Global.graphics.GraphicsDevice.Viewport.Height;

            // XNA's CreateOrthographic centres the origin on the screen. Passing a negative height
            // flips the y axis, so y grows downward as in screen coordinates. For an 800x600
            // viewport, x spans -400 to 400 and y spans -300 to 300, with positive y toward the
            // bottom.
            Global.projection = Matrix.CreateOrthographic(Global.screenWidth, -Global.screenHeight, -1, 1);

            // Skipped until Init has run, which covers the seeding call from Initialize.
            if (init)
            {
                TexSelect.ResetView();
            }
        }

        protected override void LoadContent()
        {
            ContentStore.LoadContent(Content);
        }

        protected override void UnloadContent()
        {
            
        }

        /// <summary>
        /// Runs once, from the first Update rather than from Initialize. It creates the starting
        /// Level, builds every menu and attaches the strip to the game's form.
        /// </summary>
        private void Init()
        {
            init = true;

            // The starting level is built with false. File_New builds its replacement with true.
            Level = new Level(false);


            // FILE MENU

            ToolStripMenuItem fileMenu = new ToolStripMenuItem("File");
            
            // This constructor takes an image, a click handler and a shortcut key combination, so
            // Ctrl+N works while the form has the menu strip.
            fileMenu.DropDownItems.Add(
                new ToolStripMenuItem("New", null, new EventHandler(File_New), 
                Keys.N | Keys.Control));
            fileMenu.DropDownItems.Add(
                new ToolStripMenuItem("Open...", null, new EventHandler(File_Open),
                Keys.O | Keys.Control));
            fileMenu.DropDownItems.Add(
                new ToolStripMenuItem("Save", null, new EventHandler(File_Save),
                Keys.S | Keys.Control));
            // Passing null here selects the constructor overload whose last argument is a name
            // string, so this item gets no keyboard shortcut.
            fileMenu.DropDownItems.Add(
                new ToolStripMenuItem("Save As...", null, new EventHandler(File_SaveAs),
                null));
            fileMenu.DropDownItems.Add(
                new ToolStripMenuItem("Publish...", null, new EventHandler(File_Publish),
                null));


            // EDIT MENU

            ToolStripMenuItem editMenu = new ToolStripMenuItem("Edit");
            // Refreshes the Select Texture checkmark from Level.selecttex each time the Edit menu
            // opens, so it shows the current value however that value was last changed.
            editMenu.DropDownOpening += new EventHandler(editMenu_DropDownOpening);

            editMenu.DropDownItems.Add(
                new ToolStripMenuItem("Undo", null, new EventHandler(Edit_Undo),
                Keys.Z | Keys.Control));
            editMenu.DropDownItems.Add(
                new ToolStripMenuItem("Redo", null, new EventHandler(Edit_Redo),
                Keys.Y | Keys.Control));

            editMenu.DropDownItems.Add(new ToolStripSeparator());

            editMenu.DropDownItems.Add(
                new ToolStripMenuItem("Select Last Texture", null, new EventHandler(Edit_SelectLastTex),
                Keys.T | Keys.Shift | Keys.Control));


            textureItem = new ToolStripMenuItem("Select Texture", null, new EventHandler(Edit_SelectTex),
                Keys.T | Keys.Control);
            editMenu.DropDownItems.Add(
                textureItem);

            backgroundItem = new ToolStripMenuItem("Background Mode", null, new EventHandler(Edit_Background),
                Keys.B | Keys.Control);
            editMenu.DropDownItems.Add(
                backgroundItem);

            collisionItem = new ToolStripMenuItem("Collision Mode", null, new EventHandler(Edit_Collision),
                Keys.C | Keys.Control);
            editMenu.DropDownItems.Add(
                collisionItem);

            // The checkmark starts as true and is set here directly, not read from Level.
            // Edit_AutoCollision flips Level.autocollide and then copies the result back to the
            // checkmark.
            autoCollisionItem = new ToolStripMenuItem("Auto-update Collision Map", null, new EventHandler(Edit_AutoCollision),
                null);
            autoCollisionItem.Checked = true;
            editMenu.DropDownItems.Add(
                autoCollisionItem);

            editMenu.DropDownItems.Add(new ToolStripSeparator());

            // The confirmation and processing for this item are in Edit_AutoEdge.
            editMenu.DropDownItems.Add(
                new ToolStripMenuItem("Auto-edge Map", null, new EventHandler(Edit_AutoEdge), null));

            editMenu.DropDownItems.Add(new ToolStripSeparator());

            editMenu.DropDownItems.Add(
                new ToolStripMenuItem("Map Information", null, new EventHandler(Edit_Information), 
                Keys.I | Keys.Control));
 
            
            // OBJECT MENU

            ToolStripMenuItem objectMenu = new ToolStripMenuItem("Objects");


            // Object submenus are built with NewItem, which attaches an icon from Resources and
            // turns off image scaling.
            ToolStripMenuItem mechanismMenu = new ToolStripMenuItem("Mechanisms");

            NewItem(mechanismMenu, "Add Laser", new EventHandler(Objects_AddLaser), Resources.laser);
            NewItem(mechanismMenu, "Add Laser Switch", new EventHandler(Objects_AddLaserSwitch), Resources.laserswitch);
            NewItem(mechanismMenu, "Add Block Switch", new EventHandler(Objects_AddBlockSwitch), Resources.blockswitch);
            NewItem(mechanismMenu, "Add Touch Switch", new EventHandler(Objects_AddTouchSwitch), Resources.touchswitch);
            NewItem(mechanismMenu, "Add Light Switch", new EventHandler(Objects_AddLightSwitch), Resources.lightswitch);
            NewItem(mechanismMenu, "Add Door", new EventHandler(Objects_AddDoor), Resources.door);
            NewItem(mechanismMenu, "Add Platform", new EventHandler(Objects_AddPlatform), Resources.platform);

            objectMenu.DropDownItems.Add(mechanismMenu);


            ToolStripMenuItem interactablesMenu = new ToolStripMenuItem("Interactable");

            NewItem(interactablesMenu, "Add Enemy", new EventHandler(Objects_AddEnemy), Resources.enemy);
            NewItem(interactablesMenu, "Add Power Up", new EventHandler(Objects_AddPowerUp), Resources.powerup);
            // The only object item with a shortcut: Ctrl+Shift+O, distinct from Ctrl+O for Open.
            NewItem(interactablesMenu, "Add Orb", new EventHandler(Objects_AddOrb), Resources.orb, Keys.O | Keys.Shift | Keys.Control);
            NewItem(interactablesMenu, "Add Golden Orb", new EventHandler(Objects_AddGoldenOrb), Resources.orbgold);
            NewItem(interactablesMenu, "Add Save Point", new EventHandler(Objects_AddSavePoint), Resources.savepoint);
            NewItem(interactablesMenu, "Add Help Point", new EventHandler(Objects_AddHelpPoint), Resources.helppoint);
            NewItem(interactablesMenu, "Add Barrier", new EventHandler(Objects_AddBarrier), Resources.barrier);
            NewItem(interactablesMenu, "Add Permagate", new EventHandler(Objects_AddPermaGate), Resources.permagate);

            objectMenu.DropDownItems.Add(interactablesMenu);


            
            ToolStripMenuItem lightsMenu = new ToolStripMenuItem("Lights");

            NewItem(lightsMenu, "Add Wall Light", new EventHandler(Objects_AddWallLight), Resources.walllight);
            NewItem(lightsMenu, "Add Strip Light", new EventHandler(Objects_AddStripLight), Resources.striplight);
            NewItem(lightsMenu, "Add Swinging Light", new EventHandler(Objects_AddSwingingLight), Resources.swinginglight);

            objectMenu.DropDownItems.Add(lightsMenu);



            ToolStripMenuItem effectsMenu = new ToolStripMenuItem("Effects");

            NewItem(effectsMenu, "Add Vent", new EventHandler(Objects_AddVent), Resources.vent);
            NewItem(effectsMenu, "Add Dry Ice (shelf)", new EventHandler(Objects_AddDryIceShelf), Resources.dryiceshelf);
            NewItem(effectsMenu, "Add Dry Ice (table)", new EventHandler(Objects_AddDryIceTable), Resources.dryicetable);
            NewItem(effectsMenu, "Add Leak", new EventHandler(Objects_AddLeak), Resources.leak);
            NewItem(effectsMenu, "Add Monitor (type 1)", new EventHandler(Objects_AddMonitor1), Resources.monitor1);
            NewItem(effectsMenu, "Add Monitor (type 2)", new EventHandler(Objects_AddMonitor2), Resources.monitor2);
            NewItem(effectsMenu, "Add Sparks", new EventHandler(Objects_AddSparks), Resources.sparks);
            NewItem(effectsMenu, "Add Machine (sound effect)", new EventHandler(Objects_AddMachine), Resources.machine);
            
            // This parent item has no click handler and only opens the four direction variants.
            // Its icon reuses the left/down image.
            ToolStripMenuItem projMenu = new ToolStripMenuItem("Add Projector", Resources.projectorld);
            // Set separately because this item is built directly rather than through NewItem.
            projMenu.ImageScaling = ToolStripItemImageScaling.None;
            NewItem(projMenu, "Add Projector (right/up)", new EventHandler(Objects_AddProjectorRightUp), Resources.projectorru);
            NewItem(projMenu, "Add Projector (right/down)", new EventHandler(Objects_AddProjectorRightDown), Resources.projectorrd);
            NewItem(projMenu, "Add Projector (left/up)", new EventHandler(Objects_AddProjectorLeftUp), Resources.projectorlu);
            NewItem(projMenu, "Add Projector (left/down)", new EventHandler(Objects_AddProjectorLeftDown), Resources.projectorld);
            
            effectsMenu.DropDownItems.Add(projMenu);

            objectMenu.DropDownItems.Add(effectsMenu);

            objectMenu.DropDownItems.Add(new ToolStripSeparator());

            // Searching is delegated to Level.FindId.
            objectMenu.DropDownItems.Add(
                new ToolStripMenuItem("Find ID...", null, new EventHandler(Objects_FindId), null));


            // MAP MENU

            ToolStripMenuItem mapMenu = new ToolStripMenuItem("Map");

            mapMenu.DropDownItems.Add(
                new ToolStripMenuItem("Texture Swap", null, new EventHandler(Map_TextureSwap), null));


            // VIEW MENU

            ToolStripMenuItem viewMenu = new ToolStripMenuItem("View");

            viewMenu.DropDownItems.Add(
                new ToolStripMenuItem("Zoom In", null, new EventHandler(View_ZoomIn),
                Keys.Control | Keys.Add));

            viewMenu.DropDownItems.Add(
                new ToolStripMenuItem("Zoom Out", null, new EventHandler(View_ZoomOut),
                Keys.Control | Keys.Subtract));

            viewMenu.DropDownItems.Add(new ToolStripSeparator());

            // The area and tile grid items are kept mutually exclusive by their handlers. The tile
            // grid starts checked.
            areaGridItem = new ToolStripMenuItem("Area Grid", null, new EventHandler(View_AreaGrid), null);
            viewMenu.DropDownItems.Add(areaGridItem);

            tileGridItem = new ToolStripMenuItem("Tile Grid", null, new EventHandler(View_TileGrid), null);
            tileGridItem.Checked = true;
            viewMenu.DropDownItems.Add(tileGridItem);


            // HELP MENU

            ToolStripMenuItem helpMenu = new ToolStripMenuItem("Help");

            // F1 opens the compiled help file through Help_ViewHelp.
            helpMenu.DropDownItems.Add(
                new ToolStripMenuItem("View Help", null, new EventHandler(Help_ViewHelp),
                Keys.F1));

            helpMenu.DropDownItems.Add(new ToolStripSeparator());

            helpMenu.DropDownItems.Add(
                new ToolStripMenuItem("About Gateways Editor", null, new EventHandler(Help_About), null));


            // MAIN MENU
            MenuStrip mainMenu = new MenuStrip();
            mainMenu.Items.Add(fileMenu);
            mainMenu.Items.Add(editMenu);
            mainMenu.Items.Add(objectMenu);
            mainMenu.Items.Add(mapMenu);
            mainMenu.Items.Add(viewMenu);
            mainMenu.Items.Add(helpMenu);

            // These events toggle Global.menu, which pauses editing input while any top-level menu
            // is open.
            mainMenu.MenuActivate += new EventHandler(MenuActivate);
            mainMenu.MenuDeactivate += new EventHandler(MenuDeactivate);


            // On Windows, the XNA game window handle belongs to a Windows Forms Form, so
            // Control.FromHandle returns that form and the menu can be hosted on it.
            Form gameForm = (Form)Control.FromHandle(Window.Handle);
            
            // Setting MainMenuStrip as well as adding the control makes the form treat this strip
            // as its main menu, which handles its shortcut keys.
            gameForm.MainMenuStrip = mainMenu;
            gameForm.Controls.Add(mainMenu);
        }

        private void editMenu_DropDownOpening(object sender, EventArgs e)
        {
            // Syncs the checkmark with the level's state at the moment the menu opens.
            textureItem.Checked = Level.selecttex;
        }

        /// <summary>
        /// Adds an item with no shortcut by delegating to the overload below with Keys.None.
        /// </summary>
        private static void NewItem(ToolStripMenuItem menu, string text, EventHandler handler, Image image)
        {
            NewItem(menu, text, handler, image, Keys.None);
        }
        /// <summary>
        /// Creates an item with icon, handler and shortcut. The icon is shown at its native size
        /// and appended to the given submenu.
        /// </summary>
        private static void NewItem(ToolStripMenuItem menu, string text, EventHandler handler, Image image, Keys keys)
        {
            ToolStripMenuItem toolItem = new ToolStripMenuItem(text, image, handler, keys);
            toolItem.ImageScaling = ToolStripItemImageScaling.None;
            menu.DropDownItems.Add(toolItem);
        }

        /// <summary>
        /// Order matters. Exit check, one-time Init, the menu and focus gate, then input.
        /// Level.Update sees the new input before Global.prevmouse and Global.prevkeys are
        /// overwritten, so it can compare this frame against the last one.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed) 
            {
                Exit();
            }

            // Init needs the window handle and form, and it runs exactly once because Init sets
            // init to true.
            if (!init)
            {
                Init();
            }

            // Global.menu is true while a menu strip is open and around the modal Publish and
            // About dialogs. In that case no ticker increment, no input handling and no
            // base.Update happen.
            if (Global.menu || !active)
            {
                return;
            }

            // Counts only frames in which editing input was processed.
            Global.ticker++;

            MouseState mouse = Mouse.GetState();
            KeyboardState keys = Keyboard.GetState();


            // Mouse coordinates are relative to the window's client area. Both bounds are
            // inclusive, so with an 800-pixel-wide client x = 800 passes, while x = 801 or x = -1
            // fails.
            if (mouse.X >= 0 && mouse.X <= Window.ClientBounds.Width &&
                mouse.Y >= 0 && mouse.Y <= Window.ClientBounds.Height)
            {
                Level.Update(mouse, keys);
                CheckInput(mouse, keys);
            }
            else
            {
                // Returns before the previous-state fields are stored and before base.Update. The
                // previous mouse and keys therefore still hold the last in-window frame when the
                // cursor comes back.
                return;
            }

            Global.prevmouse = mouse;
            Global.prevkeys = keys;

            base.Update(gameTime);
        }

        void CheckInput(MouseState mouse, KeyboardState keys)
        {
        }
        
        /// <summary>
        /// Always false. Draw passes it as the second argument to Level.Draw.
        /// </summary>
        private bool CopyMode
        {
            get
            {
                return false;
            }
        }
        
        /// <summary>
        /// Asks for confirmation first because the current level is discarded without saving.
        /// </summary>
        void File_New(object sender, EventArgs e )
        {
            string  text = "Create new blank level. Are you sure?";

            DialogResult answer = MessageBox.Show(text, "Gateways Editor", MessageBoxButtons.YesNo);
            if (answer == DialogResult.Yes)
            {
                Level = new Level(true);
                // Clears the shared undo history so earlier edits cannot be replayed against the
                // new level.
                UndoQueue.Clear();
            }
        }

        /// <summary>
        /// Loads a .gws file into a new Level. The Level field and undo queue are only replaced if
        /// the constructor returns without throwing, so a failed load leaves the current level
        /// untouched.
        /// </summary>
        void File_Open(object sender, EventArgs e)
        {
            OpenFileDialog openDialog = new OpenFileDialog();
            openDialog.Filter = "Gateways level (*.gws)|*.gws";
            if (openDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    Level = new Level(openDialog.FileName);
                    UndoQueue.Clear();
                }
                catch (InvalidDataException)
                {
                    MessageBox.Show("This map was created with a new version of the editor.\n\nPlease update your editor!", "Gateways Editor");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Gateways Editor");
                }
            }
        }

        void File_Save(object sender, EventArgs e)
        {
            // The parameterless Save reports success as a bool. On false, the user is asked for a
            // path through Save As.
            if (!Level.Save())
            {
                File_SaveAs(sender, e);
            }
        }
        
        void File_SaveAs(object sender, EventArgs e)
        {
            SaveFileDialog saveDialog = new SaveFileDialog();
            // May be null when no install folder is found. The dialog then opens in its default
            // location.
            saveDialog.InitialDirectory = FindGatewaysDirectory();
            saveDialog.Filter = "Gateways level (*.gws)|*.gws";
            if (saveDialog.ShowDialog() == DialogResult.OK)
            {
                // The bool result of the path overload is not checked here.
                Level.Save(saveDialog.FileName);
            }
        }

        /// <summary>
        /// Returns the Levels folder of an installed game, or null. The registry path under the
        /// current user wins. Otherwise the first existing folder from a fixed list is returned.
        /// </summary>
        string FindGatewaysDirectory()
        {
            // Registry.GetValue returns null when the key or value is missing. The as-cast also
            // turns any non-string value into null, and the fixed list is used instead.
            string path = Registry.GetValue(
                @"HKEY_CURRENT_USER\Software\JalteRel\Gateways", "Path", null) as string;
            if (path != null)
            {
                return path + @"\Levels";
            }

            // Checked in list order and the first existing directory wins. Program Files comes
            // before the x86 folder for each install layout.
            List<string> locs = new List<string>();
            locs.Add(@"C:\Program Files\Gateways\Levels");
            locs.Add(@"C:\Program Files (x86)\Gateways\Levels");
            locs.Add(@"C:\Program Files\Steam\steamapps\common\Gateways\Levels");
            locs.Add(@"C:\Program Files (x86)\Steam\steamapps\common\Gateways\Levels");
            locs.Add(@"C:\Program Files\Desura\Common\gateways\Levels");
            locs.Add(@"C:\Program Files (x86)\Desura\Common\gateways\Levels");

            for (int i = 0; i < locs.Count; i++)
            {
                if (Directory.Exists(locs[i]))
                {
                    return locs[i];
                }
            }

            return null;
        }

        void File_Publish(object sender, EventArgs e)
        {
            // The flag is raised for the dialog's whole lifetime, so Update ignores editing input
            // until it closes.
            Global.menu = true;
            PublishDia pDia = new PublishDia(Level);
            pDia.ShowDialog();
            Global.menu = false;
        }

        void Edit_Undo(object sender, EventArgs e)
        {
            // Undo and redo history belongs to Level and the shared UndoQueue. These handlers only
            // forward the request.
            Level.Undo();
        }

        void Edit_Redo(object sender, EventArgs e)
        {
            Level.Redo();
        }

        void Edit_SelectTex(object sender, EventArgs e)
        {
            // Each mode toggle flips the Level flag and then copies the new value to its menu
            // checkmark, keeping the two in step.
            Level.selecttex = !Level.selecttex;
            textureItem.Checked = Level.selecttex;
        }

        void Edit_SelectLastTex(object sender, EventArgs e)
        {
            Level.SelectLastTex();
        }

        void Edit_Background(object sender, EventArgs e)
        {
            Level.background = !Level.background;
            backgroundItem.Checked = Level.background;
        }

        void Edit_Collision(object sender, EventArgs e)
        {
            Level.collideon = !Level.collideon;
            collisionItem.Checked = Level.collideon;
        }

        void Edit_AutoCollision(object sender, EventArgs e)
        {
            Level.autocollide = !Level.autocollide;
            autoCollisionItem.Checked = Level.autocollide;
        }

        /// <summary>
        /// Asks before running because the message warns that the edge rebuild cannot be undone.
        /// Cancel returns without any change.
        /// </summary>
        void Edit_AutoEdge(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show(
                "This operation will delete all current concrete and metal edge textures." +
                "\nThis cannot be undone and can take a while to process, I'd recommend saving first." +
                "\n\nDo you want to proceed?", "", 
                MessageBoxButtons.OKCancel);
            if (result == DialogResult.Cancel)
            {
                return;
            }
            

            Form gameForm = (Form)Control.FromHandle(Window.Handle);
            // Shows a wait cursor on the game form while Level.AutoEdge runs synchronously on this
            // thread, then restores the default cursor.
            gameForm.Cursor = Cursors.WaitCursor;
            Level.AutoEdge();
            gameForm.Cursor = Cursors.Default;

            // Clears the undo history after the rebuild, so edits made before it can no longer be
            // undone either.
            UndoQueue.Clear();
        }

        void Edit_Information(object sender, EventArgs e)
        {
            Level.ChangeInfo();
        }

        /// <summary>
        /// Each Add handler builds a new object of the matching ObjectType and hands it to
        /// Level.AddObject. Only the constructor and any preset fields differ between them.
        /// </summary>
        void Objects_AddBlockSwitch(object sender, EventArgs e)
        {
            Level.AddObject(new Activator(ObjectType.BlockSwitch));
        }

        void Objects_AddTouchSwitch(object sender, EventArgs e)
        {
            Activator act = new Activator(ObjectType.TouchSwitch);
            // Touch switches alone are preset to OneOff before being added. Other activators keep
            // whatever switch type their constructor gives them.
            act.switchtype = Activator.ActivatorType.OneOff;
            Level.AddObject(act);
        }

        void Objects_AddLaserSwitch(object sender, EventArgs e)
        {
            Level.AddObject(new Activator(ObjectType.LaserSwitch));
        }

        void Objects_AddDoor(object sender, EventArgs e)
        {
            Level.AddObject(new Door(ObjectType.Door));
        }

        void Objects_AddPlatform(object sender, EventArgs e)
        {
            Level.AddObject(new Platform(ObjectType.Platform));
        }

        void Objects_AddLaser(object sender, EventArgs e)
        {
            Level.AddObject(new GameObject(ObjectType.Laser));
        }

        void Objects_AddEnemy(object sender, EventArgs e)
        {
            Level.AddObject(new Enemy(ObjectType.Enemy));
        }

        void Objects_AddBarrier(object sender, EventArgs e)
        {
            Level.AddObject(new Barrier(ObjectType.Barrier));
        }

        void Objects_AddPowerUp(object sender, EventArgs e)
        {
            Level.AddObject(new PowerUp(ObjectType.PowerUp));
        }

        void Objects_AddWallLight(object sender, EventArgs e)
        {
            Level.AddObject(new WallLight(ObjectType.WallLight));
        }

        void Objects_AddStripLight(object sender, EventArgs e)
        {
            Level.AddObject(new StripLight(ObjectType.StripLight));
        }

        void Objects_AddSwingingLight(object sender, EventArgs e)
        {
            Level.AddObject(new SwingingLight(ObjectType.SwingingLight));
        }

        void Objects_AddLightSwitch(object sender, EventArgs e)
        {
            Level.AddObject(new Activator(ObjectType.LightSwitch));
        }

        void Objects_AddSavePoint(object sender, EventArgs e)
        {
            Level.AddObject(new GameObject(ObjectType.SavePoint));
        }

        void Objects_AddHelpPoint(object sender, EventArgs e)
        {
            Level.AddObject(new HelpPoint(ObjectType.HelpPoint));
        }

        void Objects_AddOrb(object sender, EventArgs e)
        {
            Level.AddObject(new GameObject(ObjectType.Orb));
        }

        void Objects_AddGoldenOrb(object sender, EventArgs e)
        {
            Level.AddObject(new GameObject(ObjectType.GoldenOrb));
        }

        void Objects_AddVent(object sender, EventArgs e)
        {
            Level.AddObject(new GameObject(ObjectType.Vent));
        }

        void Objects_AddDryIceShelf(object sender, EventArgs e)
        {
            // Both dry ice items share ObjectType.DryIce and differ only in the Position value,
            // Shelf or Table.
            Level.AddObject(new DryIce(ObjectType.DryIce, DryIce.Position.Shelf));
        }

        void Objects_AddDryIceTable(object sender, EventArgs e)
        {
            Level.AddObject(new DryIce(ObjectType.DryIce, DryIce.Position.Table));
        }

        void Objects_AddProjectorRightUp(object sender, EventArgs e)
        {
            // The four projector variants pass two constant magnitudes. The left variants negate
            // the right ones: 1.2507963 becomes -1.2507963 for up, and 1.8907964 becomes
            // -1.8907964 for down.
            Level.AddObject(new Projector(ObjectType.Projector, 1.2507963f));
        }

        void Objects_AddProjectorRightDown(object sender, EventArgs e)
        {
            Level.AddObject(new Projector(ObjectType.Projector, 1.8907964f));
        }

        void Objects_AddProjectorLeftUp(object sender, EventArgs e)
        {
            Level.AddObject(new Projector(ObjectType.Projector, -1.2507963f));
        }

        void Objects_AddProjectorLeftDown(object sender, EventArgs e)
        {
            Level.AddObject(new Projector(ObjectType.Projector, -1.8907964f));
        }
        void Objects_AddLeak(object sender, EventArgs e)
        {
            Level.AddObject(new GameObject(ObjectType.Leak));
        }

        void Objects_AddMonitor1(object sender, EventArgs e)
        {
            // Both monitor items share ObjectType.Monitor. The second argument, 1 or 2, matches
            // the type number in the menu label.
            Level.AddObject(new Monitor(ObjectType.Monitor, 1));
        }

        void Objects_AddMonitor2(object sender, EventArgs e)
        {
            Level.AddObject(new Monitor(ObjectType.Monitor, 2));
        }

        void Objects_AddSparks(object sender, EventArgs e)
        {
            Level.AddObject(new GameObject(ObjectType.Sparks));
        }

        void Objects_AddMachine(object sender, EventArgs e)
        {
            Level.AddObject(new GameObject(ObjectType.Machine));
        }

        void Objects_AddPermaGate(object sender, EventArgs e)
        {
            Level.AddObject(new PermaGate(ObjectType.PermaGate));
        }

        void Objects_FindId(object sender, EventArgs e)
        {
            // Search and selection are handled inside Level.FindId.
            Level.FindId();
        }



        /// <summary>
        /// Toggles the area grid and always clears the tile grid, so at most one grid is checked.
        /// Clicking an already checked item leaves neither checked, and Draw then uses
        /// GridType.None.
        /// </summary>
        void View_AreaGrid(object sender, EventArgs e)
        {
            areaGridItem.Checked = !areaGridItem.Checked;
            tileGridItem.Checked = false;
        }

        /// <summary>
        /// Mirror of View_AreaGrid. Turning the tile grid on or off always clears the area grid.
        /// </summary>
        void View_TileGrid(object sender, EventArgs e)
        {
            areaGridItem.Checked = false;
            tileGridItem.Checked = !tileGridItem.Checked;
        }

        /// <summary>
        /// Level.Zoom takes true to zoom in and false to zoom out.
        /// </summary>
        void View_ZoomIn(object sender, EventArgs e)
        {
            Level.Zoom(true);
        }

        void View_ZoomOut(object sender, EventArgs e)
        {
            Level.Zoom(false);
        }

        void Map_TextureSwap(object sender, EventArgs e)
        {
            Level.TextureSwap();
        }

        void Help_ViewHelp(object sender, EventArgs e)
        {
            // Opens the compiled HTML help file by its relative name with no parent control.
            Help.ShowHelp(null, "GatewaysEditor.chm");
        }

        void Help_About(object sender, EventArgs e)
        {
            AboutDia aDia = new AboutDia();
            // Like Publish, the flag wraps the modal About dialog so editing input pauses while it
            // is open.
            Global.menu = true;
            aDia.ShowDialog();
            Global.menu = false;
        }


        /// <summary>
        /// Clears the frame, draws the level with the chosen grid, then opens and closes the sprite
        /// batch.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);

            // Area grid maps to GridType.Normal and tile grid to GridType.Mega. The tile check is
            // tested second, so it would win if both were checked, though the View handlers keep
            // at most one checked.
            Map.GridType grid = Map.GridType.None;
            if (areaGridItem.Checked) { grid = Map.GridType.Normal; }
            if (tileGridItem.Checked) { grid = Map.GridType.Mega; }

            Level.Draw(grid, CopyMode);

            batch.Begin();


            batch.End();
            
            base.Draw(gameTime);
        }

        /// <summary>
        /// Draws a column of red help text starting at (100, 100), 50 pixels apart, with a double
        /// gap after the save line. The lines fall at y = 100, 150, then 250, 300 and on to 600.
        /// </summary>
        private void DrawInfo()
        {
            Color color = Color.Red;
            float spacing = 50;

            Vector2 pos = new Vector2(100, 100);
            TextMan.DrawText(batch, pos, "Hold down space and click-drag to scroll", color, 1, 0, TextMan.DrawFlags.None, true);
            
            pos.Y += spacing;
            TextMan.DrawText(batch, pos, "Press S to save", color, 1, 0, TextMan.DrawFlags.None, true);

            // Doubling the spacing leaves a blank row between the general controls and the F-key
            // list.
            pos.Y += spacing * 2;
            TextMan.DrawText(batch, pos, "F1 - Select texture", color, 1, 0, TextMan.DrawFlags.None, true);
            pos.Y += spacing;
            TextMan.DrawText(batch, pos, "    When placing texture use arrow keys to change orientation and press backspace to cancel.", color, 1, 0, TextMan.DrawFlags.None, true);
            pos.Y += spacing;
            TextMan.DrawText(batch, pos, "F2 - Toggle background/foreground", color, 1, 0, TextMan.DrawFlags.None, true);
            pos.Y += spacing;
            TextMan.DrawText(batch, pos, "F3 - Check collision tiles", color, 1, 0, TextMan.DrawFlags.None, true);
            pos.Y += spacing;
            TextMan.DrawText(batch, pos, "F5 - Toggle big grid", color, 1, 0, TextMan.DrawFlags.None, true);
            pos.Y += spacing;
            TextMan.DrawText(batch, pos, "F6 - Toggle small grid", color, 1, 0, TextMan.DrawFlags.None, true);
            pos.Y += spacing;
            TextMan.DrawText(batch, pos, "F7 - Toggle collision map", color, 1, 0, TextMan.DrawFlags.None, true);
            pos.Y += spacing;
            TextMan.DrawText(batch, pos, "    In collision mode press C to cycle between", color, 1, 0, TextMan.DrawFlags.None, true);
            pos.Y += spacing;
            TextMan.DrawText(batch, pos, "    'Normal', 'Metal', 'Deadly' and 'Small area' collision tile", color, 1, 0, TextMan.DrawFlags.None, true);
            
        }
    }
}
