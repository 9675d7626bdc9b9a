/*
 * Holds a level's settings and reads or writes them as one fixed binary record. The BinaryReader
 * constructor and Save handle the same fields in the same order, and LightLevels reads and writes
 * its four values at the end. Any field added, removed or reordered must be changed in both places
 * together. A new instance starts from default values and a fresh Guid.
 */
using System;
using Microsoft.Xna.Framework.Input;
using System.IO;

namespace GatewaysEditor
{
    class LevelInfo
    {
        /// <summary>
        /// Stored as the 16 bytes from ToByteArray and rebuilt from those bytes on load.
        /// </summary>
        public Guid guid; // 16 bytes

        public string title;
        public string description;

        public int difficulty;

        // save point info
        public int startsavept;
        // 1-n save points, 0 default means start

        public int startpowerups;
        public int startjumpboosts;
        public int startechoes;
        public int startextends;

        public int startextralives;


        /// <summary>
        /// Save writes false here whenever publish is true, so a published file loads with editmode
        /// off.
        /// </summary>
        public bool editmode;

        public struct LightLevels
        {
            public int lightheight;
            public int darkheight;

            public float lightlevel;
            public float darklevel;

            /// <summary>
            /// Reads two Int32 heights and then two Single levels, the same order in which Save
            /// writes them.
            /// </summary>
            public LightLevels(BinaryReader reader)
            {
                lightheight = reader.ReadInt32();
                // define the heights where light/shade level will be fully light/shade over the level
                darkheight = reader.ReadInt32();

                lightlevel = reader.ReadSingle();
                darklevel = reader.ReadSingle();
            }
            public void Save(BinaryWriter writer)
            {
                writer.Write(lightheight);
                writer.Write(darkheight);

                writer.Write(lightlevel);
                writer.Write(darklevel);
            }
        }

        public LightLevels lightlevels;


        public LevelInfo()
        {
            guid = Guid.NewGuid();
            title = "Untitled";
            description = "Insert description here.";
            difficulty = 1;
            startsavept = 0;
            startpowerups = 0;
            startjumpboosts = 0;
            startechoes = 0;
            startextends = 0;
            startextralives = 0;
            editmode = true;

            lightlevels.lightheight = 0;
            lightlevels.darkheight = 0;
            // Both shade levels default to 0.2, and both heights default to 0.
            lightlevels.lightlevel = 0.2F;
            lightlevels.darklevel = 0.2F;

        }
        /// <summary>
        /// The reader must be positioned at the start of a record written by Save.
        /// </summary>
        public LevelInfo(BinaryReader reader)
        {
            guid = new Guid(reader.ReadBytes(16));
            // ReadString expects the length-prefixed form that BinaryWriter.Write(string)
            // produces.
            title = reader.ReadString();
            description = reader.ReadString();
            difficulty = reader.ReadInt32();
            startsavept = reader.ReadInt32();
            startpowerups = reader.ReadInt32();
            startjumpboosts = reader.ReadInt32();
            startechoes = reader.ReadInt32();
            startextends = reader.ReadInt32();
            startextralives = reader.ReadInt32();
            editmode = reader.ReadBoolean();

            lightlevels = new LightLevels(reader);
        }

        /// <summary>
        /// Replaces only the identity; every other field keeps its value.
        /// </summary>
        public void NewGuid()
        {
            guid = Guid.NewGuid();
        }

        public void Save(BinaryWriter writer, bool publish)
        {
            writer.Write(guid.ToByteArray());

            writer.Write(title);
            writer.Write(description);
            writer.Write(difficulty);

            writer.Write(startsavept);
            writer.Write(startpowerups);
            writer.Write(startjumpboosts);
            writer.Write(startechoes);
            writer.Write(startextends);

            writer.Write(startextralives);
            if(publish)
                writer.Write(false);
            else
                writer.Write(editmode);

            lightlevels.Save(writer);
        }
    }
}
