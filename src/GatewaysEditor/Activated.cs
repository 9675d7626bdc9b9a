/*
 * Holds an activation condition as OR-ed groups, each an AND of object ids that may be negated.
 * The Activators property turns it into editable text through ListToString and parses text back
 * through StringToList. Save and Load write the same structure after the base record: a group
 * count, then for each group a term count and each term's id and inverse flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GatewaysEditor
{
	class Activated : GameObject
	{
		/// <summary>
		/// The outer list is the OR of groups and each inner list the AND of terms. This
		/// initializer runs before the base constructor calls Load, so Load has a list to append
		/// to.
		/// </summary>
		private List<List<ActivatedObj>> activators = new List<List<ActivatedObj>>();

		struct ActivatedObj
		{
			public int id;
			public bool inverse;
		}


		public string Activators
		{
			get
			{
				System.Text.StringBuilder builder = new System.Text.StringBuilder();

				for(int i = 0; i < activators.Count; i++)
				{
					if(i != 0)
					{
						builder.Append(" || ");
					}
					builder.Append('(');
					builder.Append(ListToString(activators[i]));
					builder.Append(')');
				}

				return builder.ToString();
			}

			set
			{
				// Example: "(4 && !7) || 9" splits into "(4 && !7) " and " 9", which trim to "4 &&
				// !7" and "9". The getter then gives back "(4 && !7) || (9)". An empty string
				// yields no groups.
				string[] orterms = value.Split(new string[] {"||"}, StringSplitOptions.RemoveEmptyEntries);
				List<List<ActivatedObj>> newactivators = new List<List<ActivatedObj>>();

				for(int i = 0; i < orterms.Length; i++)
				{
					orterms[i] = orterms[i].Trim(new char[] {' ', '(', ')'});
					newactivators.Add(StringToList(orterms[i]));
				}

				// The list is replaced only after every group has parsed, so a parse exception
				// leaves the old condition in place.
				activators = newactivators;
			}
		}


		private string ListToString(List<ActivatedObj> list)
		{
			string str = "";

			for(int i = 0; i < list.Count; i++)
			{
				if(i != 0)
				{
					str += " && ";
				}
				if(list[i].inverse)
				{
					str += '!';
				}
				str += list[i].id;
			}

			return str;
		}


		private List<ActivatedObj> StringToList(string str)
		{
			List<ActivatedObj> list = new List<ActivatedObj>();

			string[] strs = str.Split(new string[] { "&&" }, StringSplitOptions.RemoveEmptyEntries);

			for(int i = 0; i < strs.Length; i++)
			{
				ActivatedObj obj = new ActivatedObj();

				// A term that trims to nothing throws IndexOutOfRangeException on the next line,
				// and a non-numeric id makes int.Parse throw FormatException.
				strs[i] = strs[i].Trim(new char[] {' ', '(', ')'});
				if(strs[i][0] == '!')
				{
					obj.inverse = true;
					strs[i] = strs[i].Substring(1);
				}

				obj.id = int.Parse(strs[i]);
				list.Add(obj);
			}

			return list;
		}


		public Activated(ObjectType type, BinaryReader reader) : base(type, reader)
		{
		}


		public Activated(ObjectType type) : base(type)
		{
		}


		public override GameObject Duplicate()
		{
			Activated a = (Activated)base.Duplicate();

			// MemberwiseClone shares the outer list, so each group is copied. ActivatedObj is a
			// struct, so the copied lists hold independent values.
			a.activators = new List<List<ActivatedObj>>();
			for(int i = 0; i < activators.Count; i++)
			{
				a.activators.Add(new List<ActivatedObj>(activators[i]));
			}

			return a;
		}


		public override void Save(BinaryWriter writer)
		{
			base.Save(writer);

			writer.Write(activators.Count);
			for(int i = 0; i < activators.Count; i++)
			{
				writer.Write(activators[i].Count);
				for(int j = 0; j < activators[i].Count; j++)
				{
					writer.Write(activators[i][j].id);
					writer.Write(activators[i][j].inverse);
				}
			}
		}


		public override void Load(BinaryReader reader)
		{
			base.Load(reader);

			int groupcount = reader.ReadInt32();
			for(int i = 0; i < groupcount; i++)
			{
				List<ActivatedObj> list = new List<ActivatedObj>();

				int termcount = reader.ReadInt32();
				for(int j = 0; j < termcount; j++)
				{
					ActivatedObj obj = new ActivatedObj();
					obj.id = reader.ReadInt32();
					obj.inverse = reader.ReadBoolean();
					list.Add(obj);
				}

				activators.Add(list);
			}
		}
	}
}
