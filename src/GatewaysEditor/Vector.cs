/*
 * Positions and sizes are pairs of 16.16 fixed-point ints with value equality, add, subtract and
 * integer divide, scaling through Global.LongMultiply, conversion to Vector2 and whole-tile parts,
 * and are saved as x then y.
 */
using System.IO;
using Microsoft.Xna.Framework;

namespace GatewaysEditor
{
    // A world position or size in 16.16 fixed point: 1 << 16 is one map tile.
    struct Vector
    {
        public int x;
        public int y;

        public Vector(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector operator +(Vector a, Vector b)
        {
            return new Vector(a.x + b.x, a.y + b.y);
        }

        public static Vector operator -(Vector a, Vector b)
        {
            return new Vector(a.x - b.x, a.y - b.y);
        }

        public static Vector operator /(Vector a, int d)
        {
            // Division truncates toward zero, unlike the shift in MainX, so -3 / 2 gives -1.
            return new Vector(a.x / d, a.y / d);
        }

        public static bool operator ==(Vector a, Vector b)
        {
            return a.x == b.x && a.y == b.y;
        }

        public static bool operator !=(Vector a, Vector b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is Vector && this == (Vector)obj;
        }

        public override int GetHashCode()
        {
            return x * 31 + y;
        }

        // scales both by a 16.16 factor
        public Vector LongMultiply(int scale)
        {
            // A factor of 32768 (0.5) halves both: 131072 becomes 65536.
            return new Vector(Global.LongMultiply(x, scale), Global.LongMultiply(y, scale));
        }

        public Vector2 AsVector2
        {
            // The components stay in 16.16 units; Map divides by 65536f where it needs tiles.
            get { return new Vector2(x, y); }
        }

        // whole tiles
        public int MainX
        {
            // The arithmetic shift floors, so half a tile left of 0 (-32768) gives -1, not 0.
            get { return x >> 16; }
        }

        public int MainY
        {
            get { return y >> 16; }
        }

        public void Save(BinaryWriter writer)
        {
            writer.Write(x);
            writer.Write(y);
        }

        public void Load(BinaryReader reader)
        {
            x = reader.ReadInt32();
            y = reader.ReadInt32();
        }
    }
}
