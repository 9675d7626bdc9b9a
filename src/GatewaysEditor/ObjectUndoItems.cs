/*
 * Two undo records for the object list, both working through Objects and a list index. One swaps a
 * saved object with the entry at that index. The other alternately reinserts and removes an object
 * there.
 */
namespace GatewaysEditor
{
    class ObjectModUndoItem : IUndoItem
    {
        private Objects objects;
        private GameObject obj;
        private int listpos;

        public ObjectModUndoItem(Objects objects, GameObject obj, int listpos)
        {
            this.objects = objects;
            this.obj = obj;
            this.listpos = listpos;
        }

        public void Undo()
        {
            obj = objects.UndoMod(listpos, obj);
        }
    }

    class ObjectAddRemoveItem : IUndoItem
    {
        private Objects objects;
        private GameObject obj;
        private int listpos;
        private bool add;

        public ObjectAddRemoveItem(Objects objects, GameObject obj, int listpos, bool add)
        {
            this.objects = objects;
            this.obj = obj;
            this.listpos = listpos;
            this.add = add;
        }

        public void Undo()
        {
            // The add flag flips on every call. True puts the held object back at listpos and
            // drops the reference, and false takes the object at listpos and holds it for the next
            // call.
            if (add)
            {
                objects.UndoInsert(listpos, obj);
                obj = null;
                add = false;
            }
            else
            {
                obj = objects.UndoRemove(listpos);
                add = true;
            }
        }
    }
}
