/*
 * Holds one supplier invoice built by AdminSupplierInvoiceService; it inherits transfer status and
 * message from the non-generic TransferEntity.
 */
using System;
using System.Collections.Generic;


using AdkNet4Wrapper;

using VismaSevera.Connector.Severa3.Severa3Api;

namespace DorvoTix
{
    class AdminSupplierInvoice : TransferEntity
    {
        private List<AdminSupplierInvoiceRow> _Rows;

        public string Id { get; set; }
        public DateTime Date { get; set; }
        public double Price { get; set; }
        public string Name { get; set; }
        public string ProjectId { get; set; }
        public string ProjectName { get; set; }
        public double Cost { get; set; }
        public string CurrencyCode { get; set; }
        public bool IsCreditNote { get; set; }
        /// <summary>
        /// Created on first read, so Rows is never null and the service adds lines to it directly.
        /// </summary>
        public List<AdminSupplierInvoiceRow> Rows
        {
            get
            {
                if (_Rows == null)
                    _Rows = new List<AdminSupplierInvoiceRow>();

                return _Rows;
            }
        }
    }
}
