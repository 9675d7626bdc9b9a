/*
 * An enemy with a type, a body choice, a speed, four generic parameters and a time offset, all
 * saved as int32 values after the base record in field order. Render draws its own layered
 * textures rather than the base tex, which Init leaves unset for enemies.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GatewaysEditor
{
	class Enemy : GameObject
	{
		public enum EnemyType
		{
			Monkey,
			Robot,
			Brain,
			Mouse
		}

		public EnemyType enemytype;
		public int body;
		/// <summary>
		/// This is the default for new enemies only; Load overwrites it with the stored value.
		/// </summary>
		public int speed = 8192;
		public int param1;
		public int param2;
		public int param3;
		public int param4;
		public int timeoffset;

		public Enemy(ObjectType type, BinaryReader reader) : base(type, reader)
		{
		}


		public Enemy(ObjectType type) : base(type)
		{
		}


		public override void Render(SpriteBatch batch, Map map)
		{
			Vector2 screen = map.WorldToScreen(Centre);
			// enemytype picks the character texture and body picks the base texture drawn as feet.
			// bodytex is always the first enemy body texture.
			GameTex character = ContentStore.enemycharacter[(int)enemytype];
			GameTex feet = ContentStore.enemybase[body];
			GameTex bodytex = ContentStore.enemybody[0];
			float texscale = map.Scale * scale / 65536f;

			// All three layers share the same centre, rotation and scale, and they are drawn
			// character first, then body, then feet.
			character.Draw(batch, screen, Color.White, Global.AngleFromDirn(Up), character.Centre, texscale, 0, 0);
			bodytex.Draw(batch, screen, Color.White, Global.AngleFromDirn(Up), bodytex.Centre, texscale, 0, 0);
			feet.Draw(batch, screen, Color.White, Global.AngleFromDirn(Up), feet.Centre, texscale, 0, 0);
		}


		public override void Save(BinaryWriter writer)
		{
			base.Save(writer);
			writer.Write((int)enemytype);
			writer.Write(body);
			writer.Write(speed);
			writer.Write(param1);
			writer.Write(param2);
			writer.Write(param3);
			writer.Write(param4);
			writer.Write(timeoffset);
		}


		public override void Load(BinaryReader reader)
		{
			base.Load(reader);
			enemytype = (EnemyType)reader.ReadInt32();
			body = reader.ReadInt32();
			speed = reader.ReadInt32();
			param1 = reader.ReadInt32();
			param2 = reader.ReadInt32();
			param3 = reader.ReadInt32();
			param4 = reader.ReadInt32();
			timeoffset = reader.ReadInt32();
		}
	}
}
