using CentralServer;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.DetailViews
{
    /// <summary>
    /// Result of an object dialog: the id of the object it saved and whether anything was applied,
    /// or the type of object the operator asked to create instead.
    /// </summary>
    public class CsObjectViewDialogResult : ViewDialogResult
    {
        public CsObjectViewDialogResult(bool result = false)
            : base(result)
        {
        }

        public int Id { get; set; }

        /// <summary>
        /// Stays true once changes reached the server, even when the dialog is cancelled later.
        /// </summary>
        public bool IsApplied { get; set; }

        public bool IsNewRequested { get; set; }

        public CSObjectTypes NewObjectType { get; set; }
    }
}
