/*
 * Stores an activator's switch type and one integer parameter, written after the base record as
 * two 32-bit ints and read back in that order.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GatewaysEditor
{
	class Activator : GameObject
	{
		public enum ActivatorType
		{
			Normal,
			OneOff,
			Timed
		};

		public ActivatorType switchtype;
		public int param1;


		public Activator(ObjectType type, BinaryReader reader) : base(type, reader)
		{
		}


		public Activator(ObjectType type) : base(type)
		{
		}


		public override void Save(BinaryWriter writer)
		{
			base.Save(writer);

			// The enum is stored as its int value: Normal 0, OneOff 1, Timed 2.
			writer.Write((int)switchtype);
			writer.Write(param1);
		}


		public override void Load(BinaryReader reader)
		{
			base.Load(reader);

			switchtype = (ActivatorType)reader.ReadInt32();
			param1 = reader.ReadInt32();
		}
	}
}
