/*
 * Appends one axis-aligned textured quad to vertex and index arrays owned by the caller, advancing
 * the caller's counters through ref parameters.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace GatewaysEditor
{
    static class PolyBits
    {
        /// <summary>
        /// Uses the corner order top-left, top-right, bottom-left, bottom-right and the triangles
        /// (0,1,2) and (2,1,3). It does no capacity check, so the caller must leave room for four
        /// vertices and six indices.
        /// </summary>
        public static void CreateRect(ref VertexPositionTexture[] vertices, ref int vert, ref short[] indices, ref int index,
                                        Vector2 tlpos, Vector2 brpos, Vector2 tltex, Vector2 brtex)
        {
            indices[index++] = (short)(vert);
            indices[index++] = (short)(vert + 1);
            indices[index++] = (short)(vert + 2);
            indices[index++] = (short)(vert + 2);
            indices[index++] = (short)(vert + 1);
            indices[index++] = (short)(vert + 3);

            vertices[vert++] = new VertexPositionTexture(new Vector3(tlpos.X, tlpos.Y, 0), new Vector2(tltex.X, tltex.Y));
            vertices[vert++] = new VertexPositionTexture(new Vector3(brpos.X, tlpos.Y, 0), new Vector2(brtex.X, tltex.Y));
            vertices[vert++] = new VertexPositionTexture(new Vector3(tlpos.X, brpos.Y, 0), new Vector2(tltex.X, brtex.Y));
            vertices[vert++] = new VertexPositionTexture(new Vector3(brpos.X, brpos.Y, 0), new Vector2(brtex.X, brtex.Y));
        }
    }
}
