/*
 * Keeps a saved block of collision tiles and its position. Undo trades that block with the map's
 * tiles through SwapArea and keeps the returned block, so each call swaps again.
 */
namespace GatewaysEditor
{
    class CollisionUndoItem : IUndoItem
    {
        private CollideMap map;
        private CollideMap.TileType[,] area;
        private int x;
        private int y;

        public CollisionUndoItem(CollideMap map, CollideMap.TileType[,] area, int x, int y)
        {
            this.map = map;
            this.area = area;
            this.x = x;
            this.y = y;
        }

        public void Undo()
        {
            area = map.SwapArea(area, x, y);
        }
    }
}
