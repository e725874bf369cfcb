/*
 * Provider returning UI properties for an arbitrary context object.
 */
namespace Garvanex.D2D
{
    public interface IUiPropertiesProvider
    {
        IUiProperties GetUiProperties(object context);
    }
}
