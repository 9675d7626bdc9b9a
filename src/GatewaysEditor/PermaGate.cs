/*
 * An object that carries a Gateway sub-object, which it exposes through GetSubObjects, duplicates
 * along with itself and highlights along with itself. Its record is the base record written with
 * pos shifted by an offset computed from 16384 and scale, followed by otherid, the activated flag
 * and the gateway's own record.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GatewaysEditor
{
	class PermaGate : GameObject
	{
		public int otherid;
		public bool activated;
		public Gateway gateway;

		public PermaGate(ObjectType type, BinaryReader reader) : base(type, reader)
		{
			align = new Vector(16384, 16384);
		}


		public PermaGate(ObjectType type) : base(type)
		{
			align = new Vector(16384, 16384);
			gateway = new Gateway(ObjectType.Gateway);
		}


		public override List<GameObject> GetSubObjects()
		{
			List<GameObject> objs = base.GetSubObjects();
			objs.Add(gateway);
			return objs;
		}


		public override GameObject Duplicate()
		{
			PermaGate p = (PermaGate)base.Duplicate();

			// Without this, the copy would share the same Gateway instance as the original.
			p.gateway = (Gateway)gateway.Duplicate();

			return p;
		}


		public override void RenderHighlighted(SpriteBatch batch, Map map)
		{
			base.RenderHighlighted(batch, map);
			gateway.RenderHighlighted(batch, map); //hax
		}


		public override void Save(BinaryWriter writer)
		{
			int offset = Global.LongMultiply(16384, scale);
			pos += new Vector(offset, offset);
			
			base.Save(writer);

			// The shift is removed right after writing so the in-memory position is unchanged;
			// Load subtracts the same amount after reading.
			pos -= new Vector(offset, offset);

			writer.Write(otherid);
			writer.Write(activated);
			gateway.Save(writer);
		}


		public override void Load(BinaryReader reader)
		{
			base.Load(reader);

			int offset = Global.LongMultiply(16384, scale);
			pos -= new Vector(offset, offset);

			otherid = reader.ReadInt32();
			activated = reader.ReadBoolean();
			// The gateway record follows inline, so the Gateway constructor reads it from the same
			// stream.
			gateway = new Gateway(ObjectType.Gateway, reader);
		}
	}
}
