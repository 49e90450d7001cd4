/*
 * Declares a contract that returns admin supplier invoices falling between two dates.
 */
using System;
using System.Collections.Generic;

namespace DorvoTix
{
    interface IAdminSupplierInvoiceService
    {
        List<AdminSupplierInvoice> GetSupplierInvoices(DateTime fromDate, DateTime toDate);
    }
}
