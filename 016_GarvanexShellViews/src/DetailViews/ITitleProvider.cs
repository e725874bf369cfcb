/*
 * Contract that exposes a read-only title string.
 */
namespace Garvanex.Shell.Views.DetailViews
{
    public interface ITitleProvider
    {        
        string Title { get; }        
    }
}
