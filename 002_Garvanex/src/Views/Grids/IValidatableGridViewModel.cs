namespace Garvanex.Views.Grids
{
    using System;
    using System.Windows.Forms;

    using Garvanex.Infrastructure.Bindings;

    using DevExpress.XtraEditors.DXErrorProvider;

    /// <summary>
    /// Represents an interface for a grid view model.
    /// </summary>
    public interface IGridViewModel : IValidatableGridViewModel, IViewModel, ISearchable, ISelectItems, ICurrent
    {
        #region Public Events

        /// <summary>
        /// Raised around a search made through ISearchable.
        /// </summary>
        event EventHandler<SearchingEventArgs> Searching;

        event EventHandler Refreshed;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets a value indicating whether the specified view model is visible or not.
        /// </summary>
        /// <param name="index">
        /// The view model's index.
        /// </param>
        bool GetIsItemVisible(int index);

        /// <summary>
        /// The binding source the grid binds to.
        /// </summary>
        BindingSource ItemsSource { get; }
        #endregion
    }

    /// <summary>
    /// Items report errors through the DevExpress error-info contract used by the grid.
    /// </summary>
    public interface IValidatableGridItem : IDXDataErrorInfo
    {
        #region Public Methods and Operators

        /// <summary>
        /// Returns whether the item passed validation.
        /// </summary>
        bool Validate();

        #endregion
    }

    public interface IValidatableGridViewModel : IViewModel, ISearchable
    {
        #region Public Events

        /// <summary>
        /// Raised when the grid reports an error.
        /// </summary>
        event EventHandler GridError;

        #endregion

        #region Public Properties

        /// <summary>
        /// Reports the result of validation.
        /// </summary>
        bool IsValid { get; }

        #endregion

        #region Public Methods and Operators

        bool Validate();

        /// <summary>
        /// Intended to show the current errors in the grid.
        /// </summary>
        void ActivateError();

        void Refresh();

        #endregion
    }
}
