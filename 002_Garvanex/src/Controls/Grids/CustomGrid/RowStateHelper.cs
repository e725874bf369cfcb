/*
 * Shows rows as disabled and blocks editing in them, using a predicate the caller supplies. Once a
 * GridView is assigned, it paints every cell of a row the predicate marks disabled with
 * AppearanceDisabledRow. It also cancels opening an editor while the focused row is disabled.
 * Assigning a new view moves both event handlers off the old view and onto the new one, and
 * assigning null detaches them. If no predicate is set, rows are neither restyled nor locked.
 */
using Garvanex.Infrastructure.Annotations;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.ComponentModel;

namespace Garvanex.Controls.Grids.CustomGrid {
    [UsedImplicitly]
    public class RowStateHelper : Component {
        private readonly AppearanceObject _appearanceDisabledRow;
        private GridView _gridView;

        public RowStateHelper() {
            _appearanceDisabledRow = new AppearanceObject();
        }

        /// <summary>
        /// Content serialization lets the designer save the settings of this appearance into the
        /// existing instance, which is needed because the property has no setter.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public AppearanceObject AppearanceDisabledRow {
            get {
                return _appearanceDisabledRow;
            }
        }

        [UsedImplicitly]
        public GridView GridView {
            get {
                return _gridView;
            }
            // The helper unsubscribes from the old view first, so a view it no longer tracks stops
            // calling these handlers.
            set {
                if (_gridView != null) {
                    UnSubscribeEvents(_gridView);
                }
                _gridView = value;
                if (_gridView != null) {
                    SubscribeEvents(_gridView);
                }
            }
        }

        /// <summary>
        /// Receives the row's data object and returns true when the row counts as disabled.
        /// </summary>
        public Func<object, bool> GetIsDisabledDelegate { get; set; }

        private void UnSubscribeEvents(GridView view) {
            view.RowCellStyle -= view_RowCellStyle;
            view.ShowingEditor -= view_ShowingEditor;
        }

        private void SubscribeEvents(GridView view) {
            view.RowCellStyle += view_RowCellStyle;
            view.ShowingEditor += view_ShowingEditor;
        }

        private void view_ShowingEditor(object sender, CancelEventArgs e) {
            // CancelEventArgs carries no row handle, so the row is taken from the focused row of
            // the tracked view.
            var row = _gridView.GetRow(_gridView.FocusedRowHandle);
            if (row != null && GetIsDisabledDelegate != null) {
                e.Cancel = GetIsDisabledDelegate(row);
            }
        }

        private void view_RowCellStyle(object sender, RowCellStyleEventArgs e) {
            // When GetRow returns null for a handle, the cell keeps the style it already has.
            var row = _gridView.GetRow(e.RowHandle);
            if (row != null && GetIsDisabledDelegate != null && GetIsDisabledDelegate(row)) {
                e.Appearance.Assign(AppearanceDisabledRow);
            }
        }
    }
}
