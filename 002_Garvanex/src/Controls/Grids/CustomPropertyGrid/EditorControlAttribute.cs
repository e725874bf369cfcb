/*
 * Tells the property grid which RepositoryItem type edits this property or field. It also says
 * whether each value change is posted at once and whether the editor opens in a dialog. Both flags
 * default to false.
 */
using System;

namespace Garvanex.Controls.Grids.CustomPropertyGrid {
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class EditorControlAttribute : Attribute {
        private readonly bool _instantUpdate;
        /// <summary>
        /// The full name of this type is the key under which GarvanexPropertyGridControl caches one
        /// shared editor instance.
        /// </summary>
        private readonly Type _type;

        public EditorControlAttribute(Type type) {
            _type = type;
        }

        public EditorControlAttribute(Type type, bool instantUpdate) {
            _type = type;
            _instantUpdate = instantUpdate;
        }

        /// <summary>
        /// showInDialog marks an editor that opens in its own dialog rather than in the grid cell.
        /// </summary>
        public EditorControlAttribute(Type type, bool instantUpdate = false, bool showInDialog = false) {
            _type = type;
            _instantUpdate = instantUpdate;
            ShowInDialog = showInDialog;
        }

        public bool ShowInDialog { get; private set; }

        public Type EditorType {
            get {
                return _type;
            }
        }

        /// <summary>
        /// CreateRowEdit copies this flag onto ICustomRepositoryItem.IsInstantUpdate.
        /// </summary>
        public bool InstantUpdate {
            get {
                return _instantUpdate;
            }
        }
    }
}
