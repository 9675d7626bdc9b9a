/*
 * A light with a float angle saved after the light data. New projectors take the angle they are
 * given and start at strength 30.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GatewaysEditor
{
	class Projector : Light
	{
		public float angle;

		public Projector(ObjectType type, BinaryReader reader) : base(type, reader)
		{
		}


		public Projector(ObjectType type, float angle) : base(type)
		{
			this.angle = angle;
			strength = 30;
		}


		public override void Save(BinaryWriter writer)
		{
			base.Save(writer);
			writer.Write(angle);
		}


		public override void Load(BinaryReader reader)
		{
			base.Load(reader);
			angle = reader.ReadSingle();
		}
	}
}
