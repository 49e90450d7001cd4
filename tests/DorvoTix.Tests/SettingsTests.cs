/*
 * Covers what persists. The settings dialog writes application settings and the mapping file only
 * on OK. A reload and a fresh SettingsDataSet read back the same values. SettingsUtility falls
 * back to defaults for what it cannot read, and AdvancedList sorts on one or several properties.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DorvoTix.Dialogs;
using DorvoTix.Settings;
using Xunit;

namespace DorvoTix.Tests
{
    /// <summary>
    /// Verktyg - Inställningar and the settings the screens keep between runs.
    /// </summary>
    public class SettingsTests : Harness
    {
        /// <summary>
        /// Shows the dialog modelessly so the test can edit it, presses the named button, and then
        /// lets pending messages run before the using block disposes the dialog.
        /// </summary>
        private static void Answer(SettingsDataSet mappings, string button, Action<SettingsDialog> edit)
        {
            using (var dialog = new SettingsDialog(mappings))
            {
                dialog.Show();
                edit(dialog);
                Find<Button>(dialog, button).PerformClick();
                Application.DoEvents();
            }
        }

        [Fact]
        public void SettingsAndMappingsAreKeptAcrossARestart()
        {
            // An empty company and service are enough, since only settings are under test.
            Company();
            Severa("");
            // The program's start reads the company file setting.
            Assert.Equal("stubs/example/company.xml", Properties.Settings.Default.CompanyFile);
            Screen<AdminCustomerControl>();
            // Saved outside the dialog, this value must also survive the reload below.
            SettingsUtility.SaveSetting(SettingsUtility.SettingsType.LastCaseTransferDateToAdmin, new DateTime(2026, 12, 3, 10, 0, 0));
            Answer(Form.settingsDataSet, "buttonOk", dialog =>
            {
                Find<TextBox>(dialog, "textBoxSeveraAPIUrl").Text = "file:/data/severa.xml";
                Find<TextBox>(dialog, "textBoxSeveraAPIKey").Text = "nyckel";
                Find<TextBox>(dialog, "textBoxDefaultProductCode").Text = "KOST";
                Find<TextBox>(dialog, "textBoxBlockedCostAccounts").Text = "2640, 2641";
                Find<DataGridView>(dialog, "dataGridViewTermOfPaymentMapping").Rows.Add("30", "30 dagar");
                Find<DataGridView>(dialog, "dataGridViewLanguageMapping").Rows.Add("en-GB", "EN");
                Find<DataGridView>(dialog, "dataGridViewMeasurementUnitMapping").Rows.Add("h", "tim");
            });
            // Cancel must discard these edits: the product code stays KOST and the sv-SE row never
            // reaches the file.
            Answer(Form.settingsDataSet, "buttonCancel", dialog =>
            {
                Find<TextBox>(dialog, "textBoxDefaultProductCode").Text = "ANNAN";
                Find<DataGridView>(dialog, "dataGridViewLanguageMapping").Rows.Add("sv-SE", "SV");
            });

            // They take effect at once, and a restart reads them again.
            Assert.Equal("tim", Form.settingsDataSet.MeasurementUnitMapping.Single().Admin);
            // Drops the in-memory values and reads the stored settings again, as a restart would.
            Properties.Settings.Default.Reload();
            // A fresh set loaded from the file, not the form's in-memory one.
            var mappings = new SettingsDataSet();
            mappings.Load();
            Assert.Equal("file:/data/severa.xml", Properties.Settings.Default.SeveraAPIUrl);
            Assert.Equal("nyckel", Properties.Settings.Default.SeveraAPIKey);
            Assert.Equal("KOST", Properties.Settings.Default.DefaultProductCode);
            Assert.Equal("2640, 2641", Properties.Settings.Default.BlockedCostAccounts);
            Assert.Equal("stubs/example/company.xml", Properties.Settings.Default.CompanyFile);
            Assert.Equal("30 dagar", mappings.TermOfPaymentMapping.Single(m => m.Severa == "30").Admin);
            // Only EN is present, which shows the cancelled row was not saved.
            Assert.Equal(new[] { "EN" }, mappings.LanguageMapping.Select(m => m.Admin));
            Assert.Equal("tim", mappings.MeasurementUnitMapping.Single().Admin);
            // The date saved before the dialogs reads back as a nullable DateTime.
            Assert.Equal(new DateTime(2026, 12, 3, 10, 0, 0), SettingsUtility.GetParsedSettingValue<DateTime?>(SettingsUtility.SettingsType.LastCaseTransferDateToAdmin));
        }

        [Fact]
        public void SettingsUtilityGivesTheDefaultForWhatItCannotRead()
        {
            // Nothing is saved for this type, so a DateTime comes back as MinValue and a string as
            // null.
            Assert.Equal(DateTime.MinValue, SettingsUtility.GetParsedSettingValue<DateTime>(SettingsUtility.SettingsType.LastArticleTransferDateToAdmin));
            Assert.Null(SettingsUtility.GetParsedSettingValue<string>(SettingsUtility.SettingsType.LastArticleTransferDateToAdmin));
            // A type no setting has: nothing saved, nothing read.
            Assert.True(SettingsUtility.SaveSetting(SettingsUtility.SettingsType.LastInvoiceStatusSearched, "Betald"));
            Assert.Null(SettingsUtility.GetParsedSettingValue<string>(SettingsUtility.SettingsType.LastInvoiceStatusSearched));
        }

        private class Row
        {
            public string Name { get; set; }
            public int? Number { get; set; }
        }

        [Fact]
        public void AdvancedListSortsOnOneAndOnTwoColumns()
        {
            // Duplicate names and numbers, plus one null number, exercise tie breaking and where
            // nulls go.
            var list = new AdvancedList<Row>(new[] { new Row { Name = "B", Number = 1 }, new Row { Name = "A", Number = 2 }, new Row { Name = "B", Number = null }, new Row { Name = "A", Number = 1 } });
            var properties = TypeDescriptor.GetProperties(typeof(Row));

            ((IBindingList)list).ApplySort(properties["Number"], ListSortDirection.Descending);
            // Descending order puts the null last: 2, 1, 1, null.
            Assert.Equal(new int?[] { 2, 1, 1, null }, list.Select(r => r.Number));

            // Sorts by Name ascending, then Number descending within each name.
            list.ApplySort(new ListSortDescriptionCollection(new[]
            {
                new ListSortDescription(properties["Name"], ListSortDirection.Ascending),
                new ListSortDescription(properties["Number"], ListSortDirection.Descending)
            }));
            // The null number prints as nothing, which gives "B".
            Assert.Equal(new[] { "A2", "A1", "B1", "B" }, list.Select(r => r.Name + r.Number));
            // With several sort columns, SortProperty reports the first.
            Assert.Equal(properties["Name"], ((IBindingList)list).SortProperty);
        }
    }
}
