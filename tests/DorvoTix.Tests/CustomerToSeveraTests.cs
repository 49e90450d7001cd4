/*
 * Drives the customer screen end to end against a stub company file and a stub service client.
 * Each test retrieves changed customers, selects them, transfers them, and then checks what the
 * client holds. The data is built with Company and Severa before the screen opens. The test that
 * meets a question answers it with a timer while the transfer runs.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DorvoTix.Tests
{
    /// <summary>
    /// Kunder till Severa: customers in Administration to accounts in the service.
    /// </summary>
    public class CustomerToSeveraTests : Harness
    {
        /// <summary>
        /// Sets field 19 to a time after the 1 December date that Retrieve uses, so a record
        /// carrying it counts as changed.
        /// </summary>
        private const string Changed = "19=2026-12-10 08:00:00";

        private AdminCustomerControl Retrieve()
        {
            var screen = Screen<AdminCustomerControl>();
            Find<DateTimePicker>(screen, "dateTimePickerCustomersModifiedSince").Value = new DateTime(2026, 12, 1);
            Click(screen, "buttonRetrieveAdminCustomers");
            return screen;
        }

        [Fact]
        public void NewCustomerIsAddedWithDeliveryAddressAndContacts()
        {
            // Only 1001 should be listed, because 1002 changed before 1 December and 1003 has
            // field 18 set. The second Anna row differs only in case, so it adds neither a contact
            // nor a method. The table-57 row becomes the visit address.
            Company(
                Table(AdkTable.Customer,
                    Rec("0=1001", "1=Nordljus Bygg AB", "2=Storgatan 1", "4=111 22", "5=Stockholm", "13=30", Changed),
                    Rec("0=1002", "1=Gammal AB", "19=2026-11-01 08:00:00"),
                    Rec("0=1003", "1=Inaktiv AB", "18=1", Changed)),
                Table(69,
                    Rec("2=Anna Lindqvist", "3=1001", "6=08-123", "9=anna@nordljus.se", "11=Box 1"),
                    Rec("2=anna lindqvist", "3=1001", "8=070-1"),
                    Rec("2=Erik Sandberg", "3=1001", "8=070-2")),
                Table(57, Rec("0=1001", "1=Lager", "2=Lagervägen 3", "3=Port 4", "7=Älvsjö")));
            var client = Severa("<InvoiceStatuses />");
            var form = Retrieve();
            // Admin code 30 in customer field 13 maps back to service code 20, which the account's
            // PaymentTerm must then show.
            Form.settingsDataSet.TermOfPaymentMapping.Rows.Add("20", "30");

            var listed = Items<AdminCustomer>(form, "dataGridViewAdminCustomers");
            Assert.Equal(new[] { "1001" }, listed.Select(c => c.Number));
            Select<AdminCustomer>(form, "dataGridViewAdminCustomers", c => true);
            Click(form, "buttonTransferCustomersToSevera");

            Assert.Equal("Lades till Severa", listed[0].TransferMessage);
            var account = client.GetAccountByNumber(1001);
            Assert.Equal("Nordljus Bygg AB", account.Name);
            Assert.Equal(20, account.PaymentTerm);
            var addresses = client.GetAddressesByAccountGuid(account.GUID);
            Assert.Contains(addresses, a => a.Addressline == "Lagervägen 3, Port 4" && a.IsVisitAddress);
            Assert.Contains(addresses, a => a.Addressline == "Storgatan 1" && a.IsBillingAddress);
            var contacts = client.GetContactsByAccountGuid(account.GUID);
            Assert.Equal(new[] { "Anna", "Erik" }, contacts.Select(c => c.FirstName).OrderBy(n => n));
            var anna = contacts.Single(c => c.FirstName == "Anna");
            Assert.Equal("Lindqvist", anna.LastName);
            Assert.Equal(new[] { "Phone", "Email" }, anna.CommunicationMethods.Select(m => m.Type));
        }

        [Fact]
        public void CustomersThatCannotBeSentAreMarked()
        {
            // Three faults at once: a blank number, a name the service holds under number 1020,
            // and a number containing a letter.
            Company(Table(AdkTable.Customer,
                Rec("0=", "1=Utan nummer AB", Changed),
                Rec("0=1004", "1=Ekdahl & Söner AB", Changed),
                Rec("0=10A5", "1=Bokstav AB", Changed)));
            var client = Severa("<Accounts><Account><GUID>a1</GUID><CompanyGUID>c1</CompanyGUID><Name>Ekdahl &amp; Söner AB</Name><Number>1020</Number></Account></Accounts>");
            var form = Retrieve();

            // A customer without number is grey and not sent; a name the service has under
            // another number fails the customer.
            var rows = Select<AdminCustomer>(form, "dataGridViewAdminCustomers", c => c.Number != "10A5");
            Click(form, "buttonTransferCustomersToSevera");
            // rows[0] is the blank-number customer. It is skipped, so its status never leaves
            // NotTransferred.
            Assert.False(rows[0].CanTransfer);
            Assert.Equal(TransferStatus.NotTransferred, rows[0].TransferStatus);
            Assert.Equal(TransferStatus.Failed, rows[1].TransferStatus);
            Assert.Equal("En kund med namnet Ekdahl & Söner AB finns redan i Visma Severa.", rows[1].TransferMessage);

            // A number that is not numeric fails that customer alone, before anything is sent.
            var letters = Select<AdminCustomer>(form, "dataGridViewAdminCustomers", c => c.Number == "10A5").Single();
            Click(form, "buttonTransferCustomersToSevera");
            Assert.Equal(TransferStatus.Failed, letters.TransferStatus);
            Assert.Equal("Can't transfer customers with non-numeric customer numbers", letters.TransferMessage);
            // The failure comes before anything is sent, so no account with that name exists.
            Assert.Null(client.GetAccountByName("Bokstav AB"));
        }

        [Fact]
        public void AccountWithTheSameNumberUnderAnotherNameIsUpdatedWhenTheUserSaysSo()
        {
            Company(Table(AdkTable.Customer, Rec("0=1001", "1=Nordljus Bygg AB", "2=Storgatan 1", Changed)));
            // The same number 1001 exists under a shorter name, so the transfer asks before
            // overwriting it.
            var client = Severa("<Accounts><Account><GUID>a1</GUID><CompanyGUID>c1</CompanyGUID><Name>Nordljus Bygg</Name><Number>1001</Number></Account></Accounts>" +
                "<Companies><Company><GUID>c1</GUID></Company></Companies>");
            var form = Retrieve();
            var customer = Select<AdminCustomer>(form, "dataGridViewAdminCustomers", c => true).Single();
            string question = null;
            // Click blocks while the question is shown modally. The Windows Forms timer still
            // ticks every 50 ms through that dialog's message loop.
            using (var timer = new Timer { Interval = 50 })
            {
                // Answers the question with Uppdatera as soon as it opens.
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Controls.ContainsKey("button101"));
                    // Keeps the last question text seen, so a tick with no dialog open does not
                    // clear it.
                    question = dialog?.Controls["labelMainInstruction"].Text ?? question;
                    (dialog?.Controls["button101"] as Button)?.PerformClick();
                };
                timer.Start();
                Click(form, "buttonTransferCustomersToSevera");
            }

            Assert.Equal("Kunden Nordljus Bygg AB finns redan i Visma Severa med nummer 1001", question);
            Assert.Equal("Uppdaterad i Severa", customer.TransferMessage);
            // Answering with button101 renames the existing account a1 and adds the customer's
            // address to it.
            Assert.Equal("Nordljus Bygg AB", client.GetAccountByNumber(1001).Name);
            Assert.Contains(client.GetAddressesByAccountGuid("a1"), a => a.Addressline == "Storgatan 1");
        }
    }
}
