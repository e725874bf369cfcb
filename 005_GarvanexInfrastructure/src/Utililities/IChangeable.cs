namespace Garvanex.Infrastructure.Utililities
{
    /// <summary>An item that knows whether it was edited and can forget its edits.</summary>
    public interface IChangeable
    {
        bool IsChanged { get; }

        void ResetChanges();
    }
}
