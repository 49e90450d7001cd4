/*
 * Enumerates three transfer outcomes; NotTransferred is first, so it is the enum's default value.
 */
namespace DorvoTix
{
    public enum TransferStatus
    {
        NotTransferred,
        Success,
        Failed
    }
}
