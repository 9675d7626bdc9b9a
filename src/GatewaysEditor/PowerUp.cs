/*
 * A power-up whose drawn texture comes from its poweruptype index, with a help point id that
 * defaults to -1. Both values are saved as int32 after the base record.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GatewaysEditor
{
	class PowerUp : GameObject
	{
		public int poweruptype;
		public int helppoint = -1;


		public PowerUp(ObjectType type, BinaryReader reader) : base(type, reader)
		{
		}


		public PowerUp(ObjectType type) : base(type)
		{
		}


		public override void Render(SpriteBatch batch, Map map)
		{
			Vector2 screen = map.WorldToScreen(Centre);
			// This local shadows the tex field, which Init fixes at the first power-up texture, so
			// the drawing follows poweruptype instead.
			GameTex tex = ContentStore.powerups[poweruptype];
			float texscale = map.Scale * scale / 65536f;
			tex.Draw(batch, screen, Color.White, Global.AngleFromDirn(Up), tex.Centre, texscale, 0, 0);
		}


		public override void Save(BinaryWriter writer)
		{
			base.Save(writer);
			writer.Write(poweruptype);
			writer.Write(helppoint);
		}


		public override void Load(BinaryReader reader)
		{
			base.Load(reader);
			poweruptype = reader.ReadInt32();
			helppoint = reader.ReadInt32();
		}
	}
}
