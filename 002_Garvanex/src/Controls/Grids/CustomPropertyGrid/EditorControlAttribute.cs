using System;

namespace Garvanex.Controls.Grids.CustomPropertyGrid {
    /// <summary>
    /// Names the repository item type used to edit the marked property; InstantUpdate makes each
    /// change post straight to the object.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class EditorControlAttribute : Attribute {
        private readonly bool _instantUpdate;
        private readonly Type _type;

        /// <summary>
        /// InstantUpdate defaults to false with this constructor.
        /// </summary>
        public EditorControlAttribute(Type type) {
            _type = type;
        }

        public EditorControlAttribute(Type type, bool instantUpdate) {
            _type = type;
            _instantUpdate = instantUpdate;
        }

        public Type EditorType {
            get {
                return _type;
            }
        }

        public bool InstantUpdate {
            get {
                return _instantUpdate;
            }
        }
    }
}
