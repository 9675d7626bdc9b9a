/*
 * A wall light whose Save and Load only delegate, so its record is exactly the base Light record.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GatewaysEditor
{
	class WallLight : Light
	{
		public WallLight(ObjectType type, BinaryReader reader) : base(type, reader)
		{
		}


		public WallLight(ObjectType type) : base(type)
		{
		}


		public override void Save(BinaryWriter writer)
		{
			base.Save(writer);
		}


		public override void Load(BinaryReader reader)
		{
			base.Load(reader);
		}
	}
}
