namespace Garvanex.Infrastructure.Tools
{
    using System.Windows.Forms;

    /// <summary>
    /// Represents an interface to provide a default dialog result.
    /// </summary>
    public interface IDefaultDialogResultProvider
    {
        /// <summary>
        /// Gets a unique id for this provider.
        /// This id will be used together with the dialog type.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Gets a value indicating whether the OpenDialog operatation will invoke the provider or not.
        /// </summary>
        bool IsBypass { get; }

        /// <summary>
        /// Gets the dialog result to be returned by an overriding default dialog manager.
        /// </summary>
        DialogResult DialogResult { get; }

        /// <summary>
        /// Executes the operation to apply the dialog result.
        /// </summary>
        /// <param name="dialogResult">
        /// The dialog result.
        /// </param>
        /// <returns>
        /// A value indicating whether the operation has completed succesfully or not.
        /// </returns>
        bool Apply(DialogResult dialogResult);
    }
}
