/*
 * Declares fetching a Severa invoice by its number and setting an invoice's status by its GUID
 * string.
 */
namespace DorvoTix.Services
{
    interface ISeveraInvoiceService
    {
        SeveraInvoice GetInvoiceByNumber(int invoiceNumber);

        void SetInvoiceStatus(string invoiceGuid, string status);
    }
}
