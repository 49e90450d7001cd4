/*
 * Copies one invoice row from the Adk invoice table into plain properties, so services can filter
 * and compare invoices after the cursor moves on. The constructor copies the current row through
 * LoadNext. IsCreditNote derives a credit note flag from the voucher type abbreviation.
 */
using AdkNet4Wrapper;
using System;


namespace DorvoTix.Entities
{
    class AdminInvoice : TransferEntity
    {
        public DateTime Date { get; set; }
        public DateTime LastPaymentDate { get; set; }
        public DateTime LastUpdated { get; set; }
        public double Number { get; set; }
        public string CustomerName { get; set; }
        public string CustomerNumber { get; set; }
        public string AdminInvoiceTypeAbbr { get; set; }
        public string AdminInvoiceTypeFull { get; set; }
        public double TotalInHomeCurrency { get; set; }
        public bool Cancelled { get; set; }

        /// <summary>
        /// True when the voucher type abbreviation is "k" in either case, e.g. "K" or "k". LoadNext
        /// must have set the abbreviation first.
        /// </summary>
        public bool IsCreditNote
        {
            get { return AdminInvoiceTypeAbbr.ToLower() == "k"; }
        }

        public AdminInvoice(AdminTable dbInvoice)
        {
            LoadNext(dbInvoice);
        }


        public void LoadNext(AdminTable dbInvoice)
        {
            LastUpdated = dbInvoice.GetTimestamp((int)AdkInvoice.ChangedOn);
            Date = dbInvoice.GetDate((int)AdkInvoice.InvoiceDate);
            Number = dbInvoice.GetDouble((int)AdkInvoice.InvoiceNumber);
            CustomerName = dbInvoice.GetStr((int)AdkInvoice.CustomerName1);
            CustomerNumber = dbInvoice.GetStr((int)AdkInvoice.CustomerNumber);
            LastPaymentDate = dbInvoice.GetDate((int)AdkInvoice.PaymentDate);
            AdminInvoiceTypeAbbr = dbInvoice.GetStr((int)AdkInvoice.VoucherType);
            AdminInvoiceTypeFull = dbInvoice.GetStr((int)AdkInvoice.VoucherTypeDescription);
            // Holds the value of the remaining-in-home-currency column.
            TotalInHomeCurrency = dbInvoice.GetDouble((int)AdkInvoice.RemainingInHomeCurrency);
            Cancelled = dbInvoice.GetBool((int)AdkInvoice.Cancelled);
        }
    }
}
