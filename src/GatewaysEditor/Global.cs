/*
 * Shared editor state (graphics device, screen size, projection, last frame's input, a menu flag,
 * a tick counter, a random source) plus small helpers for 16.16 fixed-point multiply, directions
 * and bounding boxes.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace GatewaysEditor
{
    static class Global
    {
        public static GraphicsDeviceManager graphics;
        public static int screenWidth;
        public static int screenHeight;
        public static Matrix projection;

        public static MouseState prevmouse;
        public static KeyboardState prevkeys;

        // true while a menu or dialog is open
        public static bool menu;
        public static int ticker;
        public static Random rnd = new Random();

        public static Vector2 CentreScreen()
        {
            return new Vector2(screenWidth / 2, screenHeight / 2);
        }

        // product of two 16.16 values
        public static int LongMultiply(int a, int b)
        {
            // Widening to long keeps the full product before the shift back to 16.16: 1.5 (98304)
            // times 2.0 (131072) gives 196608, which is 3.0.
            return (int)(((long)a * b) >> 16);
        }

        public static float AngleFromDirn(Direction dirn)
        {
            // Angles turn clockwise from Up on screen; Up and any other value give 0.
            switch (dirn)
            {
                case Direction.Right:
                    return MathHelper.PiOver2;
                case Direction.Down:
                    return MathHelper.Pi;
                case Direction.Left:
                    return -MathHelper.PiOver2;
            }
            return 0;
        }

        // 0..3 = Up, Right, Down, Left
        public static Direction ValueAsDirn(int value)
        {
            // Direction values are single bits, so 1 gives 1 << 1 = 2 for Right, and the & 3 wraps
            // every int into 0..3 (5 acts as 1, -1 as 3).
            return (Direction)(1 << (value & 3));
        }

        // grows the box tl-br to hold the box tl2-br2
        public static void Extend(ref Vector2 tl, ref Vector2 br, Vector2 tl2, Vector2 br2)
        {
            tl.X = Math.Min(tl.X, tl2.X);
            tl.Y = Math.Min(tl.Y, tl2.Y);
            br.X = Math.Max(br.X, br2.X);
            br.Y = Math.Max(br.Y, br2.Y);
        }
    }
}
