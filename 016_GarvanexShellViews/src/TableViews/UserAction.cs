using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Shell.Views.TableViews
{
	/// <summary>
	/// Represents a specific <see cref="UiCommand"/>.
	/// </summary>
	public class UserAction : UiRestrictedCommand
	{
		/// <summary>
		/// Wraps the delegates in a command; canExecute may be omitted.
		/// </summary>
		public UserAction(System.Action execute, System.Func<bool> canExecute = null)
            : this(new HardCommand(execute, canExecute))
		{
		}

		public UserAction(ICommand command)
            : base(command)
		{
            // Defaults: the binding drives only the enabled state, the type is Other, and the
            // group stays -1 until the caller assigns one.
            BindingOption = BindingOptions.Enabled;
            ActionType = UserActionType.Other;
            Group = -1;
		}

        /// <summary>
        /// Gets or sets the action type.
        /// </summary>
        public UserActionType ActionType { get; set; }

        /// <summary>
        /// Gets or sets value whether this object is default command.
        /// </summary>
        public bool IsDefault { get; set; }

		/// <summary>
		/// Gets or sets BindingOption value.
		/// </summary>
		public BindingOptions BindingOption { get; set; }

        /// <summary>
        /// Gets or sets two purpose object. Default use is as command parameter.
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// Gets or sets action group.
        /// </summary>
        public int Group { get; set; }

        /// <summary>
        /// Gets or sets the style of the button that shows this action.
        /// </summary>
        public Garvanex.Controls.Helpers.ControlStyleKind ControlStyle { get; set; }
	}
}
