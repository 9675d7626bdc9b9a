/*
 * Builds the textured boundary edges for a map's walls. Process fills two sorted sets of edges,
 * one of horizontal runs and one of vertical runs, from the exposed sides of wall tiles. Each set
 * then lengthens its edges' ends and spawns crossing edges in the other set. Last, each edge is
 * passed to map.CreateEdge once. The sets depend on each other: extending one adds and changes
 * edges in the other, and links made with Edge.Above fix which edges are created first. Edge
 * ranges are in whole tiles and become 16.16 fixed point only at creation, and draws from
 * Global.rnd make the result vary between runs.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
namespace GatewaysEditor
{
    static class Edger
    {
        /// <summary>
        /// Shared by Process and the scan below; each Process call replaces both sets, so edges
        /// from an earlier map never carry over.
        /// </summary>
        static Edges horedges;
        static Edges veredges;
        /// <summary>
        /// The order of steps matters. Both sets must hold their initial runs before either is
        /// extended, because extension searches the other set for crossings and joins. Horizontal
        /// extension runs first, so the vertical pass also sees the vertical edges it spawned.
        /// Creation comes last, so every Above link exists before any edge is created.
        /// </summary>
        public static void Process(Map map, CollideMap collidemap)
        {
            horedges = new Edges(true);
            veredges = new Edges(false);
            FindInitialEdges(map, collidemap);
            horedges.ExtendEdges(map,veredges);
            veredges.ExtendEdges(map,horedges);
            horedges.CreateEdges(map);
            veredges.CreateEdges(map);
        }
        /// <summary>
        /// Visits tiles row by row, top to bottom, and left to right within a row. Each exposed
        /// side of a wall tile starts a run unless an earlier run already covers it. A right or
        /// left side makes a vertical edge at the tile's column, and a bottom or top side makes a
        /// horizontal edge at its row. upleft is true for left and top sides.
        /// </summary>
        static void FindInitialEdges(Map map, CollideMap collidemap)
        {
            for (int mv = 0; mv < Map.SIZE; mv++)
            {
                for (int mh = 0; mh < Map.SIZE; mh++)
                {
                    if (map.IsTypeAtPos(mh, mv, "wall"))
                    {
                        // A run is all metal or all non-metal; this flag is passed to IsWallType
                        // so a run stops where the wall kind changes.
                        bool metal = (collidemap.GetTile(mh,mv) == CollideMap.TileType.SolidNoGate);
                        if (!map.IsTypeAtPos(mh + 1, mv, "wall"))
                        {
                            // Runs grow downward or rightward from their first tile, so a later
                            // tile of the same run finds itself already covered here and adds
                            // nothing.
                            if (!veredges.Exists(mh, mv, false))
                            {
                                // For example, wall tiles at x 4, y 2..4, with no wall at x 5 and
                                // none at (4,5), stop the loop at mv2 = 5, giving the range 2..4.
                                // The starting tile always passes the test, so v1 is never below
                                // v0.
                                int mv2 = mv;
                                while (IsWallType(map, collidemap, mh, mv2, metal) &&
                                    !map.IsTypeAtPos(mh + 1,mv2, "wall"))
                                    mv2++;
                                veredges.Add(mh, mv, mv2 - 1, false,metal);
                            }
                        }
                        if (!map.IsTypeAtPos(mh - 1, mv, "wall"))
                        {
                            if (!veredges.Exists(mh, mv, true))
                            {
                                int mv2 = mv;
                                while (IsWallType(map, collidemap, mh, mv2, metal) && !map.IsTypeAtPos(mh - 1, mv2, "wall"))
                                    mv2++;
                                veredges.Add(mh, mv, mv2 - 1, true,metal);
                            }
                        }
                        if (!map.IsTypeAtPos(mh, mv + 1, "wall"))
                        {
                            if (!horedges.Exists(mv, mh, false))
                            {
                                int mh2 = mh;
                                while (IsWallType(map, collidemap, mh2, mv, metal) && !map.IsTypeAtPos(mh2, mv + 1, "wall"))
                                    mh2++;
                                horedges.Add(mv, mh, mh2 - 1, false,metal);
                            }
                        }
                        if (!map.IsTypeAtPos(mh, mv - 1, "wall"))
                        {
                            if (!horedges.Exists(mv, mh, true))
                            {
                                int mh2 = mh;
                                while (IsWallType(map, collidemap, mh2, mv, metal) && !map.IsTypeAtPos(mh2, mv - 1, "wall"))
                                    mh2++;
                                horedges.Add(mv, mh, mh2 - 1, true,metal);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// True only for a wall tile whose metal state (SolidNoGate in the collide map) equals the
        /// given flag; any non-wall tile gives false.
        /// </summary>
        static bool IsWallType(Map map, CollideMap collidemap, int x, int y, bool metal)
        {
            if (map.IsTypeAtPos(x, y, "wall"))
            {
                if (metal && collidemap.GetTile(x, y) == CollideMap.TileType.SolidNoGate)
                    return true;
                if (!metal && collidemap.GetTile(x, y) != CollideMap.TileType.SolidNoGate)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// One orientation's edges, kept sorted by CompareTo after each insert. FindIntersection
        /// and the neighbour checks in ExtendEdge depend on that order. Methods that take
        /// otheredges work against the other orientation's set.
        /// </summary>
        class Edges
        {
            bool hor;
            List<Edge> edges = new List<Edge>();
            /// <summary>
            /// Gap in tiles used three ways: a collinear edge this close is joined, an edge segment
            /// is split by a spawned crossing for about each such stretch of its length, and
            /// MatchEdge searches this far for candidates.
            /// </summary>
            const int JOIN_EXTEND = 20;
            /// <summary>
            /// A run along row or column position covering tiles v0..v1 inclusive. basic marks runs
            /// from the initial scan, as opposed to spawned ones. abovethis holds the
            /// other-orientation edges that must be created before this one.
            /// </summary>
            [System.Diagnostics.DebuggerDisplay("{position} - ({v0}, {v1})")]
            class Edge : IComparable<Edge>
            {
                public bool metal;
                public bool upleft;
                public bool basic;
                public List<Edge> abovethis;
                public List<Edge> belowthis;
                public int position;
                public int v0;
                public int v1;
                /// <summary>
                /// When set, that end is pulled in by half a tile (32768 in 16.16) at creation.
                /// </summary>
                public bool half0;
                public bool half1;
                /// <summary>
                /// creating stops recursion when Above links form a loop, and created ensures
                /// map.CreateEdge is called once per edge.
                /// </summary>
                bool creating;
                bool created;
                public Edge(int position, int v0, bool half0, int v1, bool half1, bool upleft, bool metal, bool basic)
                {
                    this.position = position;
                    this.v0 = v0;
                    this.v1 = v1;
                    this.half0 = half0;
                    this.half1 = half1;
                    this.upleft = upleft;
                    this.basic = basic;
                    this.metal = metal;
                    abovethis = new List<Edge>();
                    belowthis = new List<Edge>();
                    creating = false;
                    created = false;
                }
                /// <summary>
                /// Matches only an edge on the same line, facing the same way, whose range includes
                /// value.
                /// </summary>
                public bool IsIn(int position, int value, bool upleft)
                {
                    return position == this.position && upleft == this.upleft && value >= v0 && value <= v1;
                }
                /// <summary>
                /// Makes this edge a prerequisite of edge: creating edge first creates this one.
                /// </summary>
                public void Above(Edge edge)
                {
                    belowthis.Add(edge);
                    edge.abovethis.Add(this);
                }
                /// <summary>
                /// Every Above link joins edges of different orientations, so the prerequisites are
                /// created with !hor. Metal edges take the metal texture and all others concrete.
                /// </summary>
                public void CreateEdge(Map map, bool hor)
                {
                    if (creating || created)
                        return;
                    creating = true;
                    for (int i = 0; i < abovethis.Count; i++)
                        abovethis[i].CreateEdge(map, !hor);
                    TexObject tex;
                    if (metal)
                        tex = TexSelect.metal;
                    else
                        tex = TexSelect.concrete;
                    Vector start,end;
                    if (hor)
                    {
                        // For example, a horizontal edge at position 7 over tiles 3..5 runs from
                        // (196608, 458752) to (393215, 458752), the last fixed unit of tile 5;
                        // half0 moves the start to x 229376.
                        start = new Vector(v0 << 16, position << 16);
                        end = new Vector((v1 << 16) + 65535, position << 16);
                        if (half0)
                        {
                            if (upleft)
                                start.x += 32768;
                            else
                                start.x += 32768;
                        }
                        if (half1)
                        {
                            if (upleft)
                                end.x -= 32768;
                            else
                                end.x -= 32768;
                        }
                        // Quarter-turn rotation by face: horizontal up/left 0, down/right 2,
                        // vertical up/left 3, down/right 1.
                        if (upleft)
                            tex.opts.rotate = (0);
                        else
                            tex.opts.rotate = (2);
                    }
                    else
                    {
                        start = new Vector(position << 16, v0 << 16);
                        end = new Vector(position << 16, (v1 << 16) + 65535);
                        if (half0)
                        {
                            if (upleft)
                                start.y += 32768;
                            else
                                start.y += 32768;
                        }
                        if (half1)
                        {
                            if (upleft)
                                end.y -= 32768;
                            else
                                end.y -= 32768;
                        }
                        if (upleft)
                            tex.opts.rotate = (3);
                        else
                            tex.opts.rotate = (1);
                    }
                    map.CreateEdge(tex, start, end);
                    created = true;
                }


                /// <summary>
                /// Orders by line first, then start, so collinear edges sit next to each other in
                /// start order.
                /// </summary>
                public int CompareTo(Edge other)
                {
                    int res = position.CompareTo(other.position);
                    if (res != 0)
                        return res;
                    return v0.CompareTo(other.v0);
                }
            }

            public Edges(bool hor)
            {
                this.hor = hor;
            }
            /// <summary>
            /// Linear scan; used only during the initial scan to avoid duplicate runs.
            /// </summary>
            public bool Exists(int position, int value, bool upleft)
            {
                for (int i = 0; i < edges.Count; i++)
                {
                    if(edges[i].IsIn(position,value,upleft))
                        return true;
                }
                return false;
            }
            /// <summary>
            /// Initial runs are full tiles at both ends and marked basic; sorting right away keeps
            /// every index lookup valid.
            /// </summary>
            public void Add(int position, int v0, int v1, bool upleft, bool metal)
            {
                edges.Add(new Edge(position, v0, false, v1, false, upleft, metal,true));
                edges.Sort();
            }
            /// <summary>
            /// Resets flips and scale on both shared textures before creating, since CreateEdge
            /// only sets rotation.
            /// </summary>
            public void CreateEdges(Map map)
            {
                TexSelect.concrete.opts.fliphor = false;
                TexSelect.concrete.opts.flipver = false;
                TexSelect.concrete.opts.scale = new Vector(1 << 16, 1 << 16);
                TexSelect.metal.opts.fliphor = false;
                TexSelect.metal.opts.flipver = false;
                TexSelect.metal.opts.scale = new Vector(1 << 16, 1 << 16);
                for (int curedge = 0; curedge < edges.Count; curedge++)
                {
                    edges[curedge].CreateEdge(map, hor);
                }
            }
            /// <summary>
            /// Handles only edges still marked basic. Spawning inserts into both sets and reorders
            /// this list, so after each change curedge is looked up again from the current edge,
            /// and the loop still reaches edges inserted later. Metal runs only get crossing edges;
            /// their ends are never extended and they stay basic.
            /// </summary>
            public void ExtendEdges(Map map, Edges otheredges)
            {
                for (int curedge = 0; curedge < edges.Count; curedge++)
                {
                    Edge current = edges[curedge];
                    if (edges[curedge].basic)
                    {
                        if (edges[curedge].metal)
                        {
                            EdgesFromEdge(map, otheredges, current);
                            curedge = edges.IndexOf(current);
                        }
                        else
                        {
                        // The tile just before the start, on the same line, is wall, so the wall
                        // goes on past the start of this run.
                        if ((hor && map.IsTypeAtPos(edges[curedge].v0 - 1, edges[curedge].position, "wall"))
                            || (!hor && map.IsTypeAtPos(edges[curedge].position, edges[curedge].v0 - 1, "wall")))
                        {
                            bool matched = false;
                            // On a coin toss, a basic non-metal edge of the other set on the
                            // column or row just before v0 is extended toward this line instead.
                            // That edge must start one tile past this line or end one tile before
                            // it.
                            if (Global.rnd.Next(2) == 0)
                            {
                                for (int matchcheck = 0; matchcheck < otheredges.edges.Count && !matched; matchcheck++)
                                {
                                    if(otheredges.edges[matchcheck].basic && !otheredges.edges[matchcheck].metal)
                                    {
                                        Edge match = otheredges.edges[matchcheck];
                                        if (otheredges.edges[matchcheck].position == edges[curedge].v0 - 1 && otheredges.edges[matchcheck].v0 == edges[curedge].position + 1)
                                        {
                                            otheredges.ExtendEdge(map, this, matchcheck, true);
                                            otheredges.EdgesFromEdge(map, this, match);
                                            matched = true;
                                        }
                                        else if (otheredges.edges[matchcheck].position == edges[curedge].v0 - 1 && otheredges.edges[matchcheck].v1 == edges[curedge].position - 1)
                                        {
                                            otheredges.ExtendEdge(map, this, matchcheck, false);
                                            otheredges.EdgesFromEdge(map, this, match);
                                            matched = true;
                                        }

                                    }
                                }
                            }
                            // With no partner extended, this edge's own start is extended.
                            if(!matched)
                                ExtendEdge(map, otheredges, curedge, true);
                            curedge = edges.IndexOf(current);
                        }
                        // Same as above for the tile just past v1, extending the end.
                        if ((hor && map.IsTypeAtPos(edges[curedge].v1 + 1, edges[curedge].position, "wall"))
                            || (!hor && map.IsTypeAtPos(edges[curedge].position, edges[curedge].v1 + 1, "wall")))
                        {
                            bool matched = false;
                            if (Global.rnd.Next(2) == 0)
                            {
                                for (int matchcheck = 0; matchcheck < otheredges.edges.Count && !matched; matchcheck++)
                                {
                                    if(otheredges.edges[matchcheck].basic && !otheredges.edges[matchcheck].metal)
                                    {
                                        Edge match = otheredges.edges[matchcheck];
                                        if (otheredges.edges[matchcheck].position == edges[curedge].v1 + 1 && otheredges.edges[matchcheck].v0 == edges[curedge].position + 1)
                                        {
                                            otheredges.ExtendEdge(map, this, matchcheck, true);
                                            otheredges.EdgesFromEdge(map, this, match);
                                            matched = true;
                                        }
                                        else if (otheredges.edges[matchcheck].position == edges[curedge].v1 + 1 && otheredges.edges[matchcheck].v1 == edges[curedge].position - 1)
                                        {
                                            otheredges.ExtendEdge(map, this, matchcheck, false);
                                            otheredges.EdgesFromEdge(map, this, match);
                                            matched = true;
                                        }
                                    }
                                }
                            }
                            if(!matched)
                                ExtendEdge(map, otheredges, curedge, false);
                            curedge = edges.IndexOf(current);
                        }
                        // Crossing edges are added after both ends have settled, and clearing
                        // basic keeps the edge from being handled again.
                        EdgesFromEdge(map, otheredges, current);
                        curedge = edges.IndexOf(current);
                        edges[curedge].basic = false;
                        }
                    }
                }
            }
            /// <summary>
            /// Splits an edge's interior with spawned edges of the other orientation, one segment
            /// at a time. Each segment runs from v0 to the next existing crossing or the edge's
            /// end. Each spawned edge is a prerequisite's dependant of this edge and extends away
            /// from this edge's face.
            /// </summary>
            void EdgesFromEdge(Map map, Edges otheredges, Edge edge)
            {
                for (int v0 = edge.v0 + 1; v0 < edge.v1; )
                {
                    // FindIntersection with upleft false gives the nearest other-orientation edge
                    // past v0 that spans this edge's line.
                    Edge inter = otheredges.FindIntersection(edge.position, v0, false);
                    int limit = edge.v1;
                    if (inter != null && inter.position < edge.v1)
                        limit = inter.position;
                    int dist = limit - v0;
                    // For example, edge 0..50 with no crossings: v0 = 1, dist 49, cnt 2, crosspos
                    // 1 + 49 / 3 = 17, jittered by -6..6. Without jitter the next v0 is 18, dist
                    // 32, cnt 1, crosspos 34; then v0 = 35, dist 15, cnt 0, and the loop stops.
                    int cnt = dist / JOIN_EXTEND;
                    if (cnt == 0)
                        break;
                    int crosspos = v0 + dist / (cnt + 1);
                    crosspos += Global.rnd.Next(13) - 6;
                    Edge newedge = otheredges.SpawnNewEdge(map, this, crosspos, edge.position, Global.rnd.Next(2) == 0, !edge.upleft, edge.upleft);
                    edge.Above(newedge);
                    v0 = crosspos + 1;
                }

            }
            /// <summary>
            /// Lengthens one end of edges[edge]: the start when upleft is true, otherwise the end.
            /// It joins a nearby crossing or collinear edge if one is close enough. Otherwise it
            /// moves the end a few tiles and spawns a crossing edge there, which itself extends
            /// both ways, so calls recurse between the two sets until every new end joins
            /// something.
            /// </summary>
            void ExtendEdge(Map map, Edges otheredges, int edge, bool upleft)
            {
                if (upleft)
                {
                    // The nearest other-orientation edge before v0 that spans this line.
                    Edge inter = otheredges.FindIntersection(edges[edge].position, edges[edge].v0, upleft);
                    int? matched = null;
                    bool half0 = true;
                    if(inter !=  null)
                        matched = inter.position;
                    // The previous edge in sort order on the same line wins if it is at least as
                    // close; joining it means a full-tile end.
                    if (edge > 0 && edges[edge - 1].position == edges[edge].position)
                    {
                        if ((matched == null) || (edges[edge - 1].v1 >= matched))
                        {
                            matched = edges[edge - 1].v1;
                            half0 = false;
                        }
                    }
                    // Caps how far a new end may move: 16 tiles, or less when a join target is
                    // nearer.
                    int mindist = 16;
                    if (matched != null && edges[edge].v0 - matched.Value < 16)
                        mindist = edges[edge].v0 - matched.Value;
                    // A collinear edge joins within JOIN_EXTEND tiles. A crossing joins within a
                    // random 8..22 tiles.
                    if (matched != null &&
                        ((!half0 && edges[edge].v0 - matched.Value <= JOIN_EXTEND) ||
                         ( half0 && edges[edge].v0 - matched.Value <= 8 + Global.rnd.Next(15))))
                    {
                        if (half0)
                        {
                            // Against a down/right-facing crossing, the start moves one tile past
                            // it. Against an up/left-facing one, it starts on the crossing's tile
                            // with a half-tile offset and is created after that crossing.
                            edges[edge].v0 = matched.Value;
                            if (!inter.upleft)
                                edges[edge].v0++;
                            else
                            {

                                edges[edge].half0 = true;
                                inter.Above(edges[edge]);
                            }
                        }
                        else
                        {
                            // The two collinear edges become contiguous, previous v1 then this v0,
                            // with full-tile ends at the seam.
                            edges[edge - 1].half1 = false;
                            edges[edge].v0 = matched.Value + 1;
                            edges[edge].half0 = false;
                        }
                        return;
                    }
                    bool newupleft;
                    // Looks for an other-orientation edge 4 to mindist-1 tiles back whose end lies
                    // close to this line. The spawned edge at that position can then join it
                    // collinearly.
                    var rmatched = otheredges.MatchEdge(map, this, edges[edge].v0 - (mindist - 1),
                        edges[edge].v0 - 4, edges[edge].position,out newupleft);
                    if (rmatched != null)
                    {
                        edges[edge].v0 = rmatched.Value;
                    }
                    else
                    {
                        // With no candidate, the start moves back 4 + Next(mindist - 6) tiles,
                        // 4..13 when mindist is 16, and the new crossing faces a random way.
                        edges[edge].v0 -= 4 + Global.rnd.Next(mindist - 6);
                        newupleft = Global.rnd.Next(2) == 0;
                    }
                    // The crossing sits on nvalue. The edge either stops a tile short of it or
                    // reaches into its tile by half.
                    int nvalue = edges[edge].v0;
                    if (!newupleft)
                        edges[edge].v0++;
                    else
                        edges[edge].half0 = true;
                    // Held before spawning because the recursive extension can insert into this
                    // list and make index edge stale.
                    Edge curedge = edges[edge];
                    Edge newedge = otheredges.SpawnNewEdge(map, this, nvalue, edges[edge].position, newupleft, true, true);
                    if (newupleft)
                        newedge.Above(curedge);
                }
                else
                {
                    // Mirror of the branch above, for the end: the nearest crossing after v1 and
                    // the next collinear edge.
                    Edge inter = otheredges.FindIntersection(edges[edge].position, edges[edge].v1, upleft);
                    int? matched = null;
                    bool half1 = true;
                    if (inter != null)
                        matched = inter.position;
                    if (edge < edges.Count - 1 && edges[edge + 1].position == edges[edge].position)
                    {
                        if ((matched == null) || (edges[edge + 1].v0 <= matched))
                        {
                            matched = edges[edge + 1].v0;
                            half1 = false;
                        }
                    }
                    int mindist = 16;
                    if (matched != null && matched.Value - edges[edge].v1 < 16)
                        mindist = matched.Value - edges[edge].v1;
                    if (matched != null && 
                        ((!half1 && matched.Value - edges[edge].v1 <= JOIN_EXTEND) || 
                        ( half1 && matched.Value - edges[edge].v1 <= 8 + Global.rnd.Next(15))))
                    {
                        if (half1)
                        {
                            edges[edge].v1 = matched.Value;
                            if (inter.upleft)
                                edges[edge].v1--;
                            else
                            {
                                edges[edge].half1 = true;
                                inter.Above(edges[edge]);
                            }
                        }
                        else
                        {
                            edges[edge + 1].half0 = false;
                            edges[edge].v1 = matched.Value - 1;
                            edges[edge].half1 = false;
                        }
                        return;
                    }
                    bool newupleft;
                    var rmatched = otheredges.MatchEdge(map, this, edges[edge].v1 + 4,
                        edges[edge].v1 + (mindist - 1), edges[edge].position, out newupleft);
                    if (rmatched != null)
                    {
                        edges[edge].v1 = rmatched.Value;
                    }
                    else
                    {
                        edges[edge].v1 += 4 + Global.rnd.Next(mindist - 6);
                        newupleft = Global.rnd.Next(2) == 0;
                    }
                    int nvalue = edges[edge].v1;
                    if (newupleft)
                        edges[edge].v1--;
                    else
                        edges[edge].half1 = true;
                    Edge curedge = edges[edge];
                    Edge newedge = otheredges.SpawnNewEdge(map, this, nvalue, edges[edge].position, newupleft, true, true);
                    if (!newupleft)
                        newedge.Above(curedge);
                }
            }
            /// <summary>
            /// Picks by weighted lottery an edge of this set, on a line between pos0 and pos1, that
            /// could reach position value. It returns that edge's line and facing and clears the
            /// half offset on its end nearest value. It returns null with newupleft false when
            /// nothing qualifies.
            /// </summary>
            int? MatchEdge(Map map, Edges otheredges, int pos0, int pos1, int value, out bool newupleft)
            {
                List<int> candidates = new List<int>();
                List<int> weights = new List<int>();
                int mid = (pos0 + pos1) / 2;
                for (int pos = pos0; pos <= pos1; pos++)
                {
                    for (int edge = 0; edge < edges.Count; edge++)
                    {
                        if (edges[edge].position == pos && !edges[edge].metal)
                        {
                            // An edge ending within JOIN_EXTEND before value qualifies only if no
                            // edge of the other set lies between its end and value.
                            if (edges[edge].v1 < value && edges[edge].v1 > value - JOIN_EXTEND)
                            {
                                Edge inter = otheredges.FindIntersection(pos, value, true);
                                if (inter != null && inter.position >= edges[edge].v1)
                                    continue;
                                int dist = Math.Abs(mid - pos);
                                dist += value - edges[edge].v1;
                                candidates.Add(edge);
                                // Nearer the window's middle and with a smaller gap weighs more.
                                // For example, mid 15, pos 17, gap 5 gives 30 - 7 plus 0..9, that
                                // is 23..32.
                                weights.Add(30 - dist + Global.rnd.Next(10));
                            }
                            // Same test for an edge starting just after value, with the other-set
                            // edge looked for beyond value.
                            if (edges[edge].v0 > value && edges[edge].v0 < value + JOIN_EXTEND)
                            {
                                Edge inter = otheredges.FindIntersection(pos, value, false);
                                if (inter == null || inter.position > edges[edge].v0)
                                {
                                    int dist = Math.Abs(mid - pos);
                                    dist += edges[edge].v0 - value;
                                    candidates.Add(edge);
                                    weights.Add(30 - dist + Global.rnd.Next(10));
                                }
                            }
                        }
                    }
                }
                int tot = 0;
                for (int i = 0; i < weights.Count; i++)
                {
                    tot += weights[i];
                }
                // Walks the weights, subtracting each until the draw falls inside one. For
                // example, weights 25 and 10 with a draw of 30 pick the second.
                int rnd = Global.rnd.Next(tot);
                for (int i = 0; i < weights.Count; i++)
                {
                    if (rnd < weights[i])
                    {
                        Edge edge = edges[candidates[i]];
                        if (edge.v1 < value)
                            edge.half1 = false;
                        else
                            edge.half0 = false;
                        newupleft = edge.upleft;
                        return edge.position;
                    }
                    rnd -= weights[i];
                }
                newupleft = false;
                return null;
            }
            /// <summary>
            /// Inserts a non-basic, non-metal, one-tile edge at value on the given line, then
            /// extends the down/right end and then the up/left end. Any end not extended gets a
            /// half-tile offset.
            /// </summary>
            Edge SpawnNewEdge(Map map, Edges otheredges, int position, int value, bool upleft, bool extul, bool extdr)
            {
                Edge newedge = new Edge(position, value, false, value, false, upleft, false,false);
                edges.Add(newedge);
                edges.Sort();
                if (extdr)
                {
                    int newindex = edges.IndexOf(newedge);
                    ExtendEdge(map, otheredges, newindex, false);
                }
                else
                    newedge.half1 = true;
                if (extul)
                {
                    // Looked up again because the first extension may have inserted edges and
                    // moved newedge.
                    int newindex = edges.IndexOf(newedge);
                    ExtendEdge(map, otheredges, newindex, true);
                }
                else
                    newedge.half0 = true;
                return newedge;
            }
            Edge FindIntersection(int value, int pos, bool upleft)
            {
                if (upleft)
                {
                    int edge = 0;
                    while (edge < edges.Count && edges[edge].position < pos)
                        edge++;
                    while (edge-- > 0)
                    {
                        if (value >= edges[edge].v0 && value <= edges[edge].v1)
                            return edges[edge];
                    }
                }
                else
                {
                    int edge = edges.Count - 1;
                    while (edge >= 0 && edges[edge].position > pos)
                        edge--;
                    while (edge++ < edges.Count - 1)
                    {
                        if (value >= edges[edge].v0 && value <= edges[edge].v1)
                            return edges[edge];
                    }
                }
                return null;
            }
        }
    }
}
