/*
 * Lists the kinds of user action on tables, with Create as the zero default.
 */
namespace Garvanex.Shell.Views.TableViews
{
	public enum UserActionType
	{
		Create = 0,
		Edit,
		Other,
		Navigation,
		Delete,
		ClearSelection,
		RelatedObject,
	}
}
