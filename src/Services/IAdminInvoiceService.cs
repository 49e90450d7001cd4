/*
 * Declares retrieval of admin invoices that were updated since a given date.
 */
using System;
using System.Collections.Generic;
using DorvoTix.Entities;

namespace DorvoTix.Services
{
    interface IAdminInvoiceService
    {
        List<AdminInvoice> GetInvoicesUpdatedSince(DateTime fromDate);
    }
}
