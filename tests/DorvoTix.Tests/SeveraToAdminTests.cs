/*
 * Tests transfers from the stub service into the company file: accounts become customers with
 * delivery addresses and contacts, cases become projects, and products, travel expenses and work
 * types become articles. Some tests go through the screens, selecting retrieved rows and clicking
 * transfer. Others call the transfer services directly to check update paths, such as running a
 * transfer twice. Results are read back through the admin services and the file's raw rows.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DorvoTix.Controls;
using DorvoTix.Entities;
using DorvoTix.Services;
using Xunit;

namespace DorvoTix.Tests
{
    /// <summary>
    /// Kunder, Projekt and Artiklar till Administration: the service's records to the accounting
    /// system.
    /// </summary>
    public class SeveraToAdminTests : Harness
    {
        /// <summary>
        /// One account, 1050, whose company has a VAT number and head office address h1. Address d1
        /// is a second address. Contact k1 is active with two phones and an email, and contact k2
        /// has no IsActive flag.
        /// </summary>
        private const string Account =
            "<Accounts><Account><GUID>a1</GUID><CompanyGUID>c1</CompanyGUID><Name>Fjord AS</Name><Number>1050</Number>" +
            "<PaymentTerm>30</PaymentTerm><LanguageCode>en-GB</LanguageCode><CurrencyCode>EUR</CurrencyCode><UpdatedTS>2026-12-05T08:00:00</UpdatedTS></Account></Accounts>" +
            "<Companies><Company><GUID>c1</GUID><VatNumber>NO987</VatNumber><HeadOfficeAddressGUID>h1</HeadOfficeAddressGUID></Company></Companies>" +
            "<Addresses><Address><GUID>h1</GUID><CompanyGUID>c1</CompanyGUID><Addressline>Bryggen 1, Box 7</Addressline><City>Bergen</City></Address>" +
            "<Address><GUID>d1</GUID><CompanyGUID>c1</CompanyGUID><Addressline>Kaien 2, Port 3</Addressline><City>Oslo</City></Address></Addresses>" +
            "<Contacts><Contact><GUID>k1</GUID><AccountGUID>a1</AccountGUID><AddressGUID>h1</AddressGUID><FirstName>Ola</FirstName><LastName>Nordmann</LastName><IsActive>true</IsActive>" +
            "<CommunicationMethods><CommunicationMethod><Type>Phone</Type><Value>55-1</Value></CommunicationMethod><CommunicationMethod><Type>Phone</Type><Value>55-2</Value></CommunicationMethod>" +
            "<CommunicationMethod><Type>Email</Type><Value>ola@fjord.no</Value></CommunicationMethod></CommunicationMethods></Contact>" +
            "<Contact><GUID>k2</GUID><AccountGUID>a1</AccountGUID><FirstName>Kari</FirstName><LastName>Slutat</LastName></Contact></Contacts>";

        [Fact]
        public void AccountBecomesCustomerWithDeliveryAddressAndContacts()
        {
            // Company returns the file path, so the file's raw rows can be searched at the end.
            string file = Company(Table(AdkTable.Customer, Rec("0=1001", "1=Nordljus Bygg AB")));
            Severa(Account);
            var screen = Screen<SeveraAccountControl>();
            // These mappings are added after the screen opens but before the transfer, and map
            // service codes to Admin codes.
            Form.settingsDataSet.TermOfPaymentMapping.Rows.Add("30", "30 dagar");
            Form.settingsDataSet.LanguageMapping.Rows.Add("en-GB", "EN");
            // Turned off so the account is listed without a won case.
            Find<CheckBox>(screen, "chckTransferOnlyFromWon").Checked = false;
            Find<DateTimePicker>(screen, "dateTimePickerAccountsModifiedSince").Value = new DateTime(2026, 12, 1);
            Click(screen, "buttonRetrieveSeveraCustomers");
            var account = Select<SeveraAccount>(screen, "dataGridViewCustomers", a => true).Single();
            Click(screen, "buttonTransferCustomersToAdmin");

            Assert.Equal("Överförd till Administration", account.TransferMessage);
            var customer = new AdminCustomerService().GetByNumber(1050);
            Assert.Equal("Fjord AS", customer.Name);
            // The head office line splits at its comma into Bryggen 1 and Box 7.
            Assert.Equal("Bryggen 1", customer.AddressLine);
            Assert.Equal("Box 7", customer.AddressLine2);
            Assert.Equal("30 dagar", customer.CodeOfTermsOfPayment);
            Assert.Equal("EN", customer.CodeOfLanguage);
            Assert.Equal("NO987", customer.VatNumberOrganization);
            // The address that is not the head office becomes the only delivery address, split the
            // same way.
            var delivery = AdminDeliveryAddress.GetDeliveryAddressesByCustomerNumber("1050").Single();
            Assert.Equal("Kaien 2", delivery.AddressLine);
            Assert.Equal("Port 3", delivery.AddressLine2);
            // Only the active contact k1 is added, and its name joins the first and last names.
            var contact = AdminContact.GetContactsByCustomerNumber("1050").Single();
            Assert.Equal("Ola Nordmann", contact.Name);
            // The two phone methods fill Telephone and then Telephone2, and the email fills Email.
            Assert.Equal(new[] { "55-1", "55-2", "ola@fjord.no" }, new[] { contact.Telephone, contact.Telephone2, contact.Email });
            Assert.Contains("Fjord AS", Rows(file, (int)AdkTable.Customer));
        }

        [Fact]
        public void ExistingCustomerIsUpdatedWithoutAddingItsAddressesAgain()
        {
            // Another customer's delivery row after this customer's own has the same lines.
            Company(Table(AdkTable.Customer, Rec("0=1050", "1=Gammalt namn", "13=10")),
                Table(AdkTable.DeliveryAddress, Rec("0=1050", "2=Gamla vägen 1"), Rec("0=1060", "2=Kaien 2", "3=Port 3")));
            // The stub knows account 1050, which already exists as a customer with terms 10, so
            // each transfer below updates instead of adding.
            var client = Severa(Account);
            // An empty mapping set, so no term or language code is translated.
            var service = new SeveraAccountTransferService(new Settings.SettingsDataSet(), client, new AdminCustomerService());
            var account = new SeveraAccount(client.GetAccountByNumber(1050));

            Assert.Equal(SeveraAccountTransferService.TransferOutput.Updated, service.Transfer(account));
            // A second run must add neither addresses nor contacts again.
            Assert.Equal(SeveraAccountTransferService.TransferOutput.Updated, service.Transfer(account));

            var customer = new AdminCustomerService().GetByNumber(1050);
            Assert.Equal("Fjord AS", customer.Name);
            // Without a mapping the terms of payment stay as they were.
            Assert.Equal("10", customer.CodeOfTermsOfPayment);
            // Kaien 2 is added to 1050 once, even after two runs. Customer 1060's identical row
            // neither prevents that nor changes.
            Assert.Equal(new[] { "Gamla vägen 1", "Kaien 2" }, AdminDeliveryAddress.GetDeliveryAddressesByCustomerNumber("1050").Select(d => d.AddressLine));
            Assert.Equal("Port 3", AdminDeliveryAddress.GetDeliveryAddressesByCustomerNumber("1060").Single().AddressLine2);
            // Ola alone, still only once after two transfers.
            Assert.Single(AdminContact.GetContactsByCustomerNumber("1050"));
        }

        [Fact]
        public void CaseBecomesProjectWithItsCustomer()
        {
            string file = Company(Table(AdkTable.Customer, Rec("0=1001", "1=Nordljus Bygg AB")));
            // Case 100 is won and belongs to account 1050. Case 101 has no IsWon, so it must not
            // be listed.
            Severa(Account +
                "<Cases><Case><GUID>p1</GUID><CaseNumber>100</CaseNumber><Name>Kaibygge</Name><AccountNumber>1050</AccountNumber><AccountName>Fjord AS</AccountName>" +
                "<StartDate>2026-12-01T00:00:00</StartDate><IsWon>true</IsWon><UpdatedTs>2026-12-05T00:00:00</UpdatedTs></Case>" +
                "<Case><GUID>p2</GUID><CaseNumber>101</CaseNumber><AccountNumber>1050</AccountNumber><StartDate>2026-12-01T00:00:00</StartDate><UpdatedTs>2026-12-05T00:00:00</UpdatedTs></Case></Cases>");
            var screen = Screen<SeveraProjectControl>();
            Find<DateTimePicker>(screen, "dateTimePickerFrom").Value = new DateTime(2026, 12, 1);
            Click(screen, "buttonRetrieve");
            // Only won cases, as the setting is by default.
            var project = Select<SeveraCase>(screen, "dataGridViewSeveraCases", c => true).Single();
            Click(screen, "buttonTransferToAdmin");

            Assert.Equal("Lades till i Administration", project.TransferMessage);
            var adminProject = new AdminProjectService().GetByNumber(100);
            Assert.Equal("Kaibygge", adminProject.Name);
            // The case's account, which the company file did not have, is created along with the
            // project.
            Assert.Equal("Fjord AS", new AdminCustomerService().GetByNumber(1050).Name);
            Assert.Contains("Kaibygge", Rows(file, (int)AdminRegisterId.Project));
        }

        [Fact]
        public void ExistingProjectIsUpdated()
        {
            // Project 101 was closed; its case has been reopened.
            Company(Table(AdminRegisterId.Project, Rec("0=100", "1=Gammalt namn"), Rec("0=101", "6=2026-11-30", "7=1")));
            // Case 100 carries a closing date. Case 101 has none, so reopening it must clear
            // project 101's closed state.
            var client = Severa(
                "<Cases><Case><GUID>p1</GUID><CaseNumber>100</CaseNumber><Name>Kaibygge</Name><AccountNumber>1050</AccountNumber>" +
                "<StartDate>2026-12-01T00:00:00</StartDate><ClosedDate>2026-12-10T00:00:00</ClosedDate></Case>" +
                "<Case><GUID>p2</GUID><CaseNumber>101</CaseNumber><AccountNumber>1050</AccountNumber><StartDate>2026-12-01T00:00:00</StartDate></Case></Cases>");
            var service = new SeveraCaseTransferService(null, new AdminCustomerService(), client);

            Assert.Equal(SeveraCaseTransferService.TransferOutput.Updated, service.Transfer(new SeveraCase(client.GetCaseByNumber(100))));
            Assert.Equal(SeveraCaseTransferService.TransferOutput.Updated, service.Transfer(new SeveraCase(client.GetCaseByNumber(101))));

            // Reads the project register directly, in file order: 100, then 101.
            var table = new AdminTable((int)AdminRegisterId.Project);
            Assert.True(table.First());
            Assert.Equal("Kaibygge", table.GetStr((int)AdminProjectCol.ProjectName));
            Assert.True(table.GetBool((int)AdminProjectCol.ProjectClosed));
            // The closing date comes from the case's ClosedDate.
            Assert.Equal(new DateTime(2026, 12, 10), table.GetDate((int)AdminProjectCol.ClosedDate));
            Assert.Equal(new DateTime(2099, 12, 13), table.GetDate((int)AdminProjectCol.EndDate));
            Assert.True(table.Next());
            Assert.False(table.GetBool((int)AdminProjectCol.ProjectClosed));
            // Reopening clears the date to MinValue as well as clearing the flag.
            Assert.Equal(DateTime.MinValue, table.GetDate((int)AdminProjectCol.ClosedDate));
            Assert.False(table.Next());
        }

        [Fact]
        public void ProductsTravelExpensesAndWorkTypesBecomeArticles()
        {
            // RESA already exists, and the file is searched at the end.
            string file = Company(Table(AdkTable.Article, Rec("0=RESA", "1=Resa")));
            // KONS and MIL changed after 1 December. The product without a code is still listed,
            // while GAMMAL, changed in October, is not. Work type ARB has no timestamp but is
            // listed.
            Severa(
                "<Products><Product><Code>KONS</Code><Name>Konsulttimme</Name><MeasurementUnit>h</MeasurementUnit><UpdatedTs>2026-12-02T00:00:00</UpdatedTs></Product>" +
                "<Product><Name>Utan kod</Name><UpdatedTs>2026-12-02T00:00:00</UpdatedTs></Product>" +
                "<Product><Code>GAMMAL</Code><UpdatedTs>2026-10-02T00:00:00</UpdatedTs></Product></Products>" +
                "<TravelExpenses><TravelExpense><Code>MIL</Code><Name>Milersättning</Name><MeasurementUnit>km</MeasurementUnit><UpdatedTs>2026-12-02T00:00:00</UpdatedTs></TravelExpense></TravelExpenses>" +
                "<WorkTypes><WorkType><Code>ARB</Code><Name>Arbete</Name></WorkType></WorkTypes>");
            var screen = Screen<SeveraArticleControl>();
            // Maps the service unit h to the Admin unit tim for the transfer.
            Form.settingsDataSet.MeasurementUnitMapping.Rows.Add("h", "tim");
            Find<DateTimePicker>(screen, "dateTimePickerArticlesModifiedSince").Value = new DateTime(2026, 12, 1);
            Click(screen, "buttonRetrieveSeveraArticles");
            var articles = Select<SeveraArticle>(screen, "dataGridViewArticles", a => true);
            Click(screen, "buttonTransferArticlesToAdmin");

            // Listed products come first, then travel expenses, then work types.
            Assert.Equal(new[] { "KONS", null, "MIL", "ARB" }, articles.Select(a => a.ArticleNumber));
            // KONS is stored with the mapped unit.
            Assert.Equal("tim", new AdminArticleService().GetByNumber("KONS").UnitCode);
            Assert.Equal("Milersättning", new AdminArticleService().GetByNumber("MIL").Name);
            Assert.Equal("Arbete", new AdminArticleService().GetByNumber("ARB").Name);
            // The grid still shows the service's unit.
            Assert.Equal("h", articles[0].ArticleUnitCode);
            // An article without number is grey and not sent.
            Assert.False(articles[1].CanTransfer);
            Assert.Equal("Kan inte överföra artikel utan artikelnummer", articles[1].TransferMessage);
            // The product without a code writes nothing to the file.
            Assert.DoesNotContain("Utan kod", Rows(file, (int)AdkTable.Article));
        }

        [Fact]
        public void ExistingArticleIsUpdated()
        {
            Company(Table(AdkTable.Article, Rec("0=KONS", "1=Gammal", "2=st")));
            // An empty mapping set, so the unit h has nothing to map to.
            var service = new SeveraArticleTransferService(new AdminArticleService(), new Settings.SettingsDataSet());

            // An article built by hand; this service takes no client.
            var output = service.Transfer(new SeveraArticle { ArticleNumber = "KONS", ArticleName = "Konsulttimme", ArticleUnitCode = "h" });

            Assert.Equal(SeveraArticleTransferService.TransferOutput.Updated, output);
            var article = new AdminArticleService().GetByNumber("KONS");
            Assert.Equal("Konsulttimme", article.Name);
            // Without a unit mapping the unit stays as it was.
            Assert.Equal("st", article.UnitCode);
        }
    }
}
