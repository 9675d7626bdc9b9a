/*
 * Keeps the editor's undo history as two process-wide stacks of steps. Add drops empty steps and
 * clears redo, since those steps followed a state that a new edit has replaced. Undo runs the
 * newest step's items last to first and moves it to redo; Redo runs them first to last and moves
 * it back.
 */
using System.Collections.Generic;

namespace GatewaysEditor
{
    // Each step is the items of one user action. An item swaps its state on each Undo(),
    // so the same items redo the step.
    static class UndoQueue
    {
        static List<IUndoItem[]> undo = new List<IUndoItem[]>();
        static List<IUndoItem[]> redo = new List<IUndoItem[]>();

        public static void Clear()
        {
            undo.Clear();
            redo.Clear();
        }

        public static void Add(params IUndoItem[] items)
        {
            if (items.Length == 0)
            {
                return;
            }
            undo.Add(items);
            redo.Clear();
        }

        public static void Undo()
        {
            if (undo.Count == 0)
            {
                return;
            }
            IUndoItem[] items = undo[undo.Count - 1];
            undo.RemoveAt(undo.Count - 1);
            for (int i = items.Length - 1; i >= 0; i--)
            {
                items[i].Undo();
            }
            redo.Add(items);
        }

        public static void Redo()
        {
            if (redo.Count == 0)
            {
                return;
            }
            IUndoItem[] items = redo[redo.Count - 1];
            redo.RemoveAt(redo.Count - 1);
            for (int i = 0; i < items.Length; i++)
            {
                items[i].Undo();
            }
            undo.Add(items);
        }
    }
}
