/*
 * Lists customer accounts changed since a chosen date, fetched through the Severa client, and
 * copies the selected ones into the Administration customer table. The refresh button fills the
 * binding source with SeveraAccount wrappers. The transfer button first finds which selected
 * customer numbers already exist in Administration. It then walks the selection again: new
 * customers are transferred directly, and for each conflict the user is asked whether to update or
 * exclude, unless an earlier dialog's "do this for all" box was ticked. Each row's TransferStatus
 * and TransferMessage record the outcome, and CellFormatting colours rows by that status.
 */
using AdkNet4Wrapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DorvoTix.Properties;
using DorvoTix.Services;
using DorvoTix.Settings;
using VismaSevera.Connector.Severa3;
using VismaSevera.Connector.Severa3.Severa3Api;

namespace DorvoTix.Controls
{
    public partial class SeveraAccountControl : UserControl
    {
        /// <summary>
        /// Both properties are resolved through ParentForm on every access, so these handlers throw
        /// unless the control sits inside a MainForm.
        /// </summary>
        Severa3Client _Client => ((MainForm)ParentForm)._Client;
        SettingsDataSet _SettingsDataSet => ((MainForm)ParentForm).settingsDataSet;

        private SeveraAccountTransferService _SeveraAccountTransferService;

        /// <summary>
        /// Built on first use rather than in the constructor, because ParentForm is still null
        /// while InitializeComponent runs; the same instance then serves every later transfer.
        /// </summary>
        private SeveraAccountTransferService SeveraAccountTransferService
        {
            get
            {
                if (_SeveraAccountTransferService is null)
                {
                    _SeveraAccountTransferService = new SeveraAccountTransferService(_SettingsDataSet, _Client, new AdminCustomerService());
                }

                return _SeveraAccountTransferService;
            }
        }

        public SeveraAccountControl()
        {
            InitializeComponent();
        }

        private void SeveraAccountControl_Load(object sender, EventArgs e)
        {
            // A missing setting or one equal to DateTime.MinValue falls back to now, so on a first
            // run refresh lists only accounts changed today.
            DateTime? lastUpdated = SettingsUtility.GetParsedSettingValue<DateTime?>(SettingsUtility.SettingsType.LastAccountTransferDateToAdmin);
            dateTimePickerAccountsModifiedSince.Value = lastUpdated.HasValue && lastUpdated.Value != DateTime.MinValue ? lastUpdated.Value : DateTime.Now;
        }

        private void buttonRetrieveSeveraCustomers_Click(object sender, EventArgs e)
        {
            // Only the date part is sent, so a picker value of 14:30 still includes accounts
            // changed earlier that day; the checkbox chooses AccountGetOptions.Won over Default.
            var account = _Client.GetAccountsChangedSince(dateTimePickerAccountsModifiedSince.Value.Date, chckTransferOnlyFromWon.Checked ? AccountGetOptions.Won : AccountGetOptions.Default);
            List<SeveraAccount> newResult = new List<SeveraAccount>();
            foreach (var item in account)
            {
                newResult.Add(new SeveraAccount(item));
            }

            // Assigning a new list replaces the grid rows, discarding any transfer statuses shown
            // from an earlier run.
            var result = new AdvancedList<SeveraAccount>(newResult);
            accountBindingSource.DataSource = result;
        }

        private void dataGridViewCustomers_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var rowView = (sender as DataGridView).Rows[e.RowIndex].DataBoundItem as SeveraAccount;
            // Colours all text in the row by its status: green for Success, red for Failed, black
            // for everything else, including NotTransferred.
            switch (rowView.TransferStatus)
            {
                case TransferStatus.Success:
                    e.CellStyle.ForeColor = System.Drawing.Color.Green;
                    break;
                case TransferStatus.Failed:
                    e.CellStyle.ForeColor = System.Drawing.Color.Red;
                    break;
                default:
                    e.CellStyle.ForeColor = System.Drawing.Color.Black;
                    break;
            }
        }

        private void buttonTransferCustomersToAdmin_Click(object sender, EventArgs e)
        {
            int i = 0;
            ((MainForm)ParentForm).UpdateProgress(i);
            // The first pass only looks up each selected customer number, so the conflicts can be
            // counted before any dialog is shown.
            var dbCustomer = new AdminTable((int)AdkTable.Customer);
            var existingAccounts = new List<SeveraAccount>();
            foreach (DataGridViewRow dataGridViewRow in dataGridViewCustomers.SelectedRows)
            {
                var row = (SeveraAccount)dataGridViewRow.DataBoundItem;
                dbCustomer.SetSortOrder(ADK_SORT_ORDER.ADK_SORT_BY_NUMBER);
                dbCustomer.SetStr((int)AdkCustomer.CustomerNumber, row.Number.ToString());
                if (dbCustomer.Find2())
                {
                    existingAccounts.Add(row);
                }
            }

            // Decremented as each conflict dialog opens and used in its "for all" text. For
            // example, with 3 conflicts the first dialog offers "all 2", the second "all 1", and
            // the last shows no checkbox.
            int existingAccountsLeftToHandle = existingAccounts.Count();
            bool updateAllExisting = false;
            bool excludeAllExisting = false;
            // Progress counts processed rows, so the second of four selected rows reports 2*100/4
            // = 50.
            foreach (DataGridViewRow dataGridViewRow in dataGridViewCustomers.SelectedRows)
            {
                var row = (SeveraAccount)dataGridViewRow.DataBoundItem;
                try
                {
                    if (existingAccounts.Contains(row))
                    {
                        if (updateAllExisting)
                        {
                            SeveraAccountTransferService.Transfer(row);
                            row.TransferStatus = TransferStatus.Success;
                            row.TransferMessage = "Uppdaterad i Administration";
                        }
                        else if (!excludeAllExisting)
                        {
                            // Repositions the table on this customer so the dialog can show the
                            // name already stored in Administration.
                            dbCustomer.SetSortOrder(ADK_SORT_ORDER.ADK_SORT_BY_NUMBER);
                            dbCustomer.SetStr((int)AdkCustomer.CustomerNumber, row.Number.ToString());
                            dbCustomer.Find();

                            var dialog = new CustomControls.TaskDialog.TaskDialog();
                            dialog.WindowTitle = "Överför kunder";
                            dialog.MainInstruction = $"Kunden {row.Name} finns redan i Visma Administration med namnet {dbCustomer.GetStr((int)AdkCustomer.Name)}";
                            dialog.UseCommandLinks = true;
                            CustomControls.TaskDialog.TaskDialogButton updateButton = new CustomControls.TaskDialog.TaskDialogButton(101, "Uppdatera\nUppdatera den befintliga kunden i Visma Administration med nya uppgifter från Visma Severa.");
                            CustomControls.TaskDialog.TaskDialogButton excludeButton = new CustomControls.TaskDialog.TaskDialogButton(102, "Exkludera\nFör inte över denna kund. Den befintliga kunden i Visma Administration förblir oförändrad.");
                            dialog.Buttons = new CustomControls.TaskDialog.TaskDialogButton[] { updateButton, excludeButton };
                            dialog.CommonButtons = CustomControls.TaskDialog.TaskDialogCommonButtons.Cancel;
                            existingAccountsLeftToHandle--;
                            if (existingAccountsLeftToHandle > 0)
                            {
                                dialog.VerificationText = $"Gör detta för alla {existingAccountsLeftToHandle} konflikter.";
                            }

                            bool verificationFlagChecked = false;
                            int res = dialog.Show(this, ref verificationFlagChecked);
                            // Cancel leaves the method at once. Rows already handled keep their
                            // status, later rows are untouched, the selection stays, and the last
                            // transfer date is not saved.
                            if (res == (int)CustomControls.TaskDialog.TaskDialogButtonIds.ID_CANCEL)
                            {
                                ((MainForm)ParentForm).UpdateProgress(100);
                                return;
                            }
                            else if (res == updateButton.ButtonId)
                            {
                                // With the box ticked, every later conflict is updated without
                                // asking.
                                if (verificationFlagChecked)
                                {
                                    updateAllExisting = true;
                                }

                                SeveraAccountTransferService.Transfer(row);
                                row.TransferStatus = TransferStatus.Success;
                                row.TransferMessage = "Uppdaterad i Administration";
                            }
                            else
                            {
                                // Any result other than Cancel or Update counts as Exclude, and a
                                // ticked box excludes all later conflicts silently.
                                if (verificationFlagChecked)
                                {
                                    excludeAllExisting = true;
                                }

                                row.TransferStatus = TransferStatus.NotTransferred;
                                row.TransferMessage = "Exkluderad";
                            }
                        }
                        else
                        {
                            row.TransferStatus = TransferStatus.NotTransferred;
                            row.TransferMessage = "Exkluderad";
                        }
                    }
                    else
                    {
                        SeveraAccountTransferService.Transfer(row);
                        row.TransferStatus = TransferStatus.Success;
                        row.TransferMessage = "Överförd till Administration";
                    }
                }
                catch (Exception ex)
                {
                    // A failing transfer or lookup marks only this row with the exception message,
                    // and the loop goes on to the next row.
                    row.TransferStatus = TransferStatus.Failed;
                    row.TransferMessage = ex.Message;
                }

                ((MainForm)ParentForm).UpdateProgress((++i) * 100 / dataGridViewCustomers.SelectedRows.Count);
            }

            // After deselecting the rows, the current time is stored; the next Load uses it as the
            // picker's start date.
            foreach (DataGridViewRow row in dataGridViewCustomers.SelectedRows)
            {
                row.Selected = false;
            }
            SettingsUtility.SaveSetting<DateTime>(SettingsUtility.SettingsType.LastAccountTransferDateToAdmin, DateTime.Now);
            ((MainForm)ParentForm).UpdateProgress(100);
        }

        private void chckTransferOnlyFromWon_CheckedChanged(object sender, EventArgs e)
        {
            // Saved straight away, although the designer also binds Checked to this same setting.
            Properties.Settings.Default.TransferOnlyAccountFromWon = chckTransferOnlyFromWon.Checked;
            Properties.Settings.Default.Save();
        }
    }
}
