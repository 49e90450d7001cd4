/*
 * Lists Severa cases changed since a chosen date and sends the selected ones to Administration.
 * Retrieve asks SeveraCaseService for cases using the date picker and the won-only checkbox, then
 * binds them through a BindingSource to a read-only grid. Transfer passes each selected row to
 * SeveraCaseTransferService and records a status and message on the bound case, which
 * CellFormatting colours green or red. The client and settings data set come from the parent form
 * cast to MainForm, so the control must be hosted in a MainForm before a transfer runs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DorvoTix.Services;
using DorvoTix.Settings;
using VismaSevera.Connector.Severa3;

namespace DorvoTix.Controls
{
    public class SeveraProjectControl : UserControl
    {
        private IContainer components;

        private CheckBox chckTransferOnlyFromWon;

        private Label label2;

        private DateTimePicker dateTimePickerFrom;

        private Button buttonRetrieve;

        private Label label4;

        private DataGridView dataGridViewSeveraCases;

        private Button buttonTransferToAdmin;

        private BindingSource adminProjectBindingSource;

        private DataGridViewTextBoxColumn caseNumberDataGridViewTextBoxColumn;

        private DataGridViewTextBoxColumn caseNameDataGridViewTextBoxColumn;

        private DataGridViewTextBoxColumn lastUpdatedDataGridViewTextBoxColumn;

        private DataGridViewTextBoxColumn accountNumberDataGridViewTextBoxColumn;

        private DataGridViewTextBoxColumn accountNameDataGridViewTextBoxColumn;

        private DataGridViewTextBoxColumn transferMessageDataGridViewTextBoxColumn;

        /// <summary>
        /// Looked up again on every access: a parent form that is not a MainForm throws
        /// InvalidCastException, and having no parent form gives null, so reading _Client throws
        /// NullReferenceException.
        /// </summary>
        private Severa3Client _SeveraClient => ((MainForm)ParentForm)._Client;

        private SettingsDataSet _SettingsDataSet => ((MainForm)ParentForm).settingsDataSet;

        public SeveraProjectControl()
        {
            InitializeComponent();
            // Turned off so that only the six designer columns appear, not one column for every
            // SeveraCase property.
            dataGridViewSeveraCases.AutoGenerateColumns = false;
        }

        private void SeveraProjectControl_Load(object sender, EventArgs e)
        {
            DateTime? parsedSettingValue = SettingsUtility.GetParsedSettingValue<DateTime?>(SettingsUtility.SettingsType.LastCaseTransferDateToAdmin);
            // A missing or MinValue setting falls back to now; otherwise the picker starts at the
            // time of the last transfer run.
            dateTimePickerFrom.Value = (parsedSettingValue == DateTime.MinValue || !parsedSettingValue.HasValue) ? DateTime.Now : parsedSettingValue.Value;
            dataGridViewSeveraCases.AutoGenerateColumns = false;
        }

        private void buttonRetrieve_Click(object sender, EventArgs e)
        {
            RefreshList();
        }

        public void RefreshList()
        {
            // Each call replaces the data source with a new list, so statuses and messages from
            // earlier transfers are dropped.
            adminProjectBindingSource.DataSource = new AdvancedList<SeveraCase>(new SeveraCaseService().GetCases(dateTimePickerFrom.Value, chckTransferOnlyFromWon.Checked));
        }

        private void dataGridViewSeveraCases_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Every cell in a row gets the colour of its case's TransferStatus, so whole rows turn
            // green or red after a transfer.
            switch (((sender as DataGridView).Rows[e.RowIndex].DataBoundItem as SeveraCase).TransferStatus)
            {
                case TransferStatus.Success:
                    e.CellStyle.ForeColor = Color.Green;
                    break;
                case TransferStatus.Failed:
                    e.CellStyle.ForeColor = Color.Red;
                    break;
                default:
                    e.CellStyle.ForeColor = Color.Black;
                    break;
            }
        }

        private void buttonTransferToAdmin_Click(object sender, EventArgs e)
        {
            int i = 0;
            ((MainForm)ParentForm).UpdateProgress(i);
            SeveraCaseTransferService severaCaseTransferService = new SeveraCaseTransferService(new SeveraAccountTransferService(_SettingsDataSet, _SeveraClient, new AdminCustomerService()), new AdminCustomerService(), _SeveraClient);
            // Progress uses integer division: with 3 selected rows it reports 33, 66 and then 100.
            foreach (DataGridViewRow row in dataGridViewSeveraCases.SelectedRows)
            {
                SeveraCase severaCase = (SeveraCase)row.DataBoundItem;
                try
                {
                    // Exceptions are caught per row, so one failing case is marked Failed and the
                    // rest are still tried.
                    SeveraCaseTransferService.TransferOutput transferOutput = severaCaseTransferService.Transfer(severaCase);
                    // Status is set to Success before the message switch; any Transfer result
                    // other than Inserted or Updated keeps its previous message.
                    severaCase.TransferStatus = TransferStatus.Success;
                    switch (transferOutput)
                    {
                        case SeveraCaseTransferService.TransferOutput.Inserted:
                            severaCase.TransferMessage = "Lades till i Administration";
                            break;
                        case SeveraCaseTransferService.TransferOutput.Updated:
                            severaCase.TransferMessage = "Uppdaterad i Admnistration";
                            break;
                    }
                }
                catch (Exception ex)
                {
                    severaCase.TransferStatus = TransferStatus.Failed;
                    severaCase.TransferMessage = ex.Message;
                }
                ((MainForm)ParentForm).UpdateProgress(++i * 100 / dataGridViewSeveraCases.SelectedRows.Count);
            }
            // Clearing the selection means a second click without reselecting transfers nothing.
            foreach (DataGridViewRow row in dataGridViewSeveraCases.SelectedRows)
            {
                row.Selected = false;
            }
            // The current time is saved even when some or all transfers failed, and it becomes the
            // next default start date.
            SettingsUtility.SaveSetting(SettingsUtility.SettingsType.LastCaseTransferDateToAdmin, DateTime.Now);
            ((MainForm)ParentForm).UpdateProgress(100);
        }

        private void ChckTransferOnlyFromWonCheckedChanged(object sender, EventArgs e)
        {
            // Written at once to user settings; the designer also binds Checked to the same
            // setting.
            Properties.Settings.Default.TransferOnlyCaseFromWon = chckTransferOnlyFromWon.Checked;
            Properties.Settings.Default.Save();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: each grid column's DataPropertyName names a SeveraCase property, so
        /// renaming a property empties its column.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            chckTransferOnlyFromWon = new System.Windows.Forms.CheckBox();
            label2 = new System.Windows.Forms.Label();
            dateTimePickerFrom = new System.Windows.Forms.DateTimePicker();
            buttonRetrieve = new System.Windows.Forms.Button();
            label4 = new System.Windows.Forms.Label();
            dataGridViewSeveraCases = new System.Windows.Forms.DataGridView();
            caseNumberDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            caseNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            lastUpdatedDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            accountNumberDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            accountNameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            transferMessageDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            adminProjectBindingSource = new System.Windows.Forms.BindingSource(components);
            buttonTransferToAdmin = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)dataGridViewSeveraCases).BeginInit();
            ((System.ComponentModel.ISupportInitialize)adminProjectBindingSource).BeginInit();
            SuspendLayout();
            chckTransferOnlyFromWon.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            chckTransferOnlyFromWon.AutoSize = true;
            chckTransferOnlyFromWon.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            chckTransferOnlyFromWon.Checked = global::DorvoTix.Properties.Settings.Default.TransferOnlyCaseFromWon;
            chckTransferOnlyFromWon.CheckState = System.Windows.Forms.CheckState.Checked;
            chckTransferOnlyFromWon.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::DorvoTix.Properties.Settings.Default, "TransferOnlyCaseFromWon", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            chckTransferOnlyFromWon.Location = new System.Drawing.Point(1074, 43);
            chckTransferOnlyFromWon.Name = "chckTransferOnlyFromWon";
            chckTransferOnlyFromWon.Size = new System.Drawing.Size(130, 17);
            chckTransferOnlyFromWon.TabIndex = 27;
            chckTransferOnlyFromWon.Text = "Endast vunna projekt:";
            chckTransferOnlyFromWon.UseVisualStyleBackColor = true;
            chckTransferOnlyFromWon.CheckedChanged += new System.EventHandler(ChckTransferOnlyFromWonCheckedChanged);
            label2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(803, 10);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(195, 13);
            label2.TabIndex = 26;
            label2.Text = "Projekt tillagda och uppdaterade sedan:";
            dateTimePickerFrom.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            dateTimePickerFrom.Location = new System.Drawing.Point(1004, 6);
            dateTimePickerFrom.Name = "dateTimePickerFrom";
            dateTimePickerFrom.Size = new System.Drawing.Size(200, 20);
            dateTimePickerFrom.TabIndex = 25;
            dateTimePickerFrom.Value = new System.DateTime(2011, 1, 1, 0, 0, 0, 0);
            buttonRetrieve.AccessibleDescription = "Refresh";
            buttonRetrieve.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            buttonRetrieve.Image = global::DorvoTix.Properties.Resources.Refresh;
            buttonRetrieve.Location = new System.Drawing.Point(1220, 2);
            buttonRetrieve.Name = "buttonRetrieve";
            buttonRetrieve.Size = new System.Drawing.Size(38, 32);
            buttonRetrieve.TabIndex = 24;
            buttonRetrieve.UseVisualStyleBackColor = true;
            buttonRetrieve.Click += new System.EventHandler(buttonRetrieve_Click);
            label4.AutoSize = true;
            label4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            label4.Font = new System.Drawing.Font("Arial Rounded MT Bold", 11.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
            label4.Location = new System.Drawing.Point(12, 6);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(125, 17);
            label4.TabIndex = 23;
            label4.Text = "Projekt i Severa";
            dataGridViewSeveraCases.AllowUserToAddRows = false;
            dataGridViewSeveraCases.AllowUserToDeleteRows = false;
            dataGridViewSeveraCases.AllowUserToOrderColumns = true;
            dataGridViewSeveraCases.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            dataGridViewSeveraCases.AutoGenerateColumns = false;
            dataGridViewCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dataGridViewSeveraCases.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle;
            dataGridViewSeveraCases.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewSeveraCases.Columns.AddRange(caseNumberDataGridViewTextBoxColumn, caseNameDataGridViewTextBoxColumn, lastUpdatedDataGridViewTextBoxColumn, accountNumberDataGridViewTextBoxColumn, accountNameDataGridViewTextBoxColumn, transferMessageDataGridViewTextBoxColumn);
            dataGridViewSeveraCases.DataSource = adminProjectBindingSource;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            dataGridViewSeveraCases.DefaultCellStyle = dataGridViewCellStyle2;
            dataGridViewSeveraCases.Location = new System.Drawing.Point(0, 66);
            dataGridViewSeveraCases.Name = "dataGridViewSeveraCases";
            dataGridViewSeveraCases.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dataGridViewSeveraCases.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            dataGridViewSeveraCases.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            dataGridViewSeveraCases.Size = new System.Drawing.Size(1265, 268);
            dataGridViewSeveraCases.TabIndex = 28;
            dataGridViewSeveraCases.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(dataGridViewSeveraCases_CellFormatting);
            caseNumberDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            caseNumberDataGridViewTextBoxColumn.DataPropertyName = "CaseNumber";
            caseNumberDataGridViewTextBoxColumn.HeaderText = "Projektnummer";
            caseNumberDataGridViewTextBoxColumn.Name = "caseNumberDataGridViewTextBoxColumn";
            caseNumberDataGridViewTextBoxColumn.ReadOnly = true;
            caseNameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            caseNameDataGridViewTextBoxColumn.DataPropertyName = "CaseName";
            caseNameDataGridViewTextBoxColumn.HeaderText = "Projektnamn";
            caseNameDataGridViewTextBoxColumn.Name = "caseNameDataGridViewTextBoxColumn";
            caseNameDataGridViewTextBoxColumn.ReadOnly = true;
            lastUpdatedDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            lastUpdatedDataGridViewTextBoxColumn.DataPropertyName = "LastUpdated";
            lastUpdatedDataGridViewTextBoxColumn.HeaderText = "Senast uppdaterad";
            lastUpdatedDataGridViewTextBoxColumn.Name = "lastUpdatedDataGridViewTextBoxColumn";
            lastUpdatedDataGridViewTextBoxColumn.ReadOnly = true;
            accountNumberDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            accountNumberDataGridViewTextBoxColumn.DataPropertyName = "AccountNumber";
            accountNumberDataGridViewTextBoxColumn.HeaderText = "Kundnummer";
            accountNumberDataGridViewTextBoxColumn.Name = "accountNumberDataGridViewTextBoxColumn";
            accountNumberDataGridViewTextBoxColumn.ReadOnly = true;
            accountNameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            accountNameDataGridViewTextBoxColumn.DataPropertyName = "AccountName";
            accountNameDataGridViewTextBoxColumn.HeaderText = "Kundnamn";
            accountNameDataGridViewTextBoxColumn.Name = "accountNameDataGridViewTextBoxColumn";
            accountNameDataGridViewTextBoxColumn.ReadOnly = true;
            transferMessageDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            transferMessageDataGridViewTextBoxColumn.DataPropertyName = "TransferMessage";
            transferMessageDataGridViewTextBoxColumn.HeaderText = "Överföringsstatus";
            transferMessageDataGridViewTextBoxColumn.Name = "transferMessageDataGridViewTextBoxColumn";
            transferMessageDataGridViewTextBoxColumn.ReadOnly = true;
            adminProjectBindingSource.DataSource = typeof(SeveraCase);
            buttonTransferToAdmin.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            buttonTransferToAdmin.Image = global::DorvoTix.Properties.Resources.TransferDown;
            buttonTransferToAdmin.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            buttonTransferToAdmin.Location = new System.Drawing.Point(1094, 340);
            buttonTransferToAdmin.Name = "buttonTransferToAdmin";
            buttonTransferToAdmin.Size = new System.Drawing.Size(164, 33);
            buttonTransferToAdmin.TabIndex = 29;
            buttonTransferToAdmin.Text = "Överför till Administration";
            buttonTransferToAdmin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            buttonTransferToAdmin.UseVisualStyleBackColor = true;
            buttonTransferToAdmin.Click += new System.EventHandler(buttonTransferToAdmin_Click);
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.AutoScroll = true;
            base.Controls.Add(buttonTransferToAdmin);
            base.Controls.Add(dataGridViewSeveraCases);
            base.Controls.Add(chckTransferOnlyFromWon);
            base.Controls.Add(label2);
            base.Controls.Add(dateTimePickerFrom);
            base.Controls.Add(buttonRetrieve);
            base.Controls.Add(label4);
            base.Name = "SeveraProjectControl";
            base.Size = new System.Drawing.Size(1271, 381);
            base.Load += new System.EventHandler(SeveraProjectControl_Load);
            ((System.ComponentModel.ISupportInitialize)dataGridViewSeveraCases).EndInit();
            ((System.ComponentModel.ISupportInitialize)adminProjectBindingSource).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
