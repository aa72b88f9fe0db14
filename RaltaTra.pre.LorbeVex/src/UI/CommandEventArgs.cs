/*
 * Carries a command event's type together with the current undo and redo availability and their
 * names, all set in one constructor call and still writable later through public setters.
 */
using System;

namespace RaltaTra.pre.LorbeVex.UI {
    public class CommandEventArgs : EventArgs {
        /// <summary>
        /// The constructor stores un as UndoName and rn as RedoName without checking them, so null
        /// names pass through unchanged.
        /// </summary>
        public CommandEventArgs(CommandEventTypes type, bool undoEnable, bool redoEnable, string un, string rn) {
            CommandEventType = type;
            UndoEnabled = undoEnable;
            RedoEnabled = redoEnable;
            UndoName = un;
            RedoName = rn;
        }
        public CommandEventTypes CommandEventType { get; set; }
        public bool UndoEnabled { get; set; }
        public bool RedoEnabled { get; set; }
        public string UndoName { get; set; }
        public string RedoName { get; set; }
    }
}
