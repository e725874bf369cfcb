using CentralServer;

namespace Garvanex.Shell.Views.TableViews.Configuration.UserButtons
{
    /// <summary>
    /// Represents the item class for the user buttons table view
    /// </summary>
    public class UserButtonsTableItem : ResourceTableItem
    {

        #region Constructors (1) 

        /// <summary>
        /// Initializes a new instance of the <see cref="UserButtonsTableItem"/> class.
        /// </summary>
        /// <param name="userButtonGroup">The user button group.</param>
        public UserButtonsTableItem(UserButtonGroup userButtonGroup)
            : base(userButtonGroup)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="UserButtonsTableItem"/> class.
        /// </summary>
        /// <param name="userButton">The user button.</param>
        public UserButtonsTableItem(UserButton userButton)
            : base(userButton)
        {
        }

        #endregion Constructors 
    }
}
