/*
 * Plain holder for one supplier invoice line, filled by AdminSupplierInvoiceService and collected
 * in AdminSupplierInvoice.Rows.
 */
using AdkNet4Wrapper;

using VismaSevera.Connector.Severa3;

namespace DorvoTix
{
    class AdminSupplierInvoiceRow
    {
        public string Name { get; set; }
        public string ProjectId { get; set; }
        public double Price { get; set; }
        public double Cost { get; set; }
        public string CostAccountNumber { get; set; }
    }
}
