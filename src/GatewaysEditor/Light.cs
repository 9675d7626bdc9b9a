/*
 * A light with a float strength, an on/off/flicker mode and a colour. Save appends the strength,
 * the mode as an int, then the red, green and blue bytes, and Load reads them back in that order.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GatewaysEditor
{
	class Light : GameObject
	{
		public enum ActiveType
		{
			On,
			Off,
			FlickerMostlyOn,
			FlickerMostlyOff
		}

		public float strength = 20;
		public Color color = Color.White;
		public ActiveType activetype;


		public Light(ObjectType type, BinaryReader reader) : base(type, reader)
		{
		}


		public Light(ObjectType type) : base(type)
		{
		}


		public override void Save(BinaryWriter writer)
		{
			base.Save(writer);

			writer.Write(strength);
			writer.Write((int)activetype);
			writer.Write(color.R);
			writer.Write(color.G);
			writer.Write(color.B);
		}


		public override void Load(BinaryReader reader)
		{
			base.Load(reader);

			strength = reader.ReadSingle();
			activetype = (ActiveType)reader.ReadInt32();

			// Alpha is not stored, so a loaded colour is rebuilt from three channels only.
			byte r = reader.ReadByte(), g = reader.ReadByte(), b = reader.ReadByte();
			color = new Color(r, g, b);
		}
	}
}
