/*
 * A swinging light that stores a flip flag, a swing distance and a swing speed after the light
 * data.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GatewaysEditor
{
	class SwingingLight : Light
	{
		public float swingdist = 0.4f, swingspeed = 0.04f;
		public bool flip;

		public SwingingLight(ObjectType type, BinaryReader reader) : base(type, reader)
		{
		}


		public SwingingLight(ObjectType type) : base(type)
		{
		}


		public override void Render(SpriteBatch batch, Map map)
		{
			// effects is set on every draw before the base Render uses it, so a change to flip
			// shows on the next frame.
			if(flip)
			{
				effects = SpriteEffects.FlipHorizontally;
			}
			else
			{
				effects = SpriteEffects.None;
			}
			base.Render(batch, map);
		}


		public override void Save(BinaryWriter writer)
		{
			base.Save(writer);
			writer.Write(flip);
			writer.Write(swingdist);
			writer.Write(swingspeed);
		}


		public override void Load(BinaryReader reader)
		{
			base.Load(reader);
			flip = reader.ReadBoolean();
			swingdist = reader.ReadSingle();
			swingspeed = reader.ReadSingle();
		}
	}
}
