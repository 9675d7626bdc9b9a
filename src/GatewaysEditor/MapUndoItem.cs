/*
 * Keeps a saved map texture area, its position and a back flag. Undo passes all of them to
 * Map.SwapArea and keeps the returned area, so each call swaps again.
 */
namespace GatewaysEditor
{
    class MapUndoItem : IUndoItem
    {
        private Map map;
        private GameModelTex area;
        private int x;
        private int y;
        private bool back;

		public MapUndoItem(Map map, GameModelTex area, int x, int y, bool back)
        {
            this.map = map;
            this.area = area;
            this.x = x;
            this.y = y;
            this.back = back;
        }

        public void Undo()
        {
            area = map.SwapArea(area, x, y, back);
        }
    }
}
