/*
 * An activated platform with a movement type, two distances, a speed and a time offset, written as
 * int32 values after the activator data and read back in the same order.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GatewaysEditor
{
	class Platform : Activated
	{
		public enum MoveType
		{
			Static,
			Vertical,
			Horizontal
		};

		public MoveType platformtype;
		public int maindist;
		public int changedist;
		/// <summary>
		/// This is the default for new platforms only; Load replaces it.
		/// </summary>
		public int speed = 16384;
		public int timeoffset;

		public Platform(ObjectType type, BinaryReader reader) : base(type, reader)
		{
		}


		public Platform(ObjectType type) : base(type)
		{
		}


		public override void Save(BinaryWriter writer)
		{
			base.Save(writer);

			writer.Write((int)platformtype);
			writer.Write(maindist);
			writer.Write(changedist);
			writer.Write(speed);
			writer.Write(timeoffset);
		}


		public override void Load(BinaryReader reader)
		{
			base.Load(reader);

			platformtype = (MoveType)reader.ReadInt32();
			maindist = reader.ReadInt32();
			changedist = reader.ReadInt32();
			speed = reader.ReadInt32();
			timeoffset = reader.ReadInt32();
		}
	}
}
