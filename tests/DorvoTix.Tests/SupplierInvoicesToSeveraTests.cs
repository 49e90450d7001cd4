/*
 * Tests supplier invoice rows sent as items to the service's projects. First it goes through the
 * screen with retrieval by date. Then it calls AdminSupplierInvoiceTransferService directly to
 * check which rows are left out, how credit notes reverse, and which faults stop a whole invoice
 * before any item is added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DorvoTix.Controls;
using Xunit;

namespace DorvoTix.Tests
{
    /// <summary>
    /// Leverantörsfakturor till Severa: supplier invoice rows become items on their projects.
    /// </summary>
    public class SupplierInvoicesToSeveraTests : Harness
    {
        /// <summary>
        /// Case 100 is open in EUR, 101 is closed, and 102 is in USD, which has no rate. SEK has
        /// rate 1 and EUR has rate 0.1.
        /// </summary>
        private const string Cases =
            "<Cases><Case><GUID>c100</GUID><CaseNumber>100</CaseNumber><CurrencyShortform>EUR</CurrencyShortform></Case>" +
            "<Case><GUID>c101</GUID><CaseNumber>101</CaseNumber><CurrencyShortform>SEK</CurrencyShortform><IsClosed>true</IsClosed></Case>" +
            "<Case><GUID>c102</GUID><CaseNumber>102</CaseNumber><CurrencyShortform>USD</CurrencyShortform></Case></Cases>" +
            "<Currencies><Currency><IsoCode>SEK</IsoCode><Rate>1</Rate></Currency><Currency><IsoCode>EUR</IsoCode><Rate>0.1</Rate></Currency></Currencies>";

        [Fact]
        public void RowsBecomeItemsOnTheProject()
        {
            // Invoice 5001 on project 100 nests its rows in field 36: 600 on account 4010 and a
            // Moms row of 250. Invoice 5002 is dated November, so it falls outside the range.
            Company(
                Table(AdminRegisterId.Project, Rec("0=100", "1=Kontorsombyggnad")),
                Table(8,
                    Rec("0=5001", "6=Bygghandeln AB", "8=2026-12-03", "12=F", "13=1250", "16=250", "21=100", "37=2",
                        "36=" + Rec("10=600", "11=4010", "14=Byggmaterial") + Rec("10=250", "11=2641", "14=Moms")),
                    Rec("0=5002", "8=2026-11-03", "21=100", "37=0")));
            var client = Severa(Cases);
            // A 120 percent cost percentage raises the cost to the item price.
            Properties.Settings.Default.CostPercentage = 120;
            var screen = Screen<AdminSupplierInvoiceControl>();
            Find<DateTimePicker>(screen, "dateTimePickerFrom").Value = new DateTime(2026, 12, 1);
            Find<DateTimePicker>(screen, "dateTimePickerTo").Value = new DateTime(2026, 12, 31);
            Click(screen, "buttonRetrieveSupplierInvoices");

            var invoice = Items<AdminSupplierInvoice>(screen, "dataGridViewSupplierInvoices").Single();
            Assert.Equal("Kontorsombyggnad", invoice.ProjectName);
            Select<AdminSupplierInvoice>(screen, "dataGridViewSupplierInvoices", i => true);
            Click(screen, "buttonTransferToSevera");

            Assert.Equal(TransferStatus.Success, invoice.TransferStatus);
            // Only the Byggmaterial row becomes an item; the Moms row is left out.
            var item = client.GetItemsByCaseGuid("c100").Single();
            // Item names join the invoice number and the row text.
            Assert.Equal("5001 - Byggmaterial", item.Name);
            // Worked example: 600 × 1.2 cost percentage × 0.1 EUR rate = 72, while UnitCost keeps
            // 600.
            Assert.Equal(600m * 1.2m * 0.1m, item.UnitPrice);
            Assert.Equal(600m, item.UnitCost);
            Assert.Equal(1m, item.Quantity);
            Assert.Equal(new DateTime(2026, 12, 3), item.EventDate);
            // The transfer records its own time as the last supplier invoice transfer.
            Assert.True(SettingsUtility.GetParsedSettingValue<DateTime>(SettingsUtility.SettingsType.LastSupplierInvoiceTransferDateToSevera) > DateTime.Now.AddMinutes(-1));

            // The same invoice again is refused row by row.
            Select<AdminSupplierInvoice>(screen, "dataGridViewSupplierInvoices", i => true);
            // An item with the same name now exists, so the invoice fails.
            Click(screen, "buttonTransferToSevera");
            Assert.Equal(TransferStatus.Failed, invoice.TransferStatus);
            Assert.Contains("5001 - Byggmaterial finns redan i Severa", invoice.TransferMessage);
        }

        private static AdminSupplierInvoice Invoice(string project, params AdminSupplierInvoiceRow[] rows)
        {
            // Id 7 makes every item name start with "7 - ".
            var invoice = new AdminSupplierInvoice { Id = "7", ProjectId = project, Date = new DateTime(2026, 12, 1) };
            invoice.Rows.AddRange(rows);
            return invoice;
        }

        private static AdminSupplierInvoiceRow Row(string name, double price = 100, string account = "4010", string project = null)
        {
            return new AdminSupplierInvoiceRow { Name = name, Price = price, CostAccountNumber = account, ProjectId = project };
        }

        /// <summary>
        /// Runs a transfer with account 2640 blocked and returns the message of the
        /// InvalidOperationException it must throw.
        /// </summary>
        private string Fails(AdminSupplierInvoice invoice)
        {
            return Assert.Throws<InvalidOperationException>(() => new AdminSupplierInvoiceTransferService().Transfer(invoice, 100, new[] { "2640" })).Message;
        }

        [Fact]
        public void SummaryRowsAndBlockedAccountsAreLeftOutAndCreditNotesReverse()
        {
            var client = Severa(Cases + "<Products><Product><Code>KOST</Code></Product></Products>");
            Properties.Settings.Default.DefaultProductCode = "KOST";
            // Total and Moms are left out as summary rows and the 2640 row as blocked, which
            // leaves Frakt and Egen rad.
            var invoice = Invoice("100", Row("Total"), Row("Moms"), Row("Ingående moms", account: "2640"), Row("Frakt", 50), Row("Egen rad", project: "100"));
            // A credit note gives each item a quantity of -1.
            invoice.IsCreditNote = true;

            var items = new AdminSupplierInvoiceTransferService().Transfer(invoice, 100, new List<string> { "2640" });

            Assert.Equal(new[] { "7 - Frakt", "7 - Egen rad" }, items.Select(i => i.Name));
            Assert.All(items, i => Assert.Equal(-1m, i.Quantity));
            // Items take the default product code, which must exist among the service's products.
            Assert.All(items, i => Assert.Equal("KOST", i.ProductCode));
            Assert.Equal(2, client.GetItemsByCaseGuid("c100").Length);
        }

        [Fact]
        public void InvoicesThatCannotBeSentAddNothing()
        {
            // Item "7 - Sänd" already exists on case 100.
            var client = Severa(Cases + "<Items><Item><GUID>i1</GUID><CaseGUID>c100</CaseGUID><Name>7 - Sänd</Name></Item></Items>");
            Assert.Contains("Projekt nummer: 999 existerar inte i Severa", Fails(Invoice("999", Row("A"))));
            // An empty project fails row by row, and the message names the row.
            Assert.Contains("7 - A:  Projektet finns inte i Severa", Fails(Invoice("", Row("A"))));
            Assert.Contains("stängda projektet", Fails(Invoice("101", Row("A"))));
            Assert.Contains("Valutakursen existerar inte", Fails(Invoice("102", Row("A"))));
            // One row already sent stops the whole invoice, its new rows too.
            Assert.Contains("7 - Sänd finns redan i Severa", Fails(Invoice("100", Row("Ny"), Row("Sänd"))));
            // Still only the earlier item: nothing from the refused invoices was added.
            Assert.Single(client.GetItemsByCaseGuid("c100"));

            Properties.Settings.Default.DefaultProductCode = "SAKNAS";
            // A default product code that the service lacks also stops the invoice.
            Assert.Contains("Produkten med kod SAKNAS hittades inte i Severa", Fails(Invoice("100", Row("Ny"))));
        }
    }
}
