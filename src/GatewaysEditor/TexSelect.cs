/*
 * Displays the map tile atlas as one textured quad, lets the user zoom and pan over it, and turns
 * a mouse click into one of the rectangular regions catalogued in the static constructor.
 * CheckInput compares the current mouse with Global.prevmouse to update zoom, pan and the hovered
 * index, and returns a region when the left button is released over one. Render draws the atlas
 * and then outlines the hovered region under the same view. All methods share static state: the
 * view centre and scale in atlas pixels, the ordered object list, and one BasicEffect whose
 * texture and vertex-colour flags are switched between the two draws. GetNext and GetPrev step
 * through the list in order, and ExportMapObjects writes each region to its own PNG.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace GatewaysEditor
{
    /// <summary>
    /// All state is static, so the whole editor shares one view, one hover index and one catalogue.
    /// The static constructor reads Global.graphics.GraphicsDevice and ContentStore.maptiles, so
    /// both must be ready before any member here is first touched.
    /// </summary>
    static class TexSelect
    {
        public const float TexSize = 2048;
        /// <summary>
        /// One effect serves both draws. Render switches it to textured mode and RenderHovered
        /// switches it to vertex-colour mode, so each draw has to set the flags it needs before
        /// applying the pass.
        /// </summary>
        static BasicEffect effect;
        static GameModelTex main;
        /// <summary>
        /// Static field initialisers run in textual order before the static constructor body, so
        /// tex is already set when the constructor assigns effect.Texture and calls ResetView.
        /// </summary>
        static Texture2D tex = ContentStore.maptiles;
        /// <summary>
        /// This initial value is replaced by ResetView in the static constructor. From then on it
        /// holds the atlas-pixel point that appears at the middle of the view.
        /// </summary>
        static Vector2 centre = Global.CentreScreen();
        /// <summary>
        /// Screen pixels per atlas pixel. Zooming with the wheel clamps it to 0.1 to 4, but
        /// ResetView sets it without clamping.
        /// </summary>
        static float scale;
        /// <summary>
        /// Order carries meaning. A region's index is its hover id, its export file number and its
        /// place in GetNext/GetPrev. Where regions overlap, HitObject picks the later one and
        /// GetTexAtCoords the earlier one.
        /// </summary>
        static List<TexObject> objects;
        /// <summary>
        /// Index into objects of the region under the mouse, or null when there is none. CheckInput
        /// writes it on every call, and RenderHovered reads it.
        /// </summary>
        static int? hoverobj = null;

        /// <summary>
        /// Keep references to two specific catalogue entries. They are assigned inside the static
        /// constructor, and outside code can only reach them by triggering that constructor, so
        /// callers never see them null.
        /// </summary>
        public static TexObject concrete, metal;

        /// <summary>
        /// Runs once, on first access to any member. It sets up the effect, the view, the
        /// full-atlas model and the ordered region list.
        /// </summary>
        static TexSelect()
        {
            effect = new BasicEffect(Global.graphics.GraphicsDevice);
            effect.TextureEnabled = true;
            effect.VertexColorEnabled = false;
            effect.LightingEnabled = false;
            effect.Texture = tex;
            // Needs tex, which the field initialiser has already assigned. This call also
            // overwrites the centre taken from the screen.
            ResetView();

            // Model is the texture atlas itself
            Vector2 tlpos = new Vector2(0, 0);
            // The quad spans the atlas in its own pixel units. Region rectangles, hit tests and
            // the hover outline can therefore all use raw atlas pixel coordinates under a single
            // view matrix.
            Vector2 brpos = new Vector2(tex.Width, tex.Height);
            main = new GameModelTex(tlpos, brpos, Vector2.Zero, Vector2.One);

            // Entries are appended in order, so inserting or removing one shifts the index of
            // every later entry. That changes export file names and the GetNext/GetPrev sequence.
            objects = new List<TexObject>();
            // Main texture
            objects.Add(new TexObject(new Rectangle(4, 4, 512, 512), true, true, new Vector(1 << 16, 1 << 16), true, true, "wall")); //0
            objects.Add(new TexObject(new Rectangle(4, 524, 512, 512), true, true, new Vector(1 << 16,1 << 16), false, true, ""));
            objects.Add(new TexObject(new Rectangle(1012, 1532, 512, 512), true, true, new Vector(1 << 16,1 << 16), false, true, ""));
            objects.Add(new TexObject(new Rectangle(1532, 1532, 512, 512), true, true, new Vector(1 << 16,1 << 16), true, true, "wall"));
            objects.Add(new TexObject(new Rectangle(1532, 492, 512, 512), true, true, new Vector(1 << 16,1 << 16), false, true, ""));
            objects.Add(new TexObject(new Rectangle(1532,1012,512,512), true, true, new Vector(1 << 16,1 << 16), true, true, "wall"));
            objects.Add(new TexObject(new Rectangle(4, 1044, 512, 512), true, true, new Vector(1 << 16,1 << 16), false, false, ""));
            objects.Add(new TexObject(new Rectangle(4, 1564, 128, 128), false, false, new Vector(1 << 16, 1 << 16), false, false, ""));
            objects.Add(new TexObject(new Rectangle(132, 1564, 256, 128), true, false, new Vector(1 << 16, 1 << 16), false, false, ""));
            objects.Add(new TexObject(new Rectangle(388, 1564, 128, 128), false, false, new Vector(1 << 16, 1 << 16), false, false, ""));
            // Concrete and its variations
            objects.Add(concrete = new TexObject(new Rectangle(540, 4, 256, 32), true, false, new Vector(1 << 15, 1 << 16), false, false, "concrete"));
            objects.Add(metal = new TexObject(new Rectangle(540, 44, 256, 32), true, false, new Vector(1 << 15, 1 << 16), false, false, "metal"));
            objects.Add(new TexObject(new Rectangle(524,84,16,32), false, false, new Vector(1 << 15,1 << 15), false, false, ""));
            objects.Add(new TexObject(new Rectangle(540,84,256,32), true, false, new Vector(1 << 15,1 << 15), false, false, ""));
            objects.Add(new TexObject(new Rectangle(796,84,16,32), false, false, new Vector(1 << 15,1 << 15), false, false, ""));
            objects.Add(new TexObject(new Rectangle(524,124,16,32), false, false, new Vector(1 << 15,1 << 15), false, false, ""));
            objects.Add(new TexObject(new Rectangle(540,124,256,32), true, false, new Vector(1 << 15,1 << 15), false, false, ""));
            objects.Add(new TexObject(new Rectangle(796,124,16,32), false, false, new Vector(1 << 15,1 << 15), false, false, ""));
            objects.Add(new TexObject(new Rectangle(524,164,16,32), false, false, new Vector(1 << 15,1 << 15), false, false, ""));
            objects.Add(new TexObject(new Rectangle(540,164,256,32), true, false, new Vector(1 << 15,1 << 15), false, false, ""));
            objects.Add(new TexObject(new Rectangle(796,164,16,32), false, false, new Vector(1 << 15,1 << 15), false, false, ""));
            objects.Add(new TexObject(new Rectangle(540,204,256,48), true, false, new Vector(1 << 15,1 << 15), false, false, ""));
            objects.Add(new TexObject(new Rectangle(540,252,256,48), true, false, new Vector(1 << 15,1 << 15), false, false, ""));
            objects.Add(new TexObject(new Rectangle(540,300,256,48), true, false, new Vector(1 << 15,1 << 15), false, false, ""));
            objects.Add(new TexObject(new Rectangle(892,228,24,64), false, false, new Vector(1,1 << 15), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1632,276,64,32), false, false, new Vector(1 << 15,1 << 15), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1632,316,64,32), false, false, new Vector(1 << 15,1 << 15), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1632,356,64,32), false, false, new Vector(1 << 15,1 << 15), false, false, ""));
            // Spikes and their variations
            objects.Add(new TexObject(new Rectangle(820,4,72,32), false, false, new Vector(1 << 14, 1 << 16), false, false, "spikes"));
            // Same top-left corner as the previous entry but 16 pixels taller, so the previous
            // rectangle lies entirely inside this one. Over that area HitObject reports this later
            // entry, while GetTexAtCoords returns the earlier one.
            objects.Add(new TexObject(new Rectangle(820,4,72,48), false, false, new Vector(1 << 14, 1 << 16), false, false, ""));
            objects.Add(new TexObject(new Rectangle(900,4,128,96), false, false, new Vector(1 << 14, 1 << 16), false, false, ""));
            objects.Add(new TexObject(new Rectangle(820,72,62,32), false, false, new Vector(1 << 14, 1 << 15), false, false, "spikes"));
            objects.Add(new TexObject(new Rectangle(820,56,62,48), false, false, new Vector(1 << 14, 1 << 15), false, false, ""));
            objects.Add(new TexObject(new Rectangle(862,132,30,32), false, false, new Vector(1 << 14, 1 << 15), false, false, "spikes"));
            objects.Add(new TexObject(new Rectangle(862,116,30,48), false, false, new Vector(1 << 14, 1 << 15), false, false, ""));
            objects.Add(new TexObject(new Rectangle(900,132,30,32), false, false, new Vector(1 << 14, 1 << 15), false, false, "spikes"));
            objects.Add(new TexObject(new Rectangle(900,116,30,48), false, false, new Vector(1 << 14, 1 << 15), false, false, ""));
            objects.Add(new TexObject(new Rectangle(996,298,32,32), false, false, new Vector(1 << 14, 1 << 15), false, false, "spikes"));
            objects.Add(new TexObject(new Rectangle(996,282,32,48), false, false, new Vector(1 << 14, 1 << 15), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1028,298,32,32), false, false, new Vector(1 << 14, 1 << 15), false, false, "spikes"));
            objects.Add(new TexObject(new Rectangle(1028,282,32,48), false, false, new Vector(1 << 14, 1 << 15), false, false, ""));
            objects.Add(new TexObject(new Rectangle(938,108,32,32), false, false, new Vector(1 << 14, 1 << 15), false, false, "spikes"));
            objects.Add(new TexObject(new Rectangle(978,108,32,32), false, false, new Vector(1 << 14, 1 << 15), false, false, "spikes"));
            objects.Add(new TexObject(new Rectangle(938,142,32,32), false, false, new Vector(1 << 14, 1 << 15), false, false, "spikes"));
            objects.Add(new TexObject(new Rectangle(820,172,96,48), false, false, new Vector(1 << 15, 1 << 15), false, false, ""));
            objects.Add(new TexObject(new Rectangle(820,122,32,32), false, false, new Vector(1, 1), false, false, ""));
            objects.Add(new TexObject(new Rectangle(978,142,32,32), false, false, new Vector(1, 1), false, false, ""));
            // Other things
            objects.Add(new TexObject(new Rectangle(1340,4,256,256), true, true, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1196,4,8,8), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1204,4,64,8), true, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1324,4,8,8), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(924,178,64,96), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(996,178,64,96), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1156,672,64,96), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1084,672,64,96), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1156,776,64,96), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1084,776,64,96), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1084,880,64,96), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1156,880,64,96), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1156,984,64,96), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1052,984,96,144), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1228,812,128,96), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1228,916,128,96), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1228,1020,128,96), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1228,1124,128,96), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1228,1228,128,96), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1068,140,64,96), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1068,244,64,96), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1188,436,64,96), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1260,436,64,96), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1140,140,32,32), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1140,180,32,32), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1364,436,160,128), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1364,572,160,128), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1364,708,160,128), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1364,844,32,32), false, false, new Vector(1 << 15, 1 << 15), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1396,844,32,32), false, false, new Vector(1 << 15, 1 << 15), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1428,844,64,32), false, false, new Vector(1 << 15, 1 << 15), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1492,844,32,32), false, false, new Vector(1 << 15, 1 << 15), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1364,884,32,32), false, false, new Vector(1 << 15, 1 << 15), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1396,884,32,32), false, false, new Vector(1 << 15, 1 << 15), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1428,884,64,32), false, false, new Vector(1 << 15, 1 << 15), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1492,884,32,32), false, false, new Vector(1 << 15, 1 << 15), false, false, ""));
            // Now more boxes
            objects.Add(new TexObject(new Rectangle(524,360,128,160), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(660,360,128,160), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(796,360,128,160), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(932,360,128,160), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(524,528,128,160), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(660,528,128,160), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(796,528,128,160), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(524,696,128,160), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(660,696,128,160), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(796,696,128,160), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(524, 864, 160, 128), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(692, 864, 160, 128), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(860, 920, 160, 128), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(524, 1000, 160, 128), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(692, 1000, 160, 128), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(932, 528, 128, 112), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(932, 648, 128, 128), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(932, 784, 128, 128), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(524, 1136, 96, 192), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(660, 1136, 192, 128), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1604,4,96,128), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1708,4,96,128), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1812,4,96,128), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1916,4,96,128), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1632,140,64,128), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1704,140,64,128), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1776,140,64,128), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1228,540,128,128), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1228,676,128,128), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1704,276,64,96), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1532,436,112,48), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1776,276,64,64), false, false, new Vector(1 << 14, 1 << 14), true, false, "wall"));
            objects.Add(new TexObject(new Rectangle(1848,276,64,64), false, false, new Vector(1 << 14, 1 << 14), true, false, "wall"));
            objects.Add(new TexObject(new Rectangle(1920,276,64,64), false, false, new Vector(1 << 14, 1 << 14), true, false, "wall"));
            objects.Add(new TexObject(new Rectangle(1992,276,32,32), false, false, new Vector(1 << 14, 1 << 14), true, false, "wall"));
            objects.Add(new TexObject(new Rectangle(1992,316,32,32), false, false, new Vector(1 << 14, 1 << 14), true, false, "wall"));
            objects.Add(new TexObject(new Rectangle(1992,356,32,32), false, false, new Vector(1 << 14, 1 << 14), true, false, "wall"));
            objects.Add(new TexObject(new Rectangle(1992,396,32,32), false, false, new Vector(1 << 14, 1 << 14), true, false, "wall"));
            objects.Add(new TexObject(new Rectangle(1848,348,64,64), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1920,348,64,64), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1952,420,32,32), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1992,436,32,32), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1068,360,112,96), false, false, new Vector(1, 1), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1068,464,112,96), false, false, new Vector(1, 1), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1068,568,112,96), false, false, new Vector(1, 1), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1036,4,96,112), false, false, new Vector(1, 1), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1204,44,48,96), false, false, new Vector(1, 1), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1260,44,48,96), false, false, new Vector(1, 1), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1204,148,48,96), false, false, new Vector(1, 1), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1260,148,64,96), false, false, new Vector(1, 1), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1204,268,96,160), false, false, new Vector(1, 1), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1308,268,96,160), false, false, new Vector(1, 1), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1412,268,96,160), false, false, new Vector(1, 1), false, false, ""));
            objects.Add(new TexObject(new Rectangle(1516,268,96,160), false, false, new Vector(1, 1), false, false, ""));
            objects.Add(new TexObject(new Rectangle(860,864,48,48), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            // Three entries share this label, just as several above share "wall" or "spikes". The
            // label is not unique and cannot be used to tell entries apart; only the list index
            // does that.
            objects.Add(new TexObject(new Rectangle(820,228,64,128), false, false, new Vector(1, 1), false, false, "behindedge"));
            objects.Add(new TexObject(new Rectangle(924,282,64,64), false, false, new Vector(1, 1), false, false, "behindedge"));
            objects.Add(new TexObject(new Rectangle(1852,140,192,128), false, false, new Vector(1, 1), false, false, "behindedge"));
            objects.Add(new TexObject(new Rectangle(4,1700,144,96), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(4,1804,144,96), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(156,1700,144,96), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(156,1804,144,96), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(4,1908,64,96), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(76,1908,32,64), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(76,1980,32,64), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(116,1908,48,128), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(172,1908,96,96), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(308,1700,48,64), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(308,1772,48,64), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(308,1844,48,96), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
            objects.Add(new TexObject(new Rectangle(308,1948,48,96), false, false, new Vector(1 << 14, 1 << 14), false, false, ""));
        }

        /// <summary>
        /// Centres the view on the atlas and picks a scale that fits one atlas side into the
        /// drawing area, which is the screen minus a 64-pixel strip of height. It can be called
        /// again at any time to undo zooming and panning.
        /// </summary>
        public static void ResetView()
        {
            // Integer division, so an odd width or height puts the centre half a pixel to the left
            // or up.
            centre = new Vector2(tex.Width/2, tex.Height/2);
            int drawwidth = Global.screenWidth;
            int drawheight = Global.screenHeight - 64;

            // Only the screen's own shape decides which side is fitted. On a 1280x720 screen the
            // area is 1280x656, so scale = 656 / tex.Height, and a 2048-high atlas gets about
            // 0.32.
            if (drawwidth > drawheight)
                scale = (float)drawheight / tex.Height;
            else
                scale = (float)drawwidth / tex.Width;
        }

        /// <summary>
        /// Copies each region's pixels out of a single CPU-side copy of the atlas and saves them as
        /// a PNG named by list index, e.g. index 7 becomes 0007.png. FileMode.Create replaces any
        /// file already there.
        /// </summary>
        public static void ExportMapObjects()
        {
            // Writes each catalogued object out as its own image file.
            Color[] texdata = new Color[tex.Width * tex.Height];
            // Reads the whole atlas once, so each region is copied from memory instead of reading
            // the texture again for every region.
            tex.GetData(texdata);
            for (int i = 0; i < objects.Count; i++)
            {
                Texture2D objecttex = new Texture2D(Global.graphics.GraphicsDevice, objects[i].Width, objects[i].Height);
                Color[] objectcolors = new Color[objects[i].Width * objects[i].Height];
                // Row-major copy from the atlas into a buffer sized Width*Height. For a region at
                // (540,4), the first pixel comes from texdata[4 * tex.Width + 540].
                for (int y = 0; y < objects[i].Height; y++)
                    for (int x = 0; x < objects[i].Width; x++)
                        objectcolors[y * objects[i].Width + x] = texdata[(objects[i].rect.Y + y) * tex.Width + (objects[i].rect.X + x)];
                // Now SetData
                objecttex.SetData(objectcolors);
                // Now write it out...
                FileStream fs = new FileStream("C:\\Projects\\Gateways\\art\\MapObjects\\" + i.ToString("0000") + ".png", FileMode.Create, FileAccess.Write, FileShare.Write);
                // Each stream and texture is closed and disposed inside the loop, so only one
                // region's GPU texture exists at a time.
                objecttex.SaveAsPng(fs, objects[i].Width, objects[i].Height);
                fs.Close();
                fs.Dispose();
                objecttex.Dispose();
            }
        }

        /// <summary>
        /// Linear search by ==, returning the entry after the first match. It returns null when
        /// texobj is the last entry or is not in the list, because the loop stops one short of the
        /// end.
        /// </summary>
        public static TexObject GetNext(TexObject texobj)
        {
            for (int i = 0; i < objects.Count - 1; i++)
                if (objects[i] == texobj)
                    return objects[i + 1];
            return null;
        }

        /// <summary>
        /// Mirror of GetNext: the loop starts at 1, so the first entry and any object not in the
        /// list yield null.
        /// </summary>
        public static TexObject GetPrev(TexObject texobj)
        {
            for (int i = 1; i < objects.Count; i++)
                if (objects[i] == texobj)
                    return objects[i - 1];
            return null;
        }

        /// <summary>
        /// Takes atlas pixel coordinates, not screen coordinates. It returns the first region whose
        /// rectangle contains the point, using XNA Rectangle.Contains, which includes the left and
        /// top edges and excludes the right and bottom.
        /// </summary>
        public static TexObject GetTexAtCoords(int x, int y)
        {
            for (int i = 0; i < objects.Count; i++)
                if (objects[i].rect.Contains(x, y))
                    return objects[i];
            return null;
        }

        /// <summary>
        /// Expects Global.prevmouse to hold the state from the previous call. Zoom, hover and pan
        /// all depend on the difference between the two states. Returns a region only on the call
        /// where the left button goes from pressed to released.
        /// </summary>
        public static TexObject CheckInput(MouseState mouse, KeyboardState keys)
        {
            // Previous minus current, so dragging the mouse right gives a negative x. Adding this
            // to centre moves the view left, and the atlas appears to follow the cursor.
            Vector delta = new Vector(Global.prevmouse.X, Global.prevmouse.Y) - new Vector(mouse.X, mouse.Y);
            // Only the sign of the wheel change is used. Any upward movement zooms by one 1.1 step
            // per call, whatever its size. For example, 0.32 becomes 0.352.
            int scroll = mouse.ScrollWheelValue - Global.prevmouse.ScrollWheelValue;
            if (scroll > 0)
            {
                scale *= 1.1f;
                if (scale > 4)
                    scale = 4;
            }
            if (scroll < 0)
            {
                scale /= 1.1f;
                if (scale < 0.1f)
                    scale = 0.1f;
            }
            // Hit-tested after the zoom change, so hovering reflects the new scale within the same
            // call.
            hoverobj = HitObject(new Vector(mouse.X, mouse.Y));
            if (keys.IsKeyDown(Keys.Space))
            {
                // Pan
                if (mouse.LeftButton == ButtonState.Pressed)
                    centre += delta.AsVector2 / scale;
            }
            else
            {
                // Unpanning, maybe selection
                if (Global.prevmouse.LeftButton == ButtonState.Pressed && mouse.LeftButton == ButtonState.Released)
                {
                    // A release while Space is held never selects, so ending a pan does not pick
                    // whatever lies under the cursor.
                    if (hoverobj.HasValue)
                        return objects[hoverobj.Value];
                }
            }
            return null;
        }

        /// <summary>
        /// Maps a screen position to atlas pixels and returns the index of the last region whose
        /// IsIn accepts it, so later entries take priority. For example, with screen centre
        /// (640,360), view centre (1024,1024) and scale 0.5, the mouse at (740,360) maps to
        /// (1224,1024).
        /// </summary>
        public static int? HitObject(Vector scrpos)
        {
            // This inverts the view built in Render, which translates by -centre and then scales,
            // taking Global.CentreScreen() as the screen point of the view origin. Changing either
            // side means changing the other.
            Vector2 pos = centre + (scrpos.AsVector2 - Global.CentreScreen()) / scale;
            int? retval = null;
            for (int i = 0; i < objects.Count; i++)
                if (objects[i].IsIn(pos))
                    retval = i;
            return retval;
        }

        public static void Render()
        {
            // First render main model
            effect.Projection = Global.projection;
            // XNA multiplies row vectors, so the translation is applied before the scale. An atlas
            // point at centre lands on the view origin, and other points move away from it by
            // scale times their offset.
            effect.View = Matrix.CreateTranslation(-centre.X, -centre.Y, 0) * Matrix.CreateScale(scale);
            // Restores textured mode, because RenderHovered leaves the effect in vertex-colour
            // mode after each frame that has a hover.
            effect.TextureEnabled = true;
            effect.VertexColorEnabled = false;
            // The pass is applied before main.Render, which is not given the effect, so the device
            // state set here is what that draw uses.
            effect.CurrentTechnique.Passes[0].Apply();
            main.Render();

            // Drawn after the atlas so the outline sits on top. It reuses the View and Projection
            // just set, so calling it on its own would use whatever view was set last.
            RenderHovered();
        }

        /// <summary>
        /// Draws a white outline around the hovered region's rectangle in atlas pixel coordinates,
        /// which the current view maps onto the matching area of the drawn atlas. It does nothing
        /// when no region is hovered.
        /// </summary>
        public static void RenderHovered()
        {
            if (!hoverobj.HasValue) return;
            effect.TextureEnabled = false;
            effect.VertexColorEnabled = true;
            // Must be applied after the flags change, so that untextured, vertex-coloured drawing
            // takes effect for the lines.
            effect.CurrentTechnique.Passes[0].Apply();
            // Render the last object in the list that we're hovering over
            TexObject hovered = objects[hoverobj.Value];
            // Top, right, bottom, left, then back to top to finish
            VertexPositionColor[] v = new VertexPositionColor[5];
            v[0] = new VertexPositionColor(new Vector3(hovered.rect.Left, hovered.rect.Top, 0), Color.White);
            v[1] = new VertexPositionColor(new Vector3(hovered.rect.Right, hovered.rect.Top, 0), Color.White);
            v[2] = new VertexPositionColor(new Vector3(hovered.rect.Right, hovered.rect.Bottom, 0), Color.White);
            v[3] = new VertexPositionColor(new Vector3(hovered.rect.Left, hovered.rect.Bottom, 0), Color.White);
            v[4] = new VertexPositionColor(new Vector3(hovered.rect.Left, hovered.rect.Top, 0), Color.White);
            // Five vertices drawn as a line strip give four connected segments. The fifth vertex
            // repeats the first, which closes the rectangle.
            Global.graphics.GraphicsDevice.DrawUserPrimitives(PrimitiveType.LineStrip, v, 0, 4);
        }
    }
}
