/*
 * An activated door whose texture follows its ViewThrough direction. Setting the property or
 * loading a record picks the frame, and Save appends the direction as an int after the activator
 * data.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GatewaysEditor
{
	//doors can be activated

	class Door : Activated
	{
		Direction viewthrough;

		public Direction ViewThrough
		{
			get { return viewthrough; }
			set
			{
				viewthrough = value; 
				UpdateGraphic();
			}
		}


		public Door(ObjectType type, BinaryReader reader) : base(type, reader)
		{
		}


		public Door(ObjectType type) : base(type)
		{
		}


		public override void Save(BinaryWriter writer)
		{
			base.Save(writer);
			writer.Write((int)ViewThrough);
		}


		public override void Load(BinaryReader reader)
		{
			base.Load(reader);
			ViewThrough = (Direction)reader.ReadInt32();

			UpdateGraphic();
		}


		private void UpdateGraphic()
		{
			// Left and Right get frames 1 and 2 of ContentStore.doors, while None, Up and Down
			// share frame 0.
			if(ViewThrough == Direction.None || ViewThrough == Direction.Up || ViewThrough == Direction.Down)
			{
				tex = ContentStore.doors[0][0];
			}

			if(ViewThrough == Direction.Left)
			{
				tex = ContentStore.doors[1][0];
			}

			if(ViewThrough == Direction.Right)
			{
				tex = ContentStore.doors[2][0];
			}
		}
	}
}
