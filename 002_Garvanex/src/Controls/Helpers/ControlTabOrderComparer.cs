/*
 * Orders controls for tab order. It builds each control's parent chain from the root, finds the
 * first level where the two chains differ, and compares the controls at that level by TabIndex,
 * then Top, then Left. Equal references compare as 0, and null sorts after any control.
 */
namespace Garvanex.Controls.Helpers {
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Forms;

    public class ControlTabOrderComparer : IComparer<Control>, IComparer {
        readonly FlowDirection _flowDirection;

        public ControlTabOrderComparer(FlowDirection direction = FlowDirection.LeftToRight) {
            _flowDirection = direction;
        }

        public int Compare(Control a, Control b) {
            if (a == b)
                return 0;

            if (a == null) return 1;
            if (b == null) return -1;
            // A -> A1 -> A1.1
            // A -> A2
            // B -> B1 -> B1.1 -> B1.1.1

            IList<Control> aChain = GetControlChain(a);
            IList<Control> bChain = GetControlChain(b);
            // Find the first hierarchy level which is not common to both of the chains.

            int nonCommonLevel = 0;
            // Controls in different forms share no root, and a control nested in the other
            // sorts after it.
            for (; nonCommonLevel < aChain.Count && nonCommonLevel < bChain.Count && aChain[nonCommonLevel] == bChain[nonCommonLevel]; nonCommonLevel++) {
            }
            // When one chain is a prefix of the other, the shorter one sorts first. Example: a
            // panel has a chain of 2 and a text box inside it has a chain of 3, so the panel comes
            // first.
            if (nonCommonLevel == aChain.Count || nonCommonLevel == bChain.Count)
                return Comparer<int>.Default.Compare(aChain.Count, bChain.Count);
            // Only the ancestors at the differing level are compared, so every control inside one
            // container sorts together, before or after all controls in a sibling container.
            // Example: equal TabIndex and Top 10 on both sides leave Left to decide, and Left 5
            // sorts before Left 20.
            int comparer = Comparer<int>.Default.Compare(aChain[nonCommonLevel].TabIndex, bChain[nonCommonLevel].TabIndex);
            if (comparer != 0)
                return comparer;

            comparer = Comparer<int>.Default.Compare(aChain[nonCommonLevel].Top, bChain[nonCommonLevel].Top);
            if (comparer != 0)
                return comparer;

            comparer = Comparer<int>.Default.Compare(aChain[nonCommonLevel].Left, bChain[nonCommonLevel].Left);
            if (comparer != 0)
                return comparer;

            return 0;
        }

        public int Compare(object a, object b) {
            return Compare((Control) a, (Control) b);
        }

        /// <summary>
        /// Returns the chain with the root first and the control itself last.
        /// </summary>
        IList<Control> GetControlChain(Control control) {
            var list = new List<Control>();
            for (; control != null; control = control.Parent) {
                list.Add(control);
            }
            list.Reverse();
            return list;
        }
    }
}
