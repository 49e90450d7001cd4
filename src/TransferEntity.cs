/*
 * Carries the transfer status and message for one item; the generic form also holds the item as
 * Entity.
 */
namespace DorvoTix
{
    public class TransferEntity<T>
    {
        public string TransferMessage { get; set; }

        public TransferStatus TransferStatus { get; set; }

        public T Entity { get; set; }
    }

    public class TransferEntity
    {
        public string TransferMessage { get; set; }

        public TransferStatus TransferStatus { get; set; }
    }
}
