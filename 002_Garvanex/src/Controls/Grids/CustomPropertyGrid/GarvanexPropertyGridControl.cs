/*
 * Builds a property grid whose rows are shaped by attributes on the selected object's type. A
 * RestrictionAttribute that denies access hides its row. DisplayAttribute supplies the caption and
 * the row order. EditorControlAttribute picks a repository item, which is created once per editor
 * type and then shared. While a cell is edited, the control keeps exactly one EditValueChanged
 * subscription, on that cell's repository item. When that item is an ICustomRepositoryItem with
 * instant update on, each change is posted to the object right away.
 */
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls.CustomRepositoryItem;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Controls.Helpers;

namespace Garvanex.Controls.Grids.CustomPropertyGrid {
    [ToolboxItem(true)]
    public class GarvanexPropertyGridControl : PropertyGridControl {
        private RepositoryItem _repositoryItem;

        public GarvanexPropertyGridControl() {
            CustomRecordCellEditForEditing += OnCustomRecordCellEditForEditing;
            CustomPropertyDescriptors += GarvanexPropertyGridControl_CustomPropertyDescriptors;
        }

        protected override void ConfigureRowEdit(RepositoryItem item, RowProperties properties) {
            base.ConfigureRowEdit(item, properties);

            // GetMember may return no members or several overloads; only a single unambiguous
            // member is checked, and otherwise the row keeps its visibility.
            var propertyInfos = SelectedObject.GetType().GetMember(properties.FieldName);
            if (propertyInfos.Length != 1) {
                return;
            }
            // Passing true also picks up attributes inherited from base members. Restrictions with
            // a null Restriction are skipped, and any one failed access check hides the row.
            var attribs = Attribute.GetCustomAttributes(propertyInfos[0], typeof(RestrictionAttribute), true);
            if (attribs.Cast<RestrictionAttribute>().Any(x => x.Restriction != null && !x.Restriction.CheckAccess())) {
                properties.Row.Visible = false;
            }
        }

        protected override RepositoryItem CreateRowEdit(RowProperties p) {
            var propertyInfo = Garvanex.Infrastructure.Utililities.ReflectionHelpers.GetPropertyInfo(SelectedObject.GetType(), p.FieldName);
            // A name that resolves to no property gets the default editor and keeps its default
            // caption.
            if (propertyInfo == null) {
                return base.CreateRowEdit(p);
            }
            var displayAttribute = (DisplayAttribute)Attribute.GetCustomAttribute(propertyInfo, typeof(DisplayAttribute));
            if (displayAttribute != null) {
                p.Caption = displayAttribute.GetName();
            }

            var attribute = (EditorControlAttribute)Attribute.GetCustomAttribute(propertyInfo, typeof(EditorControlAttribute));
            if (attribute == null) {
                return base.CreateRowEdit(p);
            }

            // The cache is keyed by the type's full name, so every row with the same editor type
            // shares this item, and IsInstantUpdate holds the value set by the last such row.
            var name = attribute.EditorType.FullName;
            var item = (RepositoryItem)RepositoryItems[name];
            if (item == null) {
                // The editor type needs a public parameterless constructor and must derive from
                // RepositoryItem, or this line throws.
                item = (RepositoryItem)Activator.CreateInstance(attribute.EditorType);
                item.Name = name;
                RepositoryItems.Add(item);
            }

            var ci = item as ICustomRepositoryItem;
            if (ci != null) {
                ci.IsInstantUpdate = attribute.InstantUpdate;
            }

            return item;
        }

        protected override void ScaleControl(System.Drawing.SizeF factor, BoundsSpecified specified) {
            // Scales both auto-height limits by the control's vertical factor so that row heights
            // keep pace with the control when it is rescaled.
            OptionsView.MaxRowAutoHeight = Ui.ScaleY(OptionsView.MaxRowAutoHeight, factor);
            OptionsView.MinRowAutoHeight = Ui.ScaleY(OptionsView.MinRowAutoHeight, factor);

            base.ScaleControl(factor, specified);
        }

        private void GarvanexPropertyGridControl_CustomPropertyDescriptors(object sender, CustomPropertyDescriptorsEventArgs e) {
            // Reorders rows with PropertyDescriptorComparer; see there for where unordered
            // properties land.
            e.Properties = e.Properties.Sort(PropertyDescriptorComparer.Default);
        }

        private void OnCustomRecordCellEditForEditing(object sender, GetCustomRowCellEditEventArgs e) {
            // The cast throws for a sender of another type, and a different grid instance triggers
            // the explicit exception.
            var control = (GarvanexPropertyGridControl)sender;
            if (control != this) {
                throw new Exception("Wrong property grid");
            }
            
            // The same item is already subscribed, so subscribing again would post twice per
            // change.
            if (_repositoryItem == e.RepositoryItem) {
                return;
            }

            // Unhooks the previous item so that only the item currently being edited triggers
            // posting.
            if (_repositoryItem != null) {
                _repositoryItem.EditValueChanged -= RepositoryItemEditValueChanged;
            }
            _repositoryItem = e.RepositoryItem;
            _repositoryItem.EditValueChanged += RepositoryItemEditValueChanged;
        }

        private void RepositoryItemEditValueChanged(object sender, EventArgs e) {
            // Reads the tracked item rather than sender, so the flag comes from the item last
            // handed out for editing.
            var repositoryItem = _repositoryItem as ICustomRepositoryItem;
            if (repositoryItem == null || !repositoryItem.IsInstantUpdate) {
                return;
            }
            PostEditor(false);
        }

        /// <summary>
        /// Sorts ascending by DisplayAttribute order, and descriptors without an order sort after
        /// all ordered ones. For example, orders 2 and 5 give -1, order 2 against no order gives
        /// -1, and two unordered descriptors give 0.
        /// </summary>
        public class PropertyDescriptorComparer : IComparer<PropertyDescriptor>, IComparer {
            public static readonly PropertyDescriptorComparer Default = new PropertyDescriptorComparer();

            public int Compare(object a, object b) {
                return Compare((PropertyDescriptor)a, (PropertyDescriptor)b);
            }

            public int Compare(PropertyDescriptor a, PropertyDescriptor b) {
                if (Equals(a, b)) {
                    return 0;
                }

                // A null descriptor sorts after any non-null one.
                if (a == null) {
                    return 1;
                }

                if (b == null) {
                    return -1;
                }

                var attribA = a.Attributes.OfType<DisplayAttribute>().FirstOrDefault();
                var attribB = b.Attributes.OfType<DisplayAttribute>().FirstOrDefault();
                var orderA = attribA?.GetOrder();
                var orderB = attribB?.GetOrder();

                if (!orderA.HasValue && !orderB.HasValue) {
                    return 0;
                }

                if (!orderA.HasValue) {
                    return 1;
                }

                if (!orderB.HasValue) {
                    return -1;
                }

                return Comparer<int>.Default.Compare(orderA.Value, orderB.Value);
            }
        }
    }
}
