namespace Garvanex.Controls.CustomRepositoryItem
{
    using System;

    /// <summary>
    /// The EditValue interface.
    /// </summary>
    public interface IEditValue
    {
        #region Public Events

        /// <summary>
        /// The EditValue changed.
        /// </summary>
        event EventHandler EditValueChanged;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the EditValue.
        /// </summary>
        object EditValue { get; set; }

        #endregion
    }
}
