/*
 * A setup wizard list row exposes an image type and a title.
 */
namespace Garvanex.Shell.Views.Wizards.InitialSetup
{
	public interface IResourceTableItem
	{
		ImageType ImageType { get; }
		string Title { get; }
	}
}
