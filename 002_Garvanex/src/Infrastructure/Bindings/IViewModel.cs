namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// Marks a class as the view model of a view.
    /// </summary>
    public interface IViewModel
    {
    }
}
