/*
 * A barrier's saved position differs from its editor position by an offset computed from 32768
 * (half a tile) and scale, applied along its thin side. Save shifts pos, writes the base record,
 * then shifts it back, and Load removes the same shift after reading.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GatewaysEditor
{
	class Barrier : GameObject
	{
		public Barrier(ObjectType type, BinaryReader reader) : base(type, reader)
		{
		}


		public Barrier(ObjectType type) : base(type)
		{
		}


		public override void Save(BinaryWriter writer)
		{
			//hax for barriers - they're actually offset from the tile
			int offset = Global.LongMultiply(32768, scale);
			if(up == Direction.Up || up == Direction.Down)
			{
				pos.x += offset;
			}
			else
			{
				pos.y += offset;
			}

			base.Save(writer);

			// The shift is undone after writing so the in-memory position is left unchanged.
			if(up == Direction.Up || up == Direction.Down)
			{
				pos.x -= offset;
			}
			else
			{
				pos.y -= offset;
			}
		}


		public override void Load(BinaryReader reader)
		{
			base.Load(reader);

			//hax for barriers - they're actually offset from the tile
			int offset = Global.LongMultiply(32768, scale);
			if(up == Direction.Up || up == Direction.Down)
			{
				pos.x -= offset;
			}
			else
			{
				pos.y -= offset;
			}
		}
	}
}
