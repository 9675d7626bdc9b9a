/*
 * A gateway is stored as one whole-tile anchor point plus a direction, in place of the base
 * record. Save moves pos to an anchor that depends on up, and Load reverses that move, both using
 * the unscaled size.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GatewaysEditor
{
	class Gateway : GameObject
	{
		public Gateway(ObjectType type, BinaryReader reader) : base(type, reader)
		{
			// Gateways snap to whole tiles. id is set to -1 after the base constructor's Load
			// because the record holds no id.
			align = new Vector(1 << 16, 1 << 16);
			id = -1;
		}


		public Gateway(ObjectType type) : base(type)
		{
			align = new Vector(1 << 16, 1 << 16);
			id = -1;
		}


		public override void Save(BinaryWriter writer)
		{
			Vector savepos = pos;

			//hax for rotation - level editor only stores one pos, not the whole rect
			switch(up)
			{
				// Example for Up with a size of 2 by 4 tiles: the anchor is pos + (1, 4) tiles.
				// Direction None matches no case and saves pos unchanged.
				case Direction.Up:
				savepos.x += size.x / 2;
				savepos.y += size.y;
				break;


				case Direction.Right:
				savepos.y += size.x / 2;
				break;


				case Direction.Down:
				savepos.x += size.x / 2;
				break;


				case Direction.Left:
				savepos.x += size.y;
				savepos.y += size.x / 2;
				break;
			}

			writer.Write(savepos.MainX);
			writer.Write(savepos.MainY);
			writer.Write((int)up);
		}


		public override void Load(BinaryReader reader)
		{
			// The stored values are whole tiles, so shifting left by 16 turns them back into
			// 16.16.
			pos.x = reader.ReadInt32() << 16;
			pos.y = reader.ReadInt32() << 16;
			up = (Direction)reader.ReadInt32();

			//unhax for rotation - level editor only stores one pos, not the whole rect
			switch(up)
			{
				case Direction.Up:
				pos.x -= size.x / 2;
				pos.y -= size.y;
				break;


				case Direction.Right:
				pos.y -= size.x / 2;
				break;


				case Direction.Down:
				pos.x -= size.x / 2;
				break;


				case Direction.Left:
				pos.x -= size.y;
				pos.y -= size.x / 2;
				break;
			}
		}
	}
}
