/*
 * A light whose texture is chosen by a one-based model number, so Model 1 selects
 * ContentStore.monitors[0]. New monitors start at strength 7 and align to 1024, which is 1/64 of a
 * tile. The model is saved as an int after the light data.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GatewaysEditor
{
	class Monitor : Light
	{
		int model;
		public int Model
		{
			set
			{
				model = value;
				tex = ContentStore.monitors[model - 1];
				
			}
		}


		public Monitor(ObjectType type, BinaryReader reader) : base(type, reader)
		{
			align = new Vector(1024, 1024);
		}


		public Monitor(ObjectType type, int model) : base(type)
		{
			align = new Vector(1024, 1024);
			Model = model;
			strength = 7;
		}


		public override void Save(BinaryWriter writer)
		{
			base.Save(writer);
			writer.Write(model);
		}


		public override void Load(BinaryReader reader)
		{
			base.Load(reader);
			Model = reader.ReadInt32();
		}
	}
}
