/*
 * Extension methods that set up DevExpress lookup repository items: one visible "Text" column,
 * display member Text, value member Key, no header or footer, and a row height taken from the grid
 * style. BindLookupEditSource formats the editor, binds the data and returns a
 * RepositoryItemLookUpEditManager. Calls chained on the manager attach QueryPopUp and
 * CustomDisplayText handlers, each at most once. Those handlers cap the drop-down rows to the item
 * count and replace the shown text for a chosen "empty" value or for values missing from the data.
 * Unsubscribe detaches both handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace Garvanex.Controls.Helpers
{
    [Localizable(false)]
    public static class LookupHelpers
    {
        /// <summary>
        /// Formatting runs before binding, so the items must expose Text and Key properties.
        /// Because dataSource is typed IEnumerable here, the copying overload of the manager is
        /// always chosen, even for an IBindingList. Keep the returned manager to chain Handle calls
        /// and to call Unsubscribe later.
        /// </summary>
        public static RepositoryItemLookUpEditManager BindLookupEditSource(this RepositoryItemLookUpEdit lookupEdit,
            IEnumerable dataSource)
        {
            lookupEdit.FormatForLookupEntry();
            var m = new RepositoryItemLookUpEditManager(lookupEdit);
            m.BindLookupEditSource(dataSource);
            return m;
        }

        /// <summary>
        /// Enumerates the source once into a new List&lt;object&gt;, so a lazy query runs now and
        /// later changes to its source are not seen; a null source throws ArgumentNullException.
        /// </summary>
        public static List<object> ToObjectList(this IEnumerable dataSource)
        {
            return dataSource.Cast<object>().ToList();
        }

        public static void FormatForLookupEntry(this RepositoryItemLookUpEdit lookupEdit)
        {
            // Clearing first keeps repeated calls from stacking "Text" columns.
            lookupEdit.Columns.Clear();
            lookupEdit.Columns.Add(new LookUpColumnInfo("Text"));
            lookupEdit.DisplayMember = "Text";
            lookupEdit.ValueMember = "Key";
            lookupEdit.DefaultUi();
        }

        /// <summary>
        /// When the data source is an ICollection, the row count is capped at its size: 4 items
        /// with max 10 give 4 rows, 25 items give 10, and an empty list gives 0. Any other data
        /// source gets max unchanged.
        /// </summary>
        public static void UpdateRowCount(this RepositoryItemLookUpEdit lookupEdit, int max = 10)
        {
            var lookupData = lookupEdit.DataSource as ICollection;
            if (lookupData != null)
            {
                max = Math.Min(max, lookupData.Count);
            }
            lookupEdit.DropDownRows = max;
        }

        public static void DefaultUi(this RepositoryItemLookUpEdit lookupEdit)
        {
            lookupEdit.ShowHeader = false;
            lookupEdit.ShowFooter = false;
            lookupEdit.DropDownRows = 10;
            // The item height is copied only when the grid style defines a row height; otherwise
            // the editor keeps its own.
            var dropDownRowHeight = Ui.ControlStyles.GridStyle.RowHeight;
            if (dropDownRowHeight.HasValue)
                lookupEdit.DropDownItemHeight = Ui.ControlStyles.GridStyle.RowHeight.Value;
        }

        /// <summary>
        /// Same row settings for an MRU edit, which has no header or footer to hide here.
        /// </summary>
        public static void DefaultUi(this RepositoryItemMRUEdit lookupEdit)
        {
            lookupEdit.DropDownRows = 10;
            var dropDownRowHeight = Ui.ControlStyles.GridStyle.RowHeight;
            if (dropDownRowHeight.HasValue)
                lookupEdit.DropDownItemHeight = Ui.ControlStyles.GridStyle.RowHeight.Value;
        }

        /// <summary>
        /// Wraps one repository item and remembers which handlers are attached (the
        /// _is...EventHandled flags) and which display rules are on (the other _is...Handled
        /// flags).
        /// </summary>
        public class RepositoryItemLookUpEditManager
        {
            readonly RepositoryItemLookUpEdit _lookupEdit;
            object _empty;
            string _emptyText;
            bool _isCustomDisplayTextEventHandled;
            bool _isQueryPopupEventHandled;
            bool _isEmptyHandled;
            bool _isNotInListHandled;
            bool _isRowCountHandled;
            Func<object, string> _notInListFunc;
            int _maxRows;

            public RepositoryItemLookUpEditManager(RepositoryItemLookUpEdit lookupEdit)
            {
                _lookupEdit = lookupEdit;
            }

            public void BindLookupEditSource(IEnumerable dataSource)
            {
                _lookupEdit.DataSource = dataSource.ToObjectList();
            }

            /// <summary>
            /// Binds the list object itself rather than a copy, so later changes to that list stay
            /// in the bound source.
            /// </summary>
            public void BindLookupEditSource(IBindingList dataSource)
            {
                _lookupEdit.DataSource = dataSource;
            }

            /// <summary>
            /// The cap is applied each time the popup opens, so it follows the current item count;
            /// calling again only replaces the maximum.
            /// </summary>
            public RepositoryItemLookUpEditManager HandleRowCount(int maxRows)
            {
                HandleQueryPopup(maxRows);
                _isRowCountHandled = true;
                return this;
            }

            private void HandleQueryPopup(int maxRows)
            {
                _maxRows = maxRows;
                // The flag keeps a second call from subscribing twice, which would run the handler
                // twice per popup.
                if (!_isQueryPopupEventHandled)
                {
                    _lookupEdit.QueryPopUp += _lookupEdit_QueryPopUp;
                    _isQueryPopupEventHandled = true;
                }
            }

            private void _lookupEdit_QueryPopUp(object sender, System.ComponentModel.CancelEventArgs eventArgs)
            {
                if (_isRowCountHandled)
                {
                    _lookupEdit.UpdateRowCount(_maxRows);
                }
            }

            /// <summary>
            /// Values are compared with object.Equals, so a boxed key such as 0 matches another
            /// boxed 0.
            /// </summary>
            public RepositoryItemLookUpEditManager HandleEmpty(object empty, string emptyText = "")
            {
                _empty = empty;
                _emptyText = emptyText;
                HandleCustomDisplayText();
                _isEmptyHandled = true;
                return this;
            }

            public RepositoryItemLookUpEditManager HandleNotInList(string notInListText = null)
            {
                // Every unmatched value gets the same fixed text.
                _notInListFunc = x => notInListText;
                HandleCustomDisplayText();
                _isNotInListHandled = true;
                return this;
            }

            public RepositoryItemLookUpEditManager HandleNotInList(Func<object, string> notInListFunc)
            {
                _notInListFunc = notInListFunc;
                HandleCustomDisplayText();
                _isNotInListHandled = true;
                return this;
            }

            private void HandleCustomDisplayText()
            {
                if (!_isCustomDisplayTextEventHandled)
                {
                    _lookupEdit.CustomDisplayText += CustomDisplayText;
                    _isCustomDisplayTextEventHandled = true;
                }
            }

            private void CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
            {
                // The empty check runs first and returns, so an empty value that is also missing
                // from the data shows the empty text.
                if (_isEmptyHandled && Equals(e.Value, _empty))
                {
                    e.DisplayText = _emptyText;
                    return;
                }

                if (_isNotInListHandled)
                {
                    // The sender may be the LookUpEdit control or the repository item itself;
                    // either way, its properties are used to look up the value.
                    var lookup = sender as DevExpress.XtraEditors.LookUpEdit;
                    var repository = lookup != null
                        ? lookup.Properties
                        : sender as RepositoryItemLookUpEdit;
                    if (repository == null)
                        return;
                    var inList = repository.GetDataSourceRowByKeyValue(e.Value);
                    // A row was found, so the editor's own display text is kept.
                    if (inList != null)
                        return;

                    // The function fills in a default text, NotInList subscribers may replace it,
                    // and the final text is shown.
                    var args = new NotInListEventArgs(e.Value)
                    {
                        DisplayText = _notInListFunc(e.Value)
                    };
                    OnNotInList(args);
                    e.DisplayText = args.DisplayText;
                }
            }

            /// <summary>
            /// The flags reset, so a later Handle call subscribes again, and the rules switched on
            /// earlier still apply.
            /// </summary>
            public void Unsubscribe()
            {
                if (_isCustomDisplayTextEventHandled)
                {
                    _lookupEdit.CustomDisplayText -= CustomDisplayText;
                    _isCustomDisplayTextEventHandled = false;
                }

                if (_isQueryPopupEventHandled)
                {
                    _lookupEdit.QueryPopUp -= _lookupEdit_QueryPopUp;
                    _isQueryPopupEventHandled = false;
                }
            }

            #region NotInList

            public event EventHandler<NotInListEventArgs> NotInList;

            protected virtual void OnNotInList(NotInListEventArgs e)
            {
                // Copying the delegate before the null check keeps the call off a handler list
                // that changes after the check.
                var handler = NotInList;
                if (handler != null) handler(this, e);
            }

            /// <summary>
            /// Value is fixed at construction; DisplayText comes filled in by the not-in-list
            /// function and subscribers may overwrite it.
            /// </summary>
            public class NotInListEventArgs : EventArgs
            {
                public NotInListEventArgs(object value)
                {
                    Value = value;
                }

                public object Value { get; private set; }

                public string DisplayText { get; set; }
            }

            #endregion
        }
    }
}
