/*
 * Edits the user settings and three code-mapping tables of a shared SettingsDataSet in one dialog.
 * The constructor stores the data set before InitializeComponent runs, because building the tabs
 * reads its tables. Each mapping gets a two-column grid copied from its table and remembered in
 * _Mappings. On OK the fields are written to the settings and saved, then each table is cleared
 * and refilled from its grid, and the data set is saved.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DorvoTix.Settings;

namespace DorvoTix.Dialogs
{
    /// <summary>
    /// Verktyg - Inställningar: the service's address and key, the supplier invoice settings and
    /// the mapping tables. OK saves them all; Cancel leaves them as they were.
    /// </summary>
    internal class SettingsDialog : Form
    {
        private readonly SettingsDataSet _SettingsDataSet;
        /// <summary>
        /// Each mapping is edited in a grid of its own and written back to its table on OK.
        /// </summary>
        private readonly Dictionary<DataGridView, DataTable> _Mappings = new Dictionary<DataGridView, DataTable>();
        private TextBox textBoxSeveraAPIUrl;
        private TextBox textBoxSeveraAPIKey;
        private TextBox textBoxDefaultProductCode;
        private NumericUpDown numericCostPercentage;
        private TextBox textBoxBlockedCostAccounts;
        private TabControl tabControlMappings;

        public SettingsDialog(SettingsDataSet settingsDataSet)
        {
            _SettingsDataSet = settingsDataSet;
            InitializeComponent();
            var settings = Properties.Settings.Default;
            textBoxSeveraAPIUrl.Text = settings.SeveraAPIUrl;
            textBoxSeveraAPIKey.Text = settings.SeveraAPIKey;
            textBoxDefaultProductCode.Text = settings.DefaultProductCode;
            numericCostPercentage.Value = settings.CostPercentage;
            textBoxBlockedCostAccounts.Text = settings.BlockedCostAccounts;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            Validate();
            var settings = Properties.Settings.Default;
            settings.SeveraAPIUrl = textBoxSeveraAPIUrl.Text;
            settings.SeveraAPIKey = textBoxSeveraAPIKey.Text;
            settings.DefaultProductCode = textBoxDefaultProductCode.Text;
            // The control allows whole numbers from 0 to 1000, so the cast to int loses nothing.
            settings.CostPercentage = (int)numericCostPercentage.Value;
            settings.BlockedCostAccounts = textBoxBlockedCostAccounts.Text;
            settings.Save();

            // The screens share this data set, so the mappings take effect at once; a row with
            // neither code is left out.
            foreach (var mapping in _Mappings)
            {
                // Clearing and re-adding replaces the whole table. Rows deleted in the grid
                // disappear, and the table's order follows the grid's.
                mapping.Value.Clear();
                foreach (DataGridViewRow row in mapping.Key.Rows)
                {
                    var severa = row.Cells[0].Value as string;
                    var admin = row.Cells[1].Value as string;
                    // The grid's blank new-entry row is skipped. A row with only one of the two
                    // codes is still kept.
                    if (!row.IsNewRow && !(string.IsNullOrEmpty(severa) && string.IsNullOrEmpty(admin)))
                        mapping.Value.Rows.Add(severa, admin);
                }
            }
            _SettingsDataSet.Save();
        }

        /// <summary>
        /// Rows sit 28 pixels apart. Row 2 puts the label at y 71 and the field at y 68, three
        /// pixels higher so their text lines up.
        /// </summary>
        private void AddField(string label, Control field, int row)
        {
            Controls.Add(new Label { Text = label, AutoSize = true, Location = new Point(12, 15 + row * 28) });
            field.Location = new Point(190, 12 + row * 28);
            field.Width = 380;
            Controls.Add(field);
        }

        /// <summary>
        /// The table must have Severa and Admin columns. Grid column 0 holds Severa and column 1
        /// holds Admin, the order buttonOk_Click reads back.
        /// </summary>
        private void AddMapping(string text, DataTable table)
        {
            var grid = new DataGridView
            {
                Name = "dataGridView" + table.TableName,
                Dock = DockStyle.Fill,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            grid.Columns.Add("Severa", "Severa");
            grid.Columns.Add("Admin", "Admin");
            foreach (DataRow row in table.Rows)
            {
                // Values that are not strings, such as DBNull, become null and show as empty
                // cells.
                grid.Rows.Add(row["Severa"] as string, row["Admin"] as string);
            }
            _Mappings.Add(grid, table);
            var page = new TabPage(text);
            page.Controls.Add(grid);
            tabControlMappings.TabPages.Add(page);
        }

        private void InitializeComponent()
        {
            textBoxSeveraAPIUrl = new TextBox { Name = "textBoxSeveraAPIUrl" };
            textBoxSeveraAPIKey = new TextBox { Name = "textBoxSeveraAPIKey" };
            textBoxDefaultProductCode = new TextBox { Name = "textBoxDefaultProductCode" };
            numericCostPercentage = new NumericUpDown { Name = "numericCostPercentage", Maximum = 1000 };
            textBoxBlockedCostAccounts = new TextBox { Name = "textBoxBlockedCostAccounts" };
            AddField("Severa API-adress:", textBoxSeveraAPIUrl, 0);
            AddField("Severa API-nyckel:", textBoxSeveraAPIKey, 1);
            AddField("Produktkod för kostnader:", textBoxDefaultProductCode, 2);
            AddField("Kostnadspåslag (%):", numericCostPercentage, 3);
            AddField("Spärrade kostnadskonton:", textBoxBlockedCostAccounts, 4);

            tabControlMappings = new TabControl { Name = "tabControlMappings", Location = new Point(12, 160), Size = new Size(558, 210) };
            AddMapping("Betalningsvillkor", _SettingsDataSet.TermOfPaymentMapping);
            AddMapping("Språk", _SettingsDataSet.LanguageMapping);
            AddMapping("Enheter", _SettingsDataSet.MeasurementUnitMapping);
            Controls.Add(tabControlMappings);

            var buttonOk = new Button { Name = "buttonOk", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(414, 380) };
            buttonOk.Click += buttonOk_Click;
            var buttonCancel = new Button { Name = "buttonCancel", Text = "Avbryt", DialogResult = DialogResult.Cancel, Location = new Point(495, 380) };
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;

            ClientSize = new Size(582, 415);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SettingsDialog";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Inställningar";
        }
    }
}
