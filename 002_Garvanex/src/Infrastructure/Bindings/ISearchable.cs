namespace Garvanex.Infrastructure.Bindings
{
    public interface ISearchable
    {
         // Invoke an action to filter from Gui.
        void Search(string criteria);
    }
}
