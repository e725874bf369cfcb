/*
 * Error codes sent in ActivationReply.Error. None (0) gives empty text from GetErrorText.
 */
namespace activation
{
    public enum RequestError
    {
        None = 0,
        Internal = 1,
        Input = 2,
        Hardware = 3,
        PurchaseId = 4,
        Activated = 5,
        Retry = 6,
        Incompatible = 7,
        VirtualMachine = 8,
        SupportExpired = 9,
    };
}
