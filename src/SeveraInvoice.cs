/*
 * Wraps an Invoice entity and exposes its number, account, dates and totals as read-only
 * properties. CaseNames and CostCenterNumbers are not read from the entity; callers fill them. The
 * parameterless constructor leaves Entity null, so Entity must be set before the wrapper
 * properties are read.
 */
using System;
using System.Collections.Generic;

using VismaSevera.Connector.Severa3.Severa3Api;
using VismaSevera.Connector.Severa3;

namespace DorvoTix
{
    class SeveraInvoice : TransferEntity<Invoice>
    {
        public SeveraInvoice()
        {

        }

        public SeveraInvoice(Invoice invoice)
        {
            Entity = invoice;
        }

        #region Wrapper

        public long? Number
        {
            get { return Entity.Number; }
        }

        public string Notes
        {
            get { return Entity.Notes; }
        }

        public long? AccountNumber
        {
            get { return Entity.AccountNumber; }
        }

        public string AccountName
        {
            get { return Entity.AccountName; }
        }

        public string BusinessUnitCode
        {
            get { return Entity.BusinessUnitCode; }
        }

        public DateTime Date
        {
            get { return Entity.Date; }
        }

        public DateTime DueDate
        {
            get { return Entity.DueDate; }
        }

        /// <summary>
        /// Plain settable text kept on the wrapper; nothing here derives it from the invoice.
        /// </summary>
        public string CaseNames { get; set; }

        public string CostCenterNumbers { get; set; }

        /// <summary>
        /// Both totals are read through the entity's InvoiceDetails.
        /// </summary>
        public decimal InvoiceTotalVatExcludedAmount
        {
            get { return Entity.InvoiceDetails.invoiceTotalVatExcludedAmount; }
        }

        public decimal invoiceTotalVatIncludedAmount
        {
            get { return Entity.InvoiceDetails.invoiceTotalVatIncludedAmount; }
        }

        #endregion
    }
}
