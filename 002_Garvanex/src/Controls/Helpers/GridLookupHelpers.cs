/*
 * Binds DevExpress grid lookup editors to lists whose items expose Key and Text fields, and
 * adjusts the text they display. BindLookupEditSource resets the popup view to a single visible
 * Text column, uses Key as the value, loads the data and returns a manager. The manager's
 * HandleEmpty and HandleNotInList share one CustomDisplayText handler. It replaces the text for
 * the chosen empty value or for values with no matching row until Unsubscribe detaches it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Garvanex.Infrastructure.Utililities;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace Garvanex.Controls.Helpers
{
    public static class GridLookupHelpers
    {
        public static RepositoryItemGridLookUpEditManager BindLookupEditSource(this RepositoryItemGridLookUpEdit lookupEdit, IEnumerable dataSource)
        {
            lookupEdit.FormatForLookupEntry();
            var manager = new RepositoryItemGridLookUpEditManager(lookupEdit);
            manager.BindLookupEditSource(dataSource);
            return manager;
        }

        public static void FormatForLookupEntry(this RepositoryItemGridLookUpEdit lookupEdit)
        {
            // Existing view columns are cleared so only Text shows in the popup.
            lookupEdit.View.Columns.Clear();
            lookupEdit.View.Columns.AddField("Text").Visible = true;
            lookupEdit.DisplayMember = "Text";
            lookupEdit.ValueMember = "Key";
        }

        public static void UpdateRowCount(this RepositoryItemGridLookUpEdit lookupEdit, int max = 10)
        {
            var count = lookupEdit.DataSource as ICollection;
            if (count != null)
            {
                max = Math.Min(max, count.Count);
            }

            lookupEdit.AutoHeight = true;
        }

        public class RepositoryItemGridLookUpEditManager
        {
            private object _empty;
            private string _emptyText;

            private bool _isCustomDisplayTextHandled;
            private bool _isEmptyHandled;
            private bool _isNotInListHandled;
            private string _notInListText;

            private readonly RepositoryItemGridLookUpEdit _lookupEdit;

            public RepositoryItemGridLookUpEditManager(RepositoryItemGridLookUpEdit lookupEdit)
            {
                _lookupEdit = lookupEdit;
            }

            public RepositoryItemGridLookUpEditManager BindLookupEditSource(IEnumerable dataSource)
            {
                // The list goes through LookupHelpers.ToObjectList before assignment, while the
                // IBindingList overload assigns its list as is; the static extension always takes
                // this path because its parameter is IEnumerable.
                _lookupEdit.DataSource = LookupHelpers.ToObjectList(dataSource);
                return this;
            }

            public RepositoryItemGridLookUpEditManager BindLookupEditSource(IBindingList dataSource)
            {
                _lookupEdit.DataSource = dataSource;
                return this;
            }

            public RepositoryItemGridLookUpEditManager HandleEmpty(object empty, string emptyText = "")
            {
                _empty = empty;
                _emptyText = emptyText;
                HandleCustomDisplayText();
                _isEmptyHandled = true;
                return this;
            }

            public RepositoryItemGridLookUpEditManager HandleNotInList(string notInListText)
            {
                _notInListText = notInListText;
                HandleCustomDisplayText();
                _isNotInListHandled = true;
                return this;
            }

            /// <summary>
            /// Both Handle methods may be called in any order and more than once; only the first
            /// call subscribes, so the handler runs once per event.
            /// </summary>
            private void HandleCustomDisplayText()
            {
                if (!_isCustomDisplayTextHandled)
                {
                    _lookupEdit.CustomDisplayText += CustomDisplayText;
                    _isCustomDisplayTextHandled = true;
                }
            }

            private void CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
            {
                // The empty check wins: after HandleEmpty(0, "(none)") and HandleNotInList("?"),
                // value 0 shows "(none)" even with no row for 0, and 42 with no row shows "?".
                // Because Equals(null, null) is true, a null empty matches null values.
                if (_isEmptyHandled && Equals(e.Value, _empty))
                {
                    e.DisplayText = _emptyText;
                }
                else if(_isNotInListHandled)
                {
                    RepositoryItemGridLookUpEdit repositoryItemLookUpEdit;

                    // A standalone GridLookUpEdit passes the editor as sender; otherwise the sender is
                    // taken to be the repository item.
                    if(sender is GridLookUpEdit)
                    {
                        repositoryItemLookUpEdit = ((GridLookUpEdit)sender).Properties;
                    }else
                    {
                        repositoryItemLookUpEdit = sender as RepositoryItemGridLookUpEdit;
                    }

                    if (repositoryItemLookUpEdit != null)
                    {
                        var selectedRow = repositoryItemLookUpEdit.GetDataSourceRowByKeyValue(e.Value);
                        // A null row means the key is absent from the data source; values that are
                        // found keep their default text.
                        if (selectedRow == null)
                        {
                            e.DisplayText = _notInListText;
                        }
                    }
                }
            }

            /// <summary>
            /// The empty and not-in-list flags stay set, so a later Handle call subscribes again
            /// with the earlier settings still active.
            /// </summary>
            public void Unsubscribe()
            {
                if (_isCustomDisplayTextHandled)
                {
                    _lookupEdit.CustomDisplayText -= CustomDisplayText;
                    _isCustomDisplayTextHandled = false;
                }
            }
        }
    }
}
