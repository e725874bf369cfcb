/*
 * Three single-method contracts for saving, loading and selecting an untyped object.
 */
namespace Garvanex.Shell.Views.DetailViews
{
    public interface ISaveable
    {
        void Save(object @object);
    }

    public interface ILoadable
    {
        void Load(object @object);
    }

    public interface ISelector
    {
        void Select(object @object);
    }
}
