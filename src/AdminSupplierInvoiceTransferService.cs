/*
 * Transfer turns each row of an Admin supplier invoice into a Severa item on the case named by the
 * row's or the invoice's project number. Rows that cannot be placed, are closed, are already in
 * Severa or lack a currency are not sent; a message is written for each into one StringBuilder.
 * Items are added to Severa only if no problem was found. Any message, including one from a failed
 * add, ends the call with an InvalidOperationException holding all of them. Currencies are loaded
 * from Severa on first use and kept for the life of the instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using AdkNet4Wrapper;
using VismaSevera.Connector.Severa3;
using Severa3Api = VismaSevera.Connector.Severa3.Severa3Api;

namespace DorvoTix
{
    /// <summary>
    /// Class for transfering Supplier invoices to Severa
    /// </summary>
    internal class AdminSupplierInvoiceTransferService : IAdminSupplierInvoiceTransferService
    {
        /// <summary>
        /// Client built once in the constructor and used for every Severa call in this class.
        /// </summary>
        private readonly Severa3Client _SeveraApi;
        /// <summary>
        /// Cache behind Currencies; null until the first read.
        /// </summary>
        private List<Severa3Api.Currency> _Currencies;
        protected List<Severa3Api.Currency> Currencies 
        { 
            get 
            {
                // Lazy load: GetCurrencies is called at most once per instance, so rate changes in
                // Severa are not seen by a live instance.
                if (_Currencies == null)
                {
                    _Currencies = new List<Severa3Api.Currency>(_SeveraApi.GetCurrencies());
                }

                return _Currencies;
            } 
        }

        /// <summary>
        /// Initializes a new instance of the AdminSupplierInvoiceTransferService class
        /// </summary>
        public AdminSupplierInvoiceTransferService()
        {
            // Endpoint and key come from application settings at construction time.
            _SeveraApi = new Severa3Client(Properties.Settings.Default.SeveraAPIUrl, Properties.Settings.Default.SeveraAPIKey);
        }

        /// <summary>
        /// Transfers the supplier invoice rows of a supplier invoice to Severa as items
        /// </summary>
        /// <param name="supplierInvoice">The supplier invoice</param>
        /// <param name="costPercentage">The percentage of the cost that should be added to the item</param>
        /// <returns>The added Severa3 items</returns>
        public List<Severa3Api.Item> Transfer(AdminSupplierInvoice supplierInvoice, int costPercentage, IEnumerable<string> blockedCostAccounts)
        {
            var itemsToAdd = new List<Severa3Api.Item>();
            var itemsByCaseGuid = new Dictionary<string, List<Severa3Api.Item>>();
            Severa3Api.Case invoiceCase = null;
            var itemAddExceptions = new StringBuilder();

            // A non-numeric or null project id also yields null here, because GetCaseByProjectId
            // returns null when parsing fails.
            if(supplierInvoice.ProjectId != "")
            {
                invoiceCase = GetCaseByProjectId(supplierInvoice.ProjectId);
            }

            // An empty code means items get ProductType "Subcontracting" instead of a product
            // code.
            var itemProductCode = Properties.Settings.Default.DefaultProductCode;
            
            // Throw an exception if the selected product code doesn't exist. We don't want to transfer anything until this is fixed.
            if (itemProductCode != string.Empty && _SeveraApi.GetProductByCode(itemProductCode) == null)
                throw new InvalidOperationException(string.Format("Produkten med kod {0} hittades inte i Severa. Lägg till produkten under Verktyg - Inställningar eller ändra inställningen för vald produktkod", itemProductCode));

            foreach (var row in supplierInvoice.Rows)
            {
                // Summary rows are matched by exact, case-sensitive name and never transferred.
                if(row.Name == "Total" || row.Name == "Moms")
                {
                    continue;
                }
                // A null list blocks nothing; a row is skipped when its cost account equals any
                // blocked entry.
                if (blockedCostAccounts != null && blockedCostAccounts.Any(a => a == row.CostAccountNumber))
                {
                    continue;
                }

                var item = new Severa3Api.Item();
                Severa3Api.Case rowCase = null;
                
                if (itemProductCode != string.Empty)
                {
                    item.ProductCode = itemProductCode;
                }
                else
                {
                    item.ProductType = "Subcontracting";
                }
                
                if (!string.IsNullOrEmpty(row.ProjectId))
                {
                    // The first row case found becomes the invoice case when the invoice's own
                    // project was not found. Rows without a project id that come earlier have
                    // already been rejected, so row order matters.
                    rowCase = GetCaseByProjectId(row.ProjectId);
                    if (rowCase != null)
                    {
                        item.CaseGUID = rowCase.GUID;
                        if (invoiceCase == null)
                        {
                            invoiceCase = rowCase;
                        }
                    }
                }
                else if (invoiceCase != null)
                {
                    item.CaseGUID = invoiceCase.GUID;
                }

                // The name doubles as the duplicate key in Severa, e.g. invoice 4711 row "Frakt"
                // gives "4711 - Frakt".
                item.Name = string.Format("{0} - {1}", supplierInvoice.Id, row.Name);

                if (string.IsNullOrEmpty(item.CaseGUID))
                {
                    itemAddExceptions.AppendLine(item.Name + ":  Projektet finns inte i Severa");
                    continue;
                }

                // Only null when the case came from the invoice fallback; it is fetched so its
                // closed flag and currency can be checked.
                if (rowCase == null)
                {
                    rowCase = _SeveraApi.GetCaseByGuid(item.CaseGUID);
                }

                if (rowCase.IsClosed)
                {
                    itemAddExceptions.AppendLine(item.Name + string.Format(": Det går inte att lägga till kostnader till det stängda projektet {0}", rowCase.CaseNumber));
                    continue;
                }
                
                // Existing items are fetched once per case per call; items built in this call are
                // not added to this cache.
                if (!itemsByCaseGuid.ContainsKey(item.CaseGUID))
                {
                    var itemsInSevera = _SeveraApi.GetItemsByCaseGuid(item.CaseGUID);
                    itemsByCaseGuid.Add(item.CaseGUID, itemsInSevera.ToList());
                }

                if (itemsByCaseGuid[item.CaseGUID].Where(i => i.Name == item.Name).FirstOrDefault() != null)
                {
                    itemAddExceptions.AppendLine("Leverantörsfaktura raden:" + item.Name + " finns redan i Severa");
                    continue;
                }

                // The currency is found by the case's ISO code; a missing currency rejects only
                // this row.
                var currency = Currencies.Where(i => i.IsoCode == (rowCase != null ? rowCase.CurrencyShortform : invoiceCase.CurrencyShortform)).FirstOrDefault();
                if (currency == null)
                {
                    itemAddExceptions.AppendLine("Valutakursen existerar inte på fakturan");
                    continue;
                }

                item.EventDate = supplierInvoice.Date;

                // Cost plus markup, converted with the case currency rate. Price 1000,
                // costPercentage 120, rate 1.0 gives UnitPrice 1200; with rate 0.1 it gives 120.
                // UnitCost stays 1000, unconverted.
                var price = (decimal)row.Price * ((decimal)costPercentage / 100);
                price = currency.Rate * price;
                item.UnitPrice = price;
                item.UnitCost = (decimal)row.Price;
                
                // Credit notes are sent as one negative unit so the price stays positive.
                item.Quantity = supplierInvoice.IsCreditNote ? -1 : 1;
                item.Description = item.Name;
                itemsToAdd.Add(item);
            }

            // Reached when no case was resolved at all, which also covers an invoice with no rows
            // left after filtering.
            if (invoiceCase == null)
            {
                itemAddExceptions.AppendLine("Projekt nummer: " + supplierInvoice.ProjectId + " existerar inte i Severa");
            }

            // All rows are validated before anything is written, so one bad row stops the whole
            // invoice.
            if (itemAddExceptions.Length == 0)
            {
                foreach (var item in itemsToAdd)
                {
                    try
                    {
                        _SeveraApi.AddNewItem(item);
                    }
                    catch (Severa3ClientException ex)
                    {
                        // The loop continues after a failed add; adds that succeeded earlier are
                        // not undone here.
                        itemAddExceptions.AppendLine(ex.Message);
                    }
                }
            }

            if (itemAddExceptions.Length > 0)
            {
                throw new InvalidOperationException(itemAddExceptions.ToString());
            }
            
            return itemsToAdd;


        }

        private Severa3Api.Case GetCaseByProjectId(string projectId)
        {
            // Project ids are Severa case numbers; a non-numeric id returns null without calling
            // Severa.
            long caseNumber;
            if (!long.TryParse(projectId, out caseNumber))
            {
                return null;
            }

            return _SeveraApi.GetCaseByNumber(caseNumber);
        }
    }
}
