/*
 * Classifies storage drives as local or shared, with Unknown as the zero default.
 */
namespace Garvanex.Shell.Views.DetailViews.Storage
{
	public enum StorageDriveType
	{
		Unknown = 0,
		Local,
		Shared
	}
}
