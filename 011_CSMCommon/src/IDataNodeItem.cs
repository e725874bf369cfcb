/*
 * Declares a tree-node item that supplies its text and name, can report whether text and visual
 * state may change, and tracks expanded state.
 */
using System;

namespace CSM.Common {
    public interface IDataNodeItem {
        bool CanChangeNodeText { get; }
        string GetNodeText ();

        string GetNodeName ();

        event EventHandler NodeTextChanged;

        bool CanChangeIsNodeVisual { get; }
        bool IsNodeVisual { get; }
        bool IsNodeExpanded { get; set; }
        event EventHandler IsNodeVisualChanged;
    }
}
