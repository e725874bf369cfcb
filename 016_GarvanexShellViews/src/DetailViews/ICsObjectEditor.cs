/*
 * Contract for loading an existing object or creating a new one, within a resource context.
 */
namespace Garvanex.Shell.Views.DetailViews
{
    public interface ICsObjectEditor
    {
        void LoadObject(object @object);

        void CreateObject();

        ResourceContext Context { get; set; }
    }
}
