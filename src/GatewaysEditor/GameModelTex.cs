/*
 * Keeps a growable-to-capacity list of axis-aligned textured quads in fixed arrays, each quad
 * tagged with a group id, and supports adding, deleting, reordering, hit-testing, drawing and
 * binary save/load. Quads are drawn in array order, so moving a quad earlier or later changes what
 * it is drawn over. Reordering shifts only the vertices and group ids, because every quad's six
 * indices follow the same pattern relative to its slot. BuildGroupList produces the ordered list
 * of touching groups that ChangeLayer expects as input. Texture-name queries go through TexSelect
 * by sampling the centre of a quad's texture coordinates.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.IO;

namespace GatewaysEditor
{
    /// <summary>
    /// Quad slot k owns vertices 4k to 4k+3, indices 6k to 6k+5 and groupids[k], so a vertex
    /// position divided by 4 or an index count divided by 6 gives the quad number.
    /// </summary>
    class GameModelTex
    {
        /// <summary>
        /// Four vertices per quad in the order top-left, top-right, bottom-left, bottom-right;
        /// GetObjBound and Intersect rely on vertex 0 and vertex 3 being the opposite corners.
        /// </summary>
        protected VertexPositionTexture[] vertices;
        protected short[] indices;
        /// <summary>
        /// Number of vertices in use; each quad adds four, and slots past this count are ignored by
        /// drawing, saving and every loop that bounds itself by vert.
        /// </summary>
        protected int vert;
        /// <summary>
        /// Number of indices in use; each quad adds six, and index / 3 is the triangle count passed
        /// to the draw call.
        /// </summary>
        protected int index;

        protected uint[] groupids; //one per rect, not per vertex

        public GameModelTex(int maxpoly)
        {
            CreateArrays(maxpoly);
        }

        public GameModelTex(BinaryReader reader, int maxpoly)
        {
            Load(reader, maxpoly);
        }

        /// <summary>
        /// Builds a one-quad model whose texture rectangle is axis-aligned: the top-right and
        /// bottom-left UVs are assembled from the X of one corner and the Y of the other, and the
        /// group id is 0.
        /// </summary>
        public GameModelTex(Vector2 tlpos, Vector2 brpos, Vector2 tltex, Vector2 brtex)
        {
            CreateArrays(2);
            CreateRect(tlpos, brpos, tltex, new Vector2(brtex.X, tltex.Y), new Vector2(tltex.X, brtex.Y), brtex, 0, false);
        }

        /// <summary>
        /// Allocates new arrays rather than sharing them, so later edits to either model leave the
        /// other unchanged.
        /// </summary>
        public GameModelTex(GameModelTex from)
        {
            vertices = new VertexPositionTexture[from.vertices.Length];
            Array.Copy(from.vertices, vertices, vertices.Length);

            indices = new short[from.indices.Length];
            Array.Copy(from.indices, indices, indices.Length);

            groupids = new uint[from.groupids.Length];
            Array.Copy(from.groupids, groupids, groupids.Length);

            vert = from.vert;
            index = from.index;
        }
       
        /// <summary>
        /// tex0 to tex3 go to the top-left, top-right, bottom-left and bottom-right corners in that
        /// order. The quad becomes two triangles, (0,1,2) and (2,1,3), relative to its first
        /// vertex.
        /// </summary>
        public void CreateRect(Vector2 tlpos, Vector2 brpos, Vector2 tex0, Vector2 tex1, 
                                Vector2 tex2, Vector2 tex3, uint groupid, bool pushtoback)
        {
            // A full model returns without adding anything and without any signal to the caller.
            if (vert == vertices.Length)
            {
                return;
            }
            
            // This runs before index is advanced, so index / 6 is the new quad's slot number.
            groupids[index / 6] = groupid;

            indices[index++] = (short)(vert);
            indices[index++] = (short)(vert + 1);
            indices[index++] = (short)(vert + 2);
            indices[index++] = (short)(vert + 2);
            indices[index++] = (short)(vert + 1);
            indices[index++] = (short)(vert + 3);

            vertices[vert++] = new VertexPositionTexture(new Vector3(tlpos.X, tlpos.Y, 0), tex0);
            vertices[vert++] = new VertexPositionTexture(new Vector3(brpos.X, tlpos.Y, 0), tex1);
            vertices[vert++] = new VertexPositionTexture(new Vector3(tlpos.X, brpos.Y, 0), tex2);
            vertices[vert++] = new VertexPositionTexture(new Vector3(brpos.X, brpos.Y, 0), tex3);

            // Moving the new quad to slot 0 makes it draw first, underneath every existing quad.
            if (pushtoback)
            {
                MovePoly(vert - 4, 0);
            }
        }

        public bool DeleteGroup(uint deletegroup)
        {
            bool ret = false;
            // The bound vert / 4 is re-evaluated each pass, so it shrinks as quads are deleted.
            for (int i = 0; i < vert / 4; i++)
            {
                if (groupids[i] == deletegroup)
                {
                    // After a deletion the next quad slides into slot i, so i is stepped back to
                    // examine that slot again.
                    Delete(i-- * 4);
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Closes the gap by shifting every later quad down one slot. The indices stay as they are,
        /// since slot k's indices are the same whichever quad sits there, and only the last six are
        /// dropped from the count.
        /// </summary>
        private void Delete(int deletevert)
        {
            vert -= 4;
            index -= 6;
            for (int i = deletevert / 4; i < vert / 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    vertices[i * 4 + j] = vertices[(i + 1) * 4 + j];
                }
                groupids[i] = groupids[i + 1];
            }
        }

        /// <summary>
        /// Removes each quad whose sampled texture is named "concrete" or "metal"; i is stepped
        /// back by four after a deletion so the quad that slid into slot i is examined too.
        /// </summary>
        public void DeleteEdges()
        {
            for (int i = 0; i < vert; i += 4)
            {
                string texname = GetTexName(i);
                if (texname == "concrete" || texname == "metal")
                {
                    Delete(i);
                    i -= 4;
                }
            }
        }

        public void MoveEdgeBack(uint group)
        {
            List<uint> grouplist = new List<uint>();
            BuildGroupList(grouplist, group);

            int moveback = 0;
            // Counts how many quads at the end of the array, the ones drawn last, belong to the
            // group; the scan stops at the first quad from the end that belongs to another group.
            for (int k = vert - 4; k >= 0 && groupids[k / 4] == group; k -= 4)
            {
                moveback++;
            }

            // Each pass takes the current last quad and moves it to just after the nearest earlier
            // overlapping quad textured "wall" or "behindedge", so it is drawn directly above that
            // quad.
            while (moveback-- > 0)
            {
                for (int i = vert - 8; i >= 0; i -= 4)
                {
                    if (Intersect(i, vert - 4))
                    {
                        string texname = GetTexName(i);
                        if (texname == "wall" || texname == "behindedge")
                        {
                            MovePoly(vert - 4, i + 4);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// p is a quad's first vertex. The centre of its UV rectangle is scaled by
        /// TexSelect.TexSize into the integer coordinates GetTexAtCoords takes, and null comes back
        /// when no texture is found there.
        /// </summary>
        string GetTexName(int p)
        {
            float x = (vertices[p].TextureCoordinate.X + vertices[p + 3].TextureCoordinate.X) / 2;
            float y = (vertices[p].TextureCoordinate.Y + vertices[p + 3].TextureCoordinate.Y) / 2;
            TexObject texrect = TexSelect.GetTexAtCoords((int)(x * TexSelect.TexSize), (int)(y * TexSelect.TexSize));
            if (texrect != null)
            {
                return texrect.name;
            }
            return null;
        }

 
        /// <summary>
        /// Returns false when no quad carries the group. Otherwise it merges into the list every
        /// group that has a quad overlapping one of the group's quads, keeping them in draw order.
        /// For quads with groups [5,7,5,9] that all touch group 5, this gives [5,7,9]: the second 5
        /// is already present, so insertat only moves past it.
        /// </summary>
        public bool BuildGroupList(List<uint> list, uint group)
        {
            int insertat = 0;
            bool found = false;
            for (int i = 0; i < vert; i += 4)
            {
                if (groupids[i / 4] == group)
                {
                    found = true;
                }
            }
            if (!found)
            {
                return false;
            }
            for (int i = 0; i < vert; i += 4)
            {
                bool touchesgroup = false;
                for (int j = 0; j < vert; j += 4)
                {
                    // Intersect uses strict inequalities, so the group's own quads are included
                    // only when they have non-zero area, and quads that merely share an edge do
                    // not count as touching.
                    if (groupids[j / 4] == group && Intersect(i, j))
                    {
                        touchesgroup = true;
                    }
                }
                if (touchesgroup)
                {
                    uint newgroup = groupids[i / 4];
                    int find = list.IndexOf(newgroup);
                    if (find != -1)
                    {
                        if (insertat <= find)
                        {
                            insertat = find + 1;
                        }
                    }
                    else
                    {
                        list.Insert(insertat++, newgroup);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Swaps the group's draw order with its neighbour in a list built by BuildGroupList. It
        /// returns false when the group is already at that end of the list.
        /// </summary>
        public bool ChangeLayer(List<uint> list, uint group, bool behind)
        {
            int pos = list.IndexOf(group);
            uint movegroup; 
            if (behind)
            {
                if (pos == 0)
                {
                    return false;
                }
                movegroup = list[pos - 1];
            }
            else
            {
                if (pos == list.Count - 1)
                {
                    return false;
                }
                movegroup = list[pos + 1];
            }          

            if (behind)
            {
                // Scanning forward, the first quad of the neighbour group becomes the target. Each
                // later quad of this group is moved there and the target advances by one slot, so
                // those quads end up just before the neighbour. Quads of this group found before
                // the target is set stay where they are.
                int target = -1;
                for (int i = 0; i < vert; i += 4)
                {
                    if (groupids[i / 4] == movegroup && target == -1)
                    {
                        target = i;
                    }
                    if (groupids[i / 4] == group && target != -1)
                    {
                        MovePoly(i, target);
                        target += 4;
                    }
                }
            }
            else
            {
                int target = -1;
                // This mirrors the behind case, scanning from the end. The neighbour's last quad
                // becomes the target, and earlier quads of this group are moved into its place,
                // stepping the target back one slot each time.
                for (int i = vert - 4; i >= 0; i -= 4)
                {
                    if (groupids[i / 4] == movegroup && target == -1)
                    {
                        target = i;
                    }
                    if (groupids[i / 4] == group && target != -1)
                    {
                        MovePoly(i, target);
                        target -= 4;
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// from and to are first-vertex positions of quad slots. The quads in between shift by one
        /// slot toward from, and the moved quad lands at to, so draw order is rotated without
        /// touching the indices.
        /// </summary>
        void MovePoly(int from, int to)
        {
            VertexPositionTexture[] move = new VertexPositionTexture[4];
            short[] indmove = new short[6];
            for (int i = 0; i < 4; i++)
            {
                move[i] = vertices[from + i];
            }
            for (int i = 0; i < 6; i++)
            {
                indmove[i] = indices[(from / 4) * 6 + i];
            }
            uint groupmove = groupids[from / 4];

            if (from > to)
            {
                for (int i = from / 4; i > to / 4; i--)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        vertices[i * 4 + j] = vertices[(i - 1) * 4 + j];
                    }
                    groupids[i] = groupids[i - 1];
                }
            }
            else
            {
                for (int i = from / 4; i < to / 4; i++)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        vertices[i * 4 + j] = vertices[(i + 1) * 4 + j];
                    }
                    groupids[i] = groupids[i + 1];
                }
            }

            for (int j = 0; j < 4; j++)
            {
                vertices[to + j] = move[j];
            }
            groupids[to/4] = groupmove;
        }
        
        /// <summary>
        /// Takes vertex 0 and vertex 3 of each quad as its corners and reports whether the
        /// interiors overlap. Quads that only share an edge do not count.
        /// </summary>
        bool Intersect(int v0, int v1)
        {
            Vector2 tl0, br0, tl1, br1;
            GetObjBound(v0, out tl0, out br0);
            GetObjBound(v1, out tl1, out br1);
            return tl0.X < br1.X && br0.X > tl1.X && tl0.Y < br1.Y && br0.Y > tl1.Y;
        }
               
        public uint HitObject(Vector2 pos)
        {
            // Searching from the last quad finds the topmost quad under the point. The test is
            // half-open, so a point on the right or bottom edge does not hit.
            for (int i = vert - 4; i >= 0; i -= 4)
            {
                if (pos.X >= vertices[i].Position.X && pos.X < vertices[i+1].Position.X && pos.Y >= vertices[i].Position.Y && pos.Y < vertices[i+2].Position.Y)
                {
                    return groupids[i / 4];
                }
            }
            return 0; //can assume id = 0 => ignore this
        }

        /// <summary>
        /// Merges the bounds of every quad in the group through Global.Extend. It returns false,
        /// with both corners at zero, when no quad has that id.
        /// </summary>
        public bool GetGroupBound(uint groupid, out Vector2 tl, out Vector2 br)
        {
            bool ret = false;
            tl = br = Vector2.Zero;
            for (int i = 0; i < vert; i += 4)
            {
                if (groupids[i / 4] == groupid)
                {
                    if (ret)
                    {
                        Vector2 extl, exbr;
                        GetObjBound(i, out extl, out exbr);
                        Global.Extend(ref tl, ref br, extl, exbr);
                    }
                    else
                    {
                        ret = true;
                        GetObjBound(i, out tl, out br);
                    }
                }
            }
            return ret;
        }

        public uint GetLargestGroupId()
        {
            // Returns 0 for an empty model.
            uint ret = 0;
            for (int i = 0; i < vert / 4; i++)
            {
                if (groupids[i] > ret)
                {
                    ret = groupids[i];
                }
            }
            return ret;
        }

        /// <summary>
        /// Every vertex whose UV lies inside the inclusive rectangle from (fromx, fromy) with size
        /// w by h is offset by the same amount. For example, with from (0.25, 0) and to (0.5, 0), a
        /// UV of (0.3, 0.1) becomes (0.55, 0.1).
        /// </summary>
        public void TextureSwap(float fromx, float fromy, float tox, float toy, float w, float h)
        {
            for (int i = 0; i < vertices.Length; i++)
            {
                if (vertices[i].TextureCoordinate.X >= fromx && vertices[i].TextureCoordinate.Y >= fromy && 
                            vertices[i].TextureCoordinate.X <= fromx + w && vertices[i].TextureCoordinate.Y <= fromy + h)
                {
                    vertices[i].TextureCoordinate.X += tox - fromx;
                    vertices[i].TextureCoordinate.Y += toy - fromy;
                }
            }
        }

        /// <summary>
        /// Reports whether any quad overlapping the area shows the named texture. For each
        /// overlapping quad, the texture is sampled at the centre of the part of its UV rectangle
        /// that lies inside the area, not at the centre of the whole quad.
        /// </summary>
        public bool IsTypeAtPos(Vector2 tl, Vector2 br, string type)
        {
            for (int j = 0; j < vert; j += 4)
            {
                Vector3 vertstl = vertices[j].Position;
                Vector3 vertsbr = vertices[j + 3].Position;
                Vector2 texstl = vertices[j].TextureCoordinate;
                Vector2 texsbr = vertices[j + 3].TextureCoordinate;
                if (br.X > vertstl.X && tl.X < vertsbr.X && br.Y > vertstl.Y && tl.Y < vertsbr.Y)
                {
                    //need to chop this rect down in size
                    if (tl.X > vertstl.X)
                    {
                        // Moves the UV corner in proportion to how far the area edge cuts into the
                        // quad. For a quad spanning X 0 to 100 with U 0 to 0.5, an area starting
                        // at X 50 adds 0.5 * 50 / 100 = 0.25 to U.
                        texstl += (vertices[j + 1].TextureCoordinate - vertices[j].TextureCoordinate) * (tl.X - vertstl.X) / (vertsbr.X - vertstl.X);
                    }
                    if (tl.Y > vertstl.Y)
                    {
                        texstl += (vertices[j + 2].TextureCoordinate - vertices[j].TextureCoordinate) * (tl.Y - vertstl.Y) / (vertsbr.Y - vertstl.Y);
                    }
                    if (br.X < vertsbr.X)
                    {
                        texsbr -= (vertices[j + 1].TextureCoordinate - vertices[j].TextureCoordinate) * (vertsbr.X - br.X) / (vertsbr.X - vertstl.X);
                    }
                    if (br.Y < vertsbr.Y)
                    {
                        texsbr -= (vertices[j + 2].TextureCoordinate - vertices[j].TextureCoordinate) * (vertsbr.Y - br.Y) / (vertsbr.Y - vertstl.Y);
                    }
               
                    float x = (texstl.X + texsbr.X) / 2;
                    float y = (texstl.Y + texsbr.Y) / 2;
                    TexObject texrect = TexSelect.GetTexAtCoords((int)(x * TexSelect.TexSize), (int)(y * TexSelect.TexSize));
                    if (texrect != null && texrect.name == type)
                    {
                        return true;
                    }
                }

            }
            return false;
        }

        /// <summary>
        /// Reads the corners from vertex first and vertex first + 3, so first must be the start of
        /// a quad.
        /// </summary>
        public void GetObjBound(int first, out Vector2 tl, out Vector2 br)
        {
            tl.X = vertices[first].Position.X; tl.Y = vertices[first].Position.Y;
            br.X = vertices[first + 3].Position.X; br.Y = vertices[first + 3].Position.Y;
        }
        
        //RENDER
        public void Render()
        {
            // Skips the draw call when there is nothing to draw.
            if (vert == 0)
            {
                return;
            }
            Global.graphics.GraphicsDevice.DrawUserIndexedPrimitives<VertexPositionTexture>(PrimitiveType.TriangleList,
                vertices, 0, vert, indices, 0, index / 3);
        }

        /// <summary>
        /// Writes the vertex count, then X, Y, U and V as floats for each vertex (Z is not stored),
        /// then the index count and the indices, then the quad count index / 6 and one group id per
        /// quad. Load reads the same layout.
        /// </summary>
        public void Save(BinaryWriter writer)
        {
            writer.Write(vert);
            for (int i = 0; i < vert; i++)
            {
                writer.Write(vertices[i].Position.X);
                writer.Write(vertices[i].Position.Y);
                writer.Write(vertices[i].TextureCoordinate.X);
                writer.Write(vertices[i].TextureCoordinate.Y);
            }

            //Write Indices and groups
            writer.Write(index); 
            for (int i = 0; i < index; i++)
            {
                writer.Write(indices[i]);
            }

            writer.Write(index / 6);
            for (int i = 0; i < index / 6; i++)
            {
                writer.Write(groupids[i]);
            }
        }

        /// <summary>
        /// Recreates the arrays at the given capacity, so the stored counts must fit within
        /// maxpoly. The reader is left just past this mesh's data.
        /// </summary>
        public void Load(BinaryReader reader, int maxpoly)  //will only read one mesh
        {
            CreateArrays(maxpoly);

            vert = reader.ReadInt32();
            
            for (int i = 0; i < vert; ++i)
            {
                float x = reader.ReadSingle();
                float y = reader.ReadSingle();
                float u = reader.ReadSingle();
                float v = reader.ReadSingle(); 
                
                vertices[i].Position = new Vector3(x, y, 0);
                vertices[i].TextureCoordinate = new Vector2(u, v);
            }

            index = reader.ReadInt32();
            for (int i = 0; i < index; i++)
            {
                indices[i] = reader.ReadInt16();
            }

            int groupcount = reader.ReadInt32();
            for (int i = 0; i < groupcount; i++)
            {
                groupids[i] = reader.ReadUInt32();
            }
        }

        /// <summary>
        /// maxpoly counts triangles, two per quad. For example, maxpoly 2 gives 4 vertices, 6
        /// indices and 1 group slot, which is exactly one quad.
        /// </summary>
        void CreateArrays(int maxpoly)
        {
            vertices = new VertexPositionTexture[maxpoly * 2];
            indices = new short[maxpoly * 3];
            groupids = new uint[maxpoly/2];
            Clear();
        }

        /// <summary>
        /// Only the counts are reset; old array contents stay but are ignored until they are
        /// overwritten.
        /// </summary>
        public void Clear()
        {
            vert = 0;
            index = 0;
        }

    }

}
