/*
 * Describes one texture: its rectangle, tiling flags, alignment, wall and push-to-back flags, and
 * drawing options that callers adjust in opts. The size, tiling and alignment properties report
 * values as seen after the quarter-turn rotation in opts.rotate. Rotations 0 and 2 keep the axes,
 * and 1 and 3 swap them. Sizes and alignments are products with opts.scale via
 * Global.LongMultiply, and the constructor starts scale at 1 << 16 on both axes.
 */
using System;
using Microsoft.Xna.Framework;
namespace GatewaysEditor
{
    class TexObject
    {
        public Rectangle rect;
        public bool htile;
        public bool vtile;
        Vector align;
        public Options opts;
        Flags flags;
        public string name;
        /// <summary>
        /// opts otherwise keeps its default: rotation 0 and no flips.
        /// </summary>
        public TexObject(Rectangle rect, bool htile, bool vtile,
            Vector align, bool wall, bool pushtoback, string name)
        {
            this.rect = rect;
            this.htile = htile;
            this.vtile = vtile;
            this.align = align;
            opts.scale = new Vector(1 << 16, 1 << 16);
            if (wall)
                flags |= Flags.Wall;
            if (pushtoback)
                flags |= Flags.PushToBack;
            this.name = name;
        }
        public bool Wall
        {
            get
            {
                return ((flags & Flags.Wall) != Flags.None);
            }
        }
        public bool PushToBack
        {
            get
            {
                return ((flags & Flags.PushToBack) != Flags.None);
            }
        }
        /// <summary>
        /// Half-open test: the right and bottom borders of rect are outside.
        /// </summary>
        public bool IsIn(Vector2 pt)
        {
            return (pt.X >= rect.Left && pt.X < rect.Right &&
                pt.Y >= rect.Top && pt.Y < rect.Bottom);
        }
        /// <summary>
        /// For rotation 1 or 3 the visible width is the scaled rect height.
        /// </summary>
        public int Width
        {
            get
            {
                if(opts.rotate == 0 || opts.rotate == 2)
                    return Global.LongMultiply(rect.Width, opts.scale.x);
                return Global.LongMultiply(rect.Height, opts.scale.y);
            }
        }
        public int Height
        {
            get
            {
                if (opts.rotate == 0 || opts.rotate == 2)
                    return Global.LongMultiply(rect.Height, opts.scale.y);
                return Global.LongMultiply(rect.Width, opts.scale.x);
            }
        }
        /// <summary>
        /// A non-tiling axis uses the rect size shifted left by 11 in place of the alignment.
        /// Values come back as floats divided by 65536, and the axes are swapped only when rotate
        /// is requested and the rotation is odd.
        /// </summary>
        public Vector2 GetAlignSize(bool rotate)
        {
            int ax = Global.LongMultiply(align.x, opts.scale.x);
            int ay = Global.LongMultiply(align.y, opts.scale.y);
            if (!htile)
                ax = Global.LongMultiply(rect.Width<<11, opts.scale.x);
            if (!vtile)
                ay = Global.LongMultiply(rect.Height << 11, opts.scale.y);
            if (!rotate || opts.rotate == 0 || opts.rotate == 2)
                return new Vector2(ax / 65536.0f, ay / 65536.0f);
            return new Vector2(ay / 65536.0f, ax / 65536.0f);
        }
        public bool HTile
        {
            get
            {
                if (opts.rotate == 0 || opts.rotate == 2)
                    return htile;
                return vtile;
            }
        }
        public bool VTile
        {
            get
            {
                if (opts.rotate == 0 || opts.rotate == 2)
                    return vtile;
                return htile;
            }
        }
        public int XAlign
        {
            get
            {
                int val;
                if (opts.rotate == 0 || opts.rotate == 2)
                    val = Global.LongMultiply(align.x, opts.scale.x);
                else
                    val = Global.LongMultiply(align.y, opts.scale.y);
                // Clamped so a zero or negative product is never returned.
                if (val < 1)
                    val = 1;
                return val;
            }
        }
        public int YAlign
        {
            get
            {
                int val;
                if (opts.rotate == 0 || opts.rotate == 2)
                    val = Global.LongMultiply(align.y, opts.scale.y);
                else
                    val = Global.LongMultiply(align.x, opts.scale.x);
                if (val < 1)
                    val = 1;
                return val;
            }
        }
        public float Angle
        {
            get
            {
                return Global.AngleFromDirn(Global.ValueAsDirn(opts.rotate));
            }
        }
        [Flags]
        enum Flags
        {
            None = 0,
            Wall = 1,
            PushToBack = 2
        }
        /// <summary>
        /// Copies only the alignment; rect, flags and options stay as they were.
        /// </summary>
        public void SetTarget(TexObject obj)
        {
            align = obj.align;
        }
        /// <summary>
        /// A struct held in a field, so callers such as Edger can set tex.opts.rotate and change it
        /// on the object itself.
        /// </summary>
        public struct Options
        {
            public int rotate;
            public bool fliphor;
            public bool flipver;
            public Vector scale;
            /// <summary>
            /// Keeps rotate in 0..3. For example, a left turn from 0 gives 3, and a right turn from
            /// 3 gives 0.
            /// </summary>
            public void RotateLeft()
            {
                if ((rotate--) == 0)
                    rotate = 3;
            }
            public void RotateRight()
            {
                if ((rotate++) == 3)
                    rotate = 0;
            }
        }
    }
}
