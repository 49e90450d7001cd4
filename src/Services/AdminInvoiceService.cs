/*
 * Walks the whole Adk invoice table from First to the end with Next and copies each row into an
 * AdminInvoice. It keeps the invoices whose LastPaymentDate is on or after the date part of
 * fromDate.
 */
using AdkNet4Wrapper;
using System;
using System.Collections.Generic;
using System.Linq;
using DorvoTix.Entities;

namespace DorvoTix.Services
{
    internal class AdminInvoiceService : IAdminInvoiceService
    {
        public List<AdminInvoice> GetInvoicesUpdatedSince(DateTime fromDate)
        {
            var invoices = new List<AdminInvoice>();
            var dbInvoice = new AdminTable((int)AdkTable.Invoice);
            var nextSucceeded = dbInvoice.First();
            var invoice = new AdminInvoice(dbInvoice);

            while (nextSucceeded)
            {
                // A new object is needed for each row, because the list keeps references and each
                // AdminInvoice copies its row's values at construction.
                invoice = new AdminInvoice(dbInvoice);
                // fromDate.Date drops the time part, so a fromDate at 10:30 still accepts a
                // payment date of midnight that same day.
                if (invoice.LastPaymentDate >= fromDate.Date)
                {
                    invoices.Add(invoice);
                }
                nextSucceeded = dbInvoice.Next();
            }
            return invoices;
        }
    }
}
