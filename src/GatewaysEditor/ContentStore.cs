/*
 * Loads and holds, in static fields, every texture, animation strip and font the editor draws
 * with, so drawing code can reach them without passing a ContentManager around. LoadContent must
 * run once with a ContentManager before any field is read, because until then each field is null.
 * Plain Texture2D fields hold whole images. GameTexStrip fields let callers pick frames by index,
 * either cells cut from one image laid out as a grid or separate images.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace GatewaysEditor
{
    static class ContentStore
    {
        public static Texture2D maptiles;
        public static Texture2D grid;
        public static Texture2D megagrid;
        public static Texture2D copygrid;
        public static Texture2D collidetiles;
        public static GameTexStrip blockswitch;
        public static GameTexStrip touchswitch;
        /// <summary>
        /// One strip per door look; LoadContent creates exactly three, so the valid indices are 0
        /// to 2.
        /// </summary>
        public static GameTexStrip[] doors;
        public static GameTexStrip laser;
        public static GameTexStrip laserswitch;
        public static GameTexStrip platform;
        public static GameTexStrip enemybody;
        public static GameTexStrip enemybase;
        public static GameTexStrip enemycharacter;
        public static GameTexStrip barrier;
        public static GameTexStrip powerups;
        public static GameTexStrip walllight;
        public static GameTexStrip striplight;
        public static GameTexStrip swinginglight;
        public static GameTexStrip lightswitch;
        public static GameTexStrip savepoint;
        public static GameTexStrip helppoint;
        public static GameTexStrip orb;
        public static GameTexStrip goldenorb;
        public static GameTexStrip vent;
        public static GameTexStrip dryice;
        public static GameTexStrip permagate;
        public static GameTexStrip gateway;
        public static GameTexStrip projector;
        public static GameTexStrip leak;
        public static GameTexStrip monitors;
        public static GameTexStrip sparks;
        public static GameTexStrip machine;
        public static GameTexStrip menuicon;
        public static GameTexStrip marker;

        public static SpriteFont gamefont;

        /// <summary>
        /// Asset names are relative to the ContentManager's root directory. A missing asset makes
        /// Load throw, and the fields after it stay unset.
        /// </summary>
        public static void LoadContent(ContentManager content)
        {
            maptiles = content.Load<Texture2D>("gfx/map");
            grid = content.Load<Texture2D>("gfx/grid");
            megagrid = content.Load<Texture2D>("gfx/megagrid");
            copygrid = content.Load<Texture2D>("gfx/copygrid");
            collidetiles = content.Load<Texture2D>("gfx/collidetiles");
            // Two columns by one row. On an image 64 pixels wide, each frame is 32 pixels wide:
            // frame 0 is the left half and frame 1 the right. Strips built from a single file name
            // with no grid counts, such as touchswitch below, have only frame 0.
            blockswitch = new GameTexStrip(content, "gfx/blockswitch", 2, 1);
            touchswitch = new GameTexStrip(content, "gfx/touchswitch");
            doors = new GameTexStrip[3];
            doors[0] = new GameTexStrip(content, "gfx/door00");
            doors[1] = new GameTexStrip(content, "gfx/door01");
            doors[2] = new GameTexStrip(content, "gfx/door02");
            laser = new GameTexStrip(content, "gfx/laser");
            laserswitch = new GameTexStrip(content, "gfx/laserswitch", 2, 1);
            platform = new GameTexStrip(content, "gfx/platform");
            enemybody = new GameTexStrip(content, "gfx/enemybody", 1, 1);
            enemybase = new GameTexStrip(content, "gfx/enemybase", 2, 2);
            enemycharacter = new GameTexStrip(content, "gfx/enemycharacter", 2, 2);
            barrier = new GameTexStrip(content, "gfx/barrier");
            // Four columns by three rows give twelve frames, numbered left to right and then top
            // to bottom, so frame 5 is column 1 of row 1.
            powerups = new GameTexStrip(content, "gfx/powerups", 4, 3);
            walllight = new GameTexStrip(content, "gfx/walllight");
            striplight = new GameTexStrip(content, "gfx/striplight");
            swinginglight = new GameTexStrip(content, "gfx/swinginglight");
            lightswitch = new GameTexStrip(content, "gfx/lightswitch");
            savepoint = new GameTexStrip(content, "gfx/savepoint");
            helppoint = new GameTexStrip(content, "gfx/helppoint");
            orb = new GameTexStrip(content, "gfx/orbmain");
            goldenorb = new GameTexStrip(content, "gfx/orbgold");
            vent = new GameTexStrip(content, "gfx/vent");
            dryice = new GameTexStrip(content, "gfx/dryice");
            permagate = new GameTexStrip(content, "gfx/permagate");
            gateway = new GameTexStrip(content, "gfx/gateway");
            projector = new GameTexStrip(content, "gfx/projector");
            leak = new GameTexStrip(content, "gfx/leak");
            // Built from two separate files, so frame 0 is the first monitor image and frame 1 the
            // second, each drawn whole rather than cut into cells.
            monitors = new GameTexStrip(content, new string[] { "gfx/monitor01", "gfx/monitor02"});
            sparks = new GameTexStrip(content, "gfx/sparks");
            machine = new GameTexStrip(content, "gfx/machine");
            menuicon = new GameTexStrip(content, "gfx/menuicon");
            marker = new GameTexStrip(content, "gfx/marker", 2, 2);

            gamefont = content.Load<SpriteFont>("GameFont");

        }

    }
}
