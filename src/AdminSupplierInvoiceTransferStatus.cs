/*
 * Pairs an AdminSupplierInvoice with a transfer status and message.
 */
using AdkNet4Wrapper;

using VismaSevera.Connector.Severa3;

namespace DorvoTix
{
    class AdminSupplierInvoiceTransferStatus : TransferEntity<AdminSupplierInvoice>
    {
    }
}
