/*
 * A dry ice object with a Shelf or Table placement, which is given at creation, saved as an int
 * after the base record and restored from that int by Load.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GatewaysEditor
{
	class DryIce : GameObject
	{
		public enum Position
		{
			Shelf,
			Table
		};
		
		public Position postype;

		public DryIce(ObjectType type, BinaryReader reader) : base(type, reader)
		{
		}


		public DryIce(ObjectType type, Position postype) : base(type)
		{
			this.postype = postype;
		}


		public override void Save(BinaryWriter writer)
		{
			base.Save(writer);
			writer.Write((int)postype);
		}


		public override void Load(BinaryReader reader)
		{
			base.Load(reader);
			postype = (Position)reader.ReadInt32();
		}
	}
}
