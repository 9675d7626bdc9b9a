/*
 * Declares a single operation, Undo, for an item that can be undone.
 */
namespace GatewaysEditor
{
    interface IUndoItem
    {
        void Undo();
    }
}
