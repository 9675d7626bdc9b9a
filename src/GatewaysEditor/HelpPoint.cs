/*
 * A help point with item, upgrade and enemy settings, a completion id and a name, saved after the
 * base record in field order. The enemy list is written as a count followed by ids, and the
 * Enemies property shows it as comma-separated text.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GatewaysEditor
{
	class HelpPoint : GameObject
	{
		public int itemneeded;
		public bool multigun;
		public int jumpboosts;
		public int echoes;
		public int timeextends;
		/// <summary>
		/// This list is initialized before the base constructor calls Load, so LoadList has a list
		/// to fill.
		/// </summary>
		private List<int> enemies = new List<int>();
		public int completeid = -1;
		public string name = "";

		public string Enemies
		{
			get { return ListToString(enemies, ", "); }
			// The setter splits on "," while the getter joins with ", ". int.Parse accepts the
			// leftover spaces, so the text round-trips.
			set { enemies = StringToList(value, ","); }
		}


		public HelpPoint(ObjectType type, BinaryReader reader) : base(type, reader)
		{
		}


		public HelpPoint(ObjectType type) : base(type)
		{
		}


		public override GameObject Duplicate()
		{
			HelpPoint h = (HelpPoint)base.Duplicate();

			// Without this copy, the clone would share the enemies list with this object.
			h.enemies = new List<int>(enemies);

			return h;
		}


		public override void Save(BinaryWriter writer)
		{
			base.Save(writer);
			writer.Write(itemneeded);
			writer.Write(multigun);
			writer.Write(jumpboosts);
			writer.Write(echoes);
			writer.Write(timeextends);
			SaveList(writer, enemies);
			writer.Write(completeid);
			writer.Write(name);
		}


		public override void Load(BinaryReader reader)
		{
			base.Load(reader);
			itemneeded = reader.ReadInt32();
			multigun = reader.ReadBoolean();
			jumpboosts = reader.ReadInt32();
			echoes = reader.ReadInt32();
			timeextends = reader.ReadInt32();
			LoadList(reader, enemies);
			completeid = reader.ReadInt32();
			name = reader.ReadString();
		}
	}
}
