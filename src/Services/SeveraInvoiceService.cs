/*
 * Thin Severa invoice access on the base class client. It fetches an invoice by number wrapped as
 * a SeveraInvoice, or null, and sets an invoice's status by GUID.
 */
using VismaSevera.Connector.Severa3;

namespace DorvoTix.Services
{
    internal class SeveraInvoiceService : ServiceBase, ISeveraInvoiceService
    {
        public SeveraInvoice GetInvoiceByNumber(int invoiceNumber)
        {
            SeveraInvoice severaInvoice = null;
            VismaSevera.Connector.Severa3.Severa3Api.Invoice invoice = _Severa3Api.GetInvoiceByNumber(invoiceNumber);
            if (invoice != null)
            {
                severaInvoice = new SeveraInvoice(invoice);
            }
            return severaInvoice;
        }

        /// <summary>
        /// The GUID and status are passed straight to the client without any check here.
        /// </summary>
        public void SetInvoiceStatus(string invoiceGuid, string status)
        {
            _Severa3Api.SetInvoiceStatus(invoiceGuid, status);
        }
    }
}
