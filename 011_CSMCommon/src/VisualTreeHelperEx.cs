/*
 * Searches the WPF visual tree below an element for descendants of a requested type. FindChild
 * returns one match and prefers a matching direct child over any deeper match. FindAllChildren
 * gathers every match into one list, which a private recursive overload fills in depth-first
 * pre-order.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace CSM.Common {
    public static class VisualTreeHelperEx {
        /// <summary>
        /// A null comparer accepts the first child of type T. A child of type T that fails the
        /// comparer is still searched through by the second loop. The result is null only when no
        /// descendant at all qualifies.
        /// </summary>
        public static T FindChild<T> (DependencyObject parent, Func<T, bool> comparer = null) where T : DependencyObject {
            int count = VisualTreeHelper.GetChildrenCount (parent);

            for (int i = 0; i < count; i++) {
                DependencyObject child = VisualTreeHelper.GetChild (parent, i);
                var childType = child as T;

                if (childType == null)
                    continue;

                if (comparer == null || comparer (childType))
                    return childType;
            }

            for (int i = 0; i < count; i++) {
                DependencyObject child = VisualTreeHelper.GetChild (parent, i);
                T result = FindChild (child, comparer);

                if (result != null)
                    return result;
            }

            return null;
        }

        /// <summary>
        /// Returns an empty list, never null, when nothing matches.
        /// </summary>
        public static List<T> FindAllChildren<T> (DependencyObject parent, bool deepSearch = true) where T : DependencyObject {
            var ret = new List<T> ();
            FindAllChildren (parent, ret, deepSearch);
            return ret;
        }

        private static void FindAllChildren<T> (DependencyObject parent, List<T> result, bool deepSearch = true) where T : DependencyObject {
            if (result == null)
                throw new ArgumentNullException ();

            int count = VisualTreeHelper.GetChildrenCount (parent);

            for (int i = 0; i < count; i++) {
                DependencyObject child = VisualTreeHelper.GetChild (parent, i);

                var childType = child as T;
                if (childType != null) {
                    result.Add (childType);
                    // With deepSearch false, the subtree of a match is skipped but non-matching
                    // children are still descended into. The result then holds the topmost match
                    // on each branch.
                    if (!deepSearch)
                        continue;
                }

                FindAllChildren (child, result, deepSearch);
            }
        }
    }
}
