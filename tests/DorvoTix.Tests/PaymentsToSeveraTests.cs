/*
 * Checks two things: paid invoices read from the company file are listed by the payment rules, and
 * transferring them sets the chosen status and the payment date on the matching service invoices.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DorvoTix.Controls;
using DorvoTix.Entities;
using Xunit;

namespace DorvoTix.Tests
{
    /// <summary>
    /// Betalningar till Severa: paid invoices set the status and payment date in the service.
    /// </summary>
    public class PaymentsToSeveraTests : Harness
    {
        [Fact]
        public void PaidInvoicesSetStatusAndPaymentDate()
        {
            // Field 10 is the amount left and field 11 the cancelled flag. Invoice 2003 has 1
            // left, 2004 is cancelled and 2005 is dated before 1 December, so only 2001, 2002 and
            // 2006 are listed. Invoice 2002, with 0.5 left, still counts.
            Company(Table(AdkTable.Invoice,
                Rec("0=2001", "4=2026-12-04", "5=F", "7=250", "10=0", "11=0"),
                Rec("0=2002", "4=2026-12-05", "5=K", "10=0.5", "11=0"),
                Rec("0=2003", "4=2026-12-05", "5=F", "10=1", "11=0"),
                Rec("0=2004", "4=2026-12-05", "5=F", "10=0", "11=1"),
                Rec("0=2005", "4=2026-11-05", "5=F", "10=0", "11=0"),
                Rec("0=2006", "4=2026-12-05", "5=F", "10=0", "11=0")));
            // The service knows only 2001 and 2002, so 2006 must fail.
            var client = Severa(
                "<Invoices><Invoice><GUID>i1</GUID><Number>2001</Number><Status>Skickad</Status></Invoice>" +
                "<Invoice><GUID>i2</GUID><Number>2002</Number><Status>Skickad</Status></Invoice></Invoices>" +
                "<InvoiceStatuses><string>Skickad</string><string>Betald</string></InvoiceStatuses>");
            // The status dialog is only ever accepted with OK, so the status it sends comes from
            // this setting.
            Properties.Settings.Default.LastInvoiceStatusForPaid = "Betald";
            var screen = Screen<AdminInvoiceControl>();
            Find<DateTimePicker>(screen, "dateTimePickerInvoicesModifiedSince").Value = new DateTime(2026, 12, 1);
            Click(screen, "buttonRetrieveAdminInvoices");

            // Paid (less than 1.0 left) and not cancelled, paid on or after the date.
            var listed = Items<AdminInvoice>(screen, "dataGridViewAdminInvoices");
            Assert.Equal(new[] { 2001d, 2002d, 2006d }, listed.Select(i => i.Number));

            Select<AdminInvoice>(screen, "dataGridViewAdminInvoices", i => true);
            // Click blocks on the modal status dialog, and the timer's tick presses that dialog's
            // accept button.
            using (var timer = new Timer { Interval = 50 })
            {
                // Answers the status question with OK as soon as it opens.
                timer.Tick += (s, e) => Application.OpenForms.OfType<TransferInvoice>().FirstOrDefault()?.AcceptButton.PerformClick();
                timer.Start();
                Click(screen, "buttonTransferToSevera");
            }

            var paid = client.GetInvoiceByNumber(2001);
            Assert.Equal("Betald", paid.Status);
            // The payment date is the invoice's field 4.
            Assert.Equal(new DateTime(2026, 12, 4), paid.PaymentDate);
            Assert.Equal("Betald", client.GetInvoiceByNumber(2002).Status);
            Assert.Equal(new[] { TransferStatus.Success, TransferStatus.Success, TransferStatus.Failed }, listed.Select(i => i.TransferStatus).ToArray());
            Assert.Equal("Fakturan finns inte i Severa.", listed[2].TransferMessage);
        }
    }
}
