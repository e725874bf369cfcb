namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// A view that shows one view model.
    /// </summary>
    public interface IView
    {
        object ViewModel { get; set; }
    }
}
