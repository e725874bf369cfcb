/*
 * Kinds of request, copied from ActivationRequest into ActivationReply; numbering starts at 1.
 */
namespace activation
{
    public enum RequestType
    {
        Activation = 1,
        Free = 2,
        Deactivation = 3,
    }
}
