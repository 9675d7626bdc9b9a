/*
 * Keeps the level's objects in one ordered list whose positions are both draw order and hit
 * priority: Render draws from the start, so later objects appear on top, and Hit searches from the
 * end. Undo items work through list positions, while Find maps an object's own id to its current
 * position. Save writes a count and then each object's type and data, and Load reads the type back
 * to pick the class through Create.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Graphics;

namespace GatewaysEditor
{
    // The level's list of game objects.
    class Objects
    {
        List<GameObject> list = new List<GameObject>();

        public int Count
        {
            get { return list.Count; }
        }

        public GameObject this[int listpos]
        {
            get { return list[listpos]; }
        }

        public int NextId()
        {
            // The result is one more than the highest id in use, so an empty list gives 1 and ids
            // 1 and 5 give 6; an id freed below the highest is not handed out again.
            int id = 0;
            foreach (GameObject obj in list)
            {
                id = Math.Max(id, obj.Id);
            }
            return id + 1;
        }

        public int Add(GameObject obj)
        {
            list.Add(obj);
            // The new object goes last, which is drawn on top and tested first by Hit.
            return list.Count - 1;
        }

        // puts obj at listpos and returns the one that was there
        public GameObject UndoMod(int listpos, GameObject obj)
        {
            GameObject old = list[listpos];
            list[listpos] = obj;
            return old;
        }

        /// <summary>
        /// Inserting or removing shifts every later object by one position, so positions stored for
        /// those objects then point elsewhere.
        /// </summary>
        public void UndoInsert(int listpos, GameObject obj)
        {
            list.Insert(listpos, obj);
        }

        public GameObject UndoRemove(int listpos)
        {
            GameObject obj = list[listpos];
            list.RemoveAt(listpos);
            return obj;
        }

        // the topmost object or sub-object at pos, and the list position of the object it belongs to
        public GameObject Hit(Vector pos, out int listpos)
        {
            // Within each object its sub-objects are tested before the object itself; when nothing
            // is hit, listpos ends at -1.
            for (listpos = list.Count - 1; listpos >= 0; listpos--)
            {
                foreach (GameObject sub in list[listpos].GetSubObjects())
                {
                    if (sub.Hit(pos))
                    {
                        return sub;
                    }
                }
                if (list[listpos].Hit(pos))
                {
                    return list[listpos];
                }
            }
            return null;
        }

        public int Find(int id)
        {
            // -1 means no object has the id.
            return list.FindIndex(obj => obj.Id == id);
        }

        public void Render(SpriteBatch batch, Map map)
        {
            foreach (GameObject obj in list)
            {
                obj.Render(batch, map);
                foreach (GameObject sub in obj.GetSubObjects())
                {
                    // Sub-objects are drawn after their owner and so over it, the same priority
                    // Hit gives them.
                    sub.Render(batch, map);
                }
            }
        }

        public void Save(BinaryWriter writer)
        {
            writer.Write(list.Count);
            foreach (GameObject obj in list)
            {
                // The type goes ahead of each object so that Load can pick the class before
                // reading the rest.
                writer.Write((int)obj.Type);
                obj.Save(writer);
            }
        }

        public void Load(BinaryReader reader)
        {
            int count = reader.ReadInt32();
            // Loaded objects are appended after any already in the list.
            for (int i = 0; i < count; i++)
            {
                list.Add(Create((ObjectType)reader.ReadInt32(), reader));
            }
        }

        // the class that the Objects menu makes for each type
        static GameObject Create(ObjectType type, BinaryReader reader)
        {
            // Each constructor reads its own fields from the reader, so the class chosen must
            // match the one whose Save wrote them, or every later object is read from the wrong
            // place; types without a class of their own use GameObject.
            switch (type)
            {
                case ObjectType.BlockSwitch:
                case ObjectType.LaserSwitch:
                case ObjectType.TouchSwitch:
                case ObjectType.LightSwitch:
                    return new Activator(type, reader);
                case ObjectType.Door:
                    return new Door(type, reader);
                case ObjectType.Platform:
                    return new Platform(type, reader);
                case ObjectType.Enemy:
                    return new Enemy(type, reader);
                case ObjectType.Barrier:
                    return new Barrier(type, reader);
                case ObjectType.PowerUp:
                    return new PowerUp(type, reader);
                case ObjectType.WallLight:
                    return new WallLight(type, reader);
                case ObjectType.StripLight:
                    return new StripLight(type, reader);
                case ObjectType.SwingingLight:
                    return new SwingingLight(type, reader);
                case ObjectType.HelpPoint:
                    return new HelpPoint(type, reader);
                case ObjectType.DryIce:
                    return new DryIce(type, reader);
                case ObjectType.Projector:
                    return new Projector(type, reader);
                case ObjectType.Monitor:
                    return new Monitor(type, reader);
                case ObjectType.PermaGate:
                    return new PermaGate(type, reader);
                case ObjectType.Laser:
                case ObjectType.SavePoint:
                case ObjectType.Orb:
                case ObjectType.GoldenOrb:
                case ObjectType.Vent:
                case ObjectType.Leak:
                case ObjectType.Sparks:
                case ObjectType.Machine:
                    return new GameObject(type, reader);
            }
            // An unknown type ends the load with this exception, leaving the objects read before
            // it in the list.
            throw new InvalidDataException("Unknown object type " + type);
        }
    }
}
