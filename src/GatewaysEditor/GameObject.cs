/*
 * The base editor object: Init picks the texture and unscaled size for each ObjectType, and
 * subclasses add their own fields on top. Positions, sizes, alignment and scale are 16.16
 * fixed-point, where 65536 is one tile or normal scale. The reader constructor runs Init before
 * the virtual Load, so a subclass's Load already sees its type's default size and texture. Save
 * and Load handle id, position, direction and scale, and subclass overrides usually extend them by
 * calling the base first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Color = Microsoft.Xna.Framework.Color;

namespace GatewaysEditor
{
	class GameObject
	{
		protected ObjectType type;
		protected int id;
		protected GameTex tex;
		protected Vector pos;
		protected Vector size;
		protected int scale;
		protected Direction up = Direction.Up;
		/// <summary>
		/// SetPos scales this by scale before snapping, so the snap step follows the object's
		/// scale.
		/// </summary>
		protected Vector align = new Vector(16384, 16384); //align on 1/4 tile boundaries
		protected SpriteEffects effects;
		protected bool menu;	//draw a menu icon
		protected bool scalable;
		protected bool rotatable;


		public GameObject(ObjectType type, BinaryReader reader)
		{
			Init(type);
			Load(reader);
		}


		public GameObject(ObjectType type)
		{
			Init(type);
		}


		protected void Init(ObjectType type)
		{
			this.type = type;

			// 65536 is 1.0 in 16.16, which Render divides back out with scale / 65536f.
			scale = 1 << 16;	//normal scale
			scalable = true;
			rotatable = true;

			// Each matching block sets tex and the unscaled size in 16.16 tile units; for example,
			// 2 << 16 by 3 << 16 is 2 by 3 tiles. A type without a block keeps a null tex and zero
			// size. Enemy and Monitor get no tex here: Enemy draws its own layers and Monitor sets
			// tex from its model.
			if(type == ObjectType.BlockSwitch)
			{
				tex = ContentStore.blockswitch[0];
				size = new Vector(2 << 16, 2 << 16);
				menu = true;
			}
			if(type == ObjectType.LaserSwitch)
			{
				tex = ContentStore.laserswitch[0];
				size = new Vector(2 << 16, 2 << 16);
				menu = true;
			}
			if(type == ObjectType.Door)
			{
				tex = ContentStore.doors[0][0];
				size = new Vector(1 << 16, 5 << 16);
				menu = true;
			}
			if(type == ObjectType.Platform)
			{
				tex = ContentStore.platform[0];
				size = new Vector(6 << 16, 2 << 16);
				menu = true;
			}
			if(type == ObjectType.Laser)
			{
				tex = ContentStore.laser[0];
				size = new Vector(2 << 16, 2 << 16);
			}
			if(type == ObjectType.Enemy)
			{
				// 9 << 14 is 2.25 tiles on each side.
				size = new Vector(9 << 14, 9 << 14);
				menu = true;
			}
			if(type == ObjectType.Barrier)
			{
				tex = ContentStore.barrier[0];
				size = new Vector(1 << 16, 4 << 16);
			}
			if(type == ObjectType.PowerUp)
			{
				tex = ContentStore.powerups[0];
				size = new Vector(2 << 16, 2 << 16);
				menu = true;
			}
			if(type == ObjectType.WallLight)
			{
				tex = ContentStore.walllight[0];
				size = new Vector(1 << 16, 1 << 16);
				menu = true;
			}
			if(type == ObjectType.StripLight)
			{
				tex = ContentStore.striplight[0];
				// 5 << 15 is 2.5 tiles.
				size = new Vector(4 << 16, 5 << 15);
				menu = true;
			}
			if(type == ObjectType.LightSwitch)
			{
				tex = ContentStore.lightswitch[0];
				size = new Vector(2 << 16, 2 << 16);
				menu = true;
			}
			if(type == ObjectType.SavePoint)
			{
				tex = ContentStore.savepoint[0];
				size = new Vector(2 << 16, 3 << 16);
			}
			if(type == ObjectType.HelpPoint)
			{
				tex = ContentStore.helppoint[0];
				size = new Vector(2 << 16, 3 << 16);
				menu = true;
			}
			if(type == ObjectType.Orb)
			{
				tex = ContentStore.orb[0];
				size = new Vector(1 << 16, 1 << 16);
			}
			if(type == ObjectType.Vent)
			{
				tex = ContentStore.vent[0];
				size = new Vector(1 << 16, 1 << 16);
			}
			if(type == ObjectType.DryIce)
			{
				tex = ContentStore.dryice[0];
				size = new Vector(1 << 16, 1 << 16);
			}
			if(type == ObjectType.Projector)
			{
				tex = ContentStore.projector[0];
				size = new Vector(1 << 16, 1 << 16);
				scalable = false;
			}
			if(type == ObjectType.Leak)
			{
				tex = ContentStore.leak[0];
				size = new Vector(1 << 16, 1 << 16);
			}
			if(type == ObjectType.Monitor)
			{
				size = new Vector(1 << 16, 1 << 16);
			}
			if(type == ObjectType.TouchSwitch)
			{
				tex = ContentStore.touchswitch[0];
				size = new Vector(2 << 16, 4 << 16);
				menu = true;
			}
			if(type == ObjectType.SwingingLight)
			{
				tex = ContentStore.swinginglight[0];
				size = new Vector(2 << 16, 6 << 16);
				menu = true;
				rotatable = false;
				scalable = false;
			}
			if(type == ObjectType.Sparks)
			{
				tex = ContentStore.sparks[0];
				size = new Vector(1 << 16, 1 << 16);
			}
			if(type == ObjectType.Machine)
			{
				tex = ContentStore.machine[0];
				size = new Vector(1 << 16, 1 << 16);
			}
			if(type == ObjectType.PermaGate)
			{
				tex = ContentStore.permagate[0];
				size = new Vector(1 << 16, 1 << 16);
				menu = true;
			}
			if(type == ObjectType.Gateway)
			{
				tex = ContentStore.gateway[0];
				size = new Vector(2 << 16, 4 << 16);
				scalable = false;
			}
			if(type == ObjectType.GoldenOrb)
			{
				tex = ContentStore.goldenorb[0];
				size = new Vector(2 << 16, 2 << 16);
			}
		}


		public ObjectType Type
		{
			get { return type; }
		}


		public int Id
		{
			get { return id; }
			set { id = value; }
		}


		public Vector Pos
		{
			get { return pos; }
			set { pos = value; }
		}


		public Direction Up
		{
			get { return up; }
			set { up = value; }
		}

		public int Scale
		{
			get { return scale; }
			set { scale = value; }
		}

		//taking rotation into account
		public Vector Size
		{
			get
			{
				// Facing Left or Right turns the object sideways, so width and height swap before
				// scaling. For example, a Door of 1 by 5 tiles facing Left measures 5 by 1.
				Vector s;
				if(up == Direction.Left || up == Direction.Right)
				{
					s.x = size.y;
					s.y = size.x;
				}
				else
				{
					s.x = size.x;
					s.y = size.y;
				}
				return s.LongMultiply(scale);
			}
		}

		protected Vector Centre
		{
			get { return pos + Size / 2; }
		}

		public bool Rotatable
		{
			get { return rotatable; }
		}

		// Can it be scaled?
		public bool Scalable
		{
			get { return scalable; }
		}


		public virtual GameObject Duplicate()
		{
			// MemberwiseClone is shallow, so subclasses that hold lists or sub-objects override
			// this to copy them.
			return (GameObject)MemberwiseClone();
		}


		/// <summary>
		/// Copies placement and appearance only; this object's type, id and menu, scalable and
		/// rotatable flags stay as they were.
		/// </summary>
		public void CopyFrom(GameObject from)
		{
			tex = from.tex;
			pos = from.pos;
			size = from.size;
			scale = from.scale;
			up = from.up;
			align = from.align;
			effects = from.effects;
		}


		public virtual List<GameObject> GetSubObjects()
		{
			return new List<GameObject>();
		}

		//returns true if position changed
		public bool SetPos(Vector newpos, Vector offset)
		{
			Vector oldpos = pos;
			// The mask snap below rounds down to a multiple of a only when a is a power of two.
			// For example, a = 16384 turns 50000 into 49152.
			Vector a = align.LongMultiply(scale);

			pos = newpos - offset;
			pos.x = pos.x & ~(a.x - 1); //align position
			pos.y = pos.y & ~(a.y - 1);

			return pos != oldpos;
		}


		public bool Hit(Vector pos)
		{
			// The comparisons are strict, so a point exactly on an edge is not a hit. This test
			// works in 16.16 world units, not tiles.
			return(pos.x > this.pos.x && pos.x < this.pos.x + Size.x && pos.y > this.pos.y && pos.y < this.pos.y + Size.y);
		}

		public bool ObjectAtPos(int x, int y)
		{
			// An inclusive test in whole tile coordinates against Left, Right, Top and Bottom.
			return(x >= Left && x <= Right && y >= Top && y <= Bottom);
		}

		//whole tiles within the object

		public int Left
		{
			get { return Pos.x >> 16; }
		}


		public int Top
		{
			get { return Pos.y >> 16; }
		}


		public int Right
		{
			// The minus one stops an exact tile edge from counting the next tile. For example, x
			// 65536 with width 131072 spans tiles 1 to 2, because 196607 >> 16 = 2.
			get { return (Pos.x + Size.x - 1) >> 16; }
		}


		public int Bottom
		{
			get { return (Pos.y + Size.y - 1) >> 16; }
		}


		public virtual void Render(SpriteBatch batch, Map map)
		{
			Vector2 screen = map.WorldToScreen(Centre);
			// Converts the 16.16 scale to float on top of the map zoom; for example, a map scale
			// of 2 with scale 32768 gives 1.0.
			float texscale = map.Scale * scale / 65536f;
			tex.Draw(batch, screen, Color.White, Global.AngleFromDirn(up), tex.Centre, texscale, effects, 0);
		}


		public virtual void RenderHighlighted(SpriteBatch batch, Map map)
		{
			map.RenderBox(pos, pos + Size, Color.Yellow);

			if(menu)
			{
				// The menu icon is drawn at the corner pos + (Size.x, 0) and scaled like the
				// object.
				Vector2 screen = map.WorldToScreen(pos + new Vector(Size.x, 0));
				float texscale = map.Scale * scale / 65536f;
				GameTex icon = ContentStore.menuicon[0];
				icon.Draw(batch, screen, Color.White, 0, icon.Centre, texscale, 0, 0);
			}
		}


		protected string ListToString(List<int> list, string seperator)
		{
			string str = "";

			for(int i = 0; i < list.Count; i++)
			{
				if(i != 0)
				{
					str += seperator;
				}
				str += list[i];
			}

			return str;
		}


		/// <summary>
		/// Empty entries are dropped, and int.Parse accepts the whitespace left around items, so "
		/// 3" parses. A non-numeric item throws FormatException.
		/// </summary>
		protected List<int> StringToList(string str, string seperator)
		{
			List<int> list = new List<int>();

			string[] strs = str.Split(new string[] { seperator }, StringSplitOptions.RemoveEmptyEntries);

			for(int i = 0; i < strs.Length; i++)
			{
				list.Add(int.Parse(strs[i]));
			}

			return list;
		}


		/// <summary>
		/// The record layout is id, position, direction as an int, then scale, and Load must read
		/// them in the same order.
		/// </summary>
		public virtual void Save(BinaryWriter writer)
		{
			writer.Write(id);
			pos.Save(writer);
			writer.Write((int)up);
			writer.Write(scale);
		}


		public virtual void Load(BinaryReader reader)
		{
			id = reader.ReadInt32();
			pos.Load(reader);
			up = (Direction)reader.ReadInt32();
			scale = reader.ReadInt32();
		}


		protected void SaveList(BinaryWriter writer, List<int> list)
		{
			writer.Write(list.Count);
			for(int i = 0; i < list.Count; i++)
			{
				writer.Write(list[i]);
			}
		}


		protected void LoadList(BinaryReader reader, List<int> list)
		{
			// The list is cleared first so that loading replaces its contents instead of
			// appending.
			list.Clear();
			int listsize = reader.ReadInt32();
			for(int i = 0; i < listsize; i++)
			{
				list.Add(reader.ReadInt32());
			}
		}
	}
}
