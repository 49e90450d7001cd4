/*
 * Lists invoices from the admin invoice service that changed since a chosen date and lets the user
 * push the selected ones into Severa. Load seeds the date picker from the saved transfer date, and
 * the refresh button calls RefreshList to filter the invoices and bind them to the grid. The
 * transfer button asks TransferInvoice for a new status, then looks up each selected invoice in
 * Severa by number and sets its status and payment date. Each outcome is written onto the bound
 * AdminInvoice as TransferStatus and TransferMessage, which the grid shows as text and as row
 * colour. Progress is reported to the parent MainForm, so the control must be hosted in one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DorvoTix.Entities;
using DorvoTix.Services;
using VismaSevera.Connector.Severa3;
using VismaSevera.Connector.Severa3.Severa3Api;


namespace DorvoTix.Controls
{
    public class AdminInvoiceControl : UserControl
    {
        #region Variables

        private readonly AdminInvoiceService _AdminInvoiceService;
        /// <summary>
        /// Read from the parent form on every access; the cast throws if the control sits on a form
        /// that is not a MainForm.
        /// </summary>
        private Severa3Client _Client { get { return ((MainForm)this.ParentForm)._Client; } }
        #endregion

        #region Designer variables

        private IContainer components;
        private Label label5;
        private Button buttonRetrieveAdminInvoices;
        private DataGridView dataGridViewAdminInvoices;
        private Button buttonTransferToSevera;
        private Label label2;
        private DateTimePicker dateTimePickerInvoicesModifiedSince;
        private BindingSource adminInvoicesBindingSource;
        private DataGridViewTextBoxColumn numberDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn dateDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn customerNumberDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn customerNameDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn lastPaymentDateNameDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn Fakturatyp;
        private DataGridViewTextBoxColumn transferStatusDataGridViewTextBoxColumn;

        #endregion

        #region Constructors

        public AdminInvoiceControl()
        {
            InitializeComponent();
            _AdminInvoiceService = new AdminInvoiceService();
        }

        #endregion

        #region Eventhandlers

        private void ButtonRetrieveAdminInvoicesClick(object sender, EventArgs e)
        {
            RefreshList();
        }

        private void AdminInvoiceControl_Load(object sender, EventArgs e)
        {
            var setupDate = SettingsUtility.GetParsedSettingValue<DateTime?>(SettingsUtility.SettingsType.LastPaymentLogTransferDateToSevera);

            // Falls back to the current time when no date was saved (null) or the saved value is
            // DateTime.MinValue; otherwise listing starts from the stored transfer time.
            dateTimePickerInvoicesModifiedSince.Value = setupDate == null ||
                                                        setupDate.Value == DateTime.MinValue
                ? DateTime.Now
                : setupDate.Value;
        }


        #endregion

        #region Methods

        public void RefreshList()
        {
            // Keeps only invoices that are not cancelled, total under 1.0 in home currency and
            // have type abbreviation f or k in either case; e.g. an uncancelled "F" invoice
            // totalling 0.0 passes, while one totalling 1.0 is dropped.
            var invoices = _AdminInvoiceService.GetInvoicesUpdatedSince(dateTimePickerInvoicesModifiedSince.Value).Where(i => (i.TotalInHomeCurrency < 1.0 && !i.Cancelled && (i.AdminInvoiceTypeAbbr == "f" || i.AdminInvoiceTypeAbbr == "F" || i.AdminInvoiceTypeAbbr == "k" || i.AdminInvoiceTypeAbbr == "K"))).ToList();
            adminInvoicesBindingSource.DataSource = new AdvancedList<AdminInvoice>(invoices);
        }

        private void dataGridViewAdminInvoices_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // No column is checked, so every cell of the row gets the same colour: green on
            // success, red on failure, black for any other status.
            switch ((((DataGridView)sender).Rows[e.RowIndex].DataBoundItem as AdminInvoice).TransferStatus)
            {
                case TransferStatus.Success:
                    {
                        e.CellStyle.ForeColor = Color.Green;
                        break;
                    }
                case TransferStatus.Failed:
                    {
                        e.CellStyle.ForeColor = Color.Red;
                        break;
                    }
                default:
                    {
                        e.CellStyle.ForeColor = Color.Black;
                        break;
                    }

            }
        }

        private void ButtonTransferToSeveraClick(object sender, EventArgs e)
        {
            using var transferInvoiceForm = new TransferInvoice(_Client, true);
            // Only Cancel stops here; any other dialog result goes on to process the selected
            // rows.
            if (transferInvoiceForm.ShowDialog() == DialogResult.Cancel)
                return;

            var i = 0;
            ((MainForm)this.ParentForm).UpdateProgress(i);

            foreach (DataGridViewRow row in dataGridViewAdminInvoices.SelectedRows)
            {
                var invoice = (AdminInvoice)row.DataBoundItem;

                // When no status update was asked for, the row is left untouched and the progress
                // counter does not advance. Otherwise progress is the share of selected rows done,
                // by integer division: with 3 rows it goes 33, 66, 100.
                if (transferInvoiceForm.UpdateStatus)
                {
                    try
                    {
                        Invoice severaInvoice = _Client.GetInvoiceByNumber((int)invoice.Number, "");

                        if (severaInvoice != null)
                        {
                            _Client.SetInvoiceStatus(severaInvoice.GUID, transferInvoiceForm.NewStatus);
                            _Client.SetInvoicePaymentDate(severaInvoice.GUID, invoice.LastPaymentDate);
                            invoice.TransferStatus = TransferStatus.Success;
                            // The message lands in the Överföringsstatus column, which binds to
                            // TransferMessage.
                            invoice.TransferMessage = "Uppdaterad i Severa";
                        }
                        else
                        {
                            invoice.TransferStatus = TransferStatus.Failed;
                            invoice.TransferMessage = "Fakturan finns inte i Severa.";
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failing call only marks this invoice, so the remaining selected rows
                        // are still processed.
                        invoice.TransferStatus = TransferStatus.Failed;
                        invoice.TransferMessage = ex.Message;
                    }
                    ((MainForm)this.ParentForm).UpdateProgress(++i * 100 / dataGridViewAdminInvoices.SelectedRows.Count);
                }

                // Written once per selected row, whether or not that row was updated, so the next
                // Load starts the picker at this time.
                SettingsUtility.SaveSetting(SettingsUtility.SettingsType.LastPaymentLogTransferDateToSevera,
                    DateTime.Now);
            }

            // With the selection cleared, a second click processes nothing until rows are selected
            // again.
            foreach (DataGridViewRow row in dataGridViewAdminInvoices.SelectedRows)
            {
                row.Selected = false;
            }

            ((MainForm)this.ParentForm).UpdateProgress(100);
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AutoGenerateColumns is off, so the grid shows only the seven declared columns; the
        /// picker's fixed start date is replaced in Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            var columnHeadersCellStyle = new DataGridViewCellStyle();
            var defaultCellStyle = new DataGridViewCellStyle();
            var rowHeadersCellStyle = new DataGridViewCellStyle();
            var resources = new ComponentResourceManager(typeof(AdminInvoiceControl));
            this.label5 = new Label();
            this.buttonRetrieveAdminInvoices = new Button();
            this.dataGridViewAdminInvoices = new DataGridView();
            this.numberDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.dateDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.customerNumberDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.customerNameDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.lastPaymentDateNameDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.Fakturatyp = new DataGridViewTextBoxColumn();
            this.transferStatusDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.adminInvoicesBindingSource = new BindingSource(this.components);
            this.buttonTransferToSevera = new Button();
            this.label2 = new Label();
            this.dateTimePickerInvoicesModifiedSince = new DateTimePicker();
            ((ISupportInitialize)this.dataGridViewAdminInvoices).BeginInit();
            ((ISupportInitialize)this.adminInvoicesBindingSource).BeginInit();
            this.SuspendLayout();
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.FlatStyle = FlatStyle.Flat;
            this.label5.Font = new Font("Arial Rounded MT Bold", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label5.Location = new Point(17, 10);
            this.label5.Name = "label5";
            this.label5.Size = new Size(211, 17);
            this.label5.TabIndex = 24;
            this.label5.Text = "Betalningar i Administration";
            // 
            // buttonRetrieveAdminInvoices
            // 
            this.buttonRetrieveAdminInvoices.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonRetrieveAdminInvoices.Image = Properties.Resources.Refresh;
            this.buttonRetrieveAdminInvoices.Location = new Point(730, 7);
            this.buttonRetrieveAdminInvoices.Name = "buttonRetrieveAdminInvoices";
            this.buttonRetrieveAdminInvoices.Size = new Size(38, 32);
            this.buttonRetrieveAdminInvoices.TabIndex = 22;
            this.buttonRetrieveAdminInvoices.UseVisualStyleBackColor = true;
            this.buttonRetrieveAdminInvoices.Click += new EventHandler(this.ButtonRetrieveAdminInvoicesClick);
            // 
            // dataGridViewAdminInvoices
            // 
            this.dataGridViewAdminInvoices.AllowUserToAddRows = false;
            this.dataGridViewAdminInvoices.AllowUserToDeleteRows = false;
            this.dataGridViewAdminInvoices.AllowUserToOrderColumns = true;
            this.dataGridViewAdminInvoices.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridViewAdminInvoices.AutoGenerateColumns = false;
            this.dataGridViewAdminInvoices.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            columnHeadersCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            columnHeadersCellStyle.BackColor = SystemColors.Control;
            columnHeadersCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            columnHeadersCellStyle.ForeColor = SystemColors.WindowText;
            columnHeadersCellStyle.SelectionBackColor = SystemColors.Highlight;
            columnHeadersCellStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeadersCellStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridViewAdminInvoices.ColumnHeadersDefaultCellStyle = columnHeadersCellStyle;
            this.dataGridViewAdminInvoices.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewAdminInvoices.Columns.AddRange(new DataGridViewColumn[]
            {
                this.numberDataGridViewTextBoxColumn,
                this.dateDataGridViewTextBoxColumn,
                this.customerNumberDataGridViewTextBoxColumn,
                this.customerNameDataGridViewTextBoxColumn,
                this.lastPaymentDateNameDataGridViewTextBoxColumn,
                this.Fakturatyp,
                this.transferStatusDataGridViewTextBoxColumn
            });
            this.dataGridViewAdminInvoices.DataSource = this.adminInvoicesBindingSource;
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = SystemColors.Window;
            defaultCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            defaultCellStyle.ForeColor = SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            defaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.dataGridViewAdminInvoices.DefaultCellStyle = defaultCellStyle;
            this.dataGridViewAdminInvoices.Location = new Point(3, 45);
            this.dataGridViewAdminInvoices.Name = "dataGridViewAdminInvoices";
            this.dataGridViewAdminInvoices.ReadOnly = true;
            rowHeadersCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeadersCellStyle.BackColor = SystemColors.Control;
            rowHeadersCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            rowHeadersCellStyle.ForeColor = SystemColors.WindowText;
            rowHeadersCellStyle.SelectionBackColor = SystemColors.Highlight;
            rowHeadersCellStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeadersCellStyle.WrapMode = DataGridViewTriState.True;
            this.dataGridViewAdminInvoices.RowHeadersDefaultCellStyle = rowHeadersCellStyle;
            this.dataGridViewAdminInvoices.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewAdminInvoices.Size = new Size(781, 296);
            this.dataGridViewAdminInvoices.TabIndex = 25;
            this.dataGridViewAdminInvoices.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dataGridViewAdminInvoices_CellFormatting);
            // 
            // numberDataGridViewTextBoxColumn
            // 
            this.numberDataGridViewTextBoxColumn.DataPropertyName = "Number";
            this.numberDataGridViewTextBoxColumn.HeaderText = "Fakturanummer";
            this.numberDataGridViewTextBoxColumn.Name = "numberDataGridViewTextBoxColumn";
            this.numberDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // dateDataGridViewTextBoxColumn
            // 
            this.dateDataGridViewTextBoxColumn.DataPropertyName = "Date";
            this.dateDataGridViewTextBoxColumn.HeaderText = "Fakturadatum";
            this.dateDataGridViewTextBoxColumn.Name = "dateDataGridViewTextBoxColumn";
            this.dateDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // customerNumberDataGridViewTextBoxColumn
            // 
            this.customerNumberDataGridViewTextBoxColumn.DataPropertyName = "CustomerNumber";
            this.customerNumberDataGridViewTextBoxColumn.HeaderText = "Kundnummer";
            this.customerNumberDataGridViewTextBoxColumn.Name = "customerNumberDataGridViewTextBoxColumn";
            this.customerNumberDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // customerNameDataGridViewTextBoxColumn
            // 
            this.customerNameDataGridViewTextBoxColumn.DataPropertyName = "CustomerName";
            this.customerNameDataGridViewTextBoxColumn.HeaderText = "Kundnamn";
            this.customerNameDataGridViewTextBoxColumn.Name = "customerNameDataGridViewTextBoxColumn";
            this.customerNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // lastPaymentDateNameDataGridViewTextBoxColumn
            // 
            this.lastPaymentDateNameDataGridViewTextBoxColumn.DataPropertyName = "LastPaymentDate";
            this.lastPaymentDateNameDataGridViewTextBoxColumn.HeaderText = "Betalningsdatum";
            this.lastPaymentDateNameDataGridViewTextBoxColumn.Name = "lastPaymentDateNameDataGridViewTextBoxColumn";
            this.lastPaymentDateNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // Fakturatyp
            // 
            this.Fakturatyp.DataPropertyName = "AdminInvoiceTypeFull";
            this.Fakturatyp.HeaderText = "Fakturatyp";
            this.Fakturatyp.Name = "Fakturatyp";
            this.Fakturatyp.ReadOnly = true;
            // 
            // transferStatusDataGridViewTextBoxColumn
            // 
            this.transferStatusDataGridViewTextBoxColumn.DataPropertyName = "TransferMessage";
            this.transferStatusDataGridViewTextBoxColumn.HeaderText = "Överföringsstatus";
            this.transferStatusDataGridViewTextBoxColumn.Name = "transferStatusDataGridViewTextBoxColumn";
            this.transferStatusDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // adminInvoicesBindingSource
            // 
            this.adminInvoicesBindingSource.DataSource = typeof(AdminInvoice);
            // 
            // buttonTransferToSevera
            // 
            this.buttonTransferToSevera.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonTransferToSevera.Image = (Image)resources.GetObject("buttonTransferToSevera.Image");
            this.buttonTransferToSevera.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonTransferToSevera.Location = new Point(604, 347);
            this.buttonTransferToSevera.Name = "buttonTransferToSevera";
            this.buttonTransferToSevera.Size = new Size(164, 33);
            this.buttonTransferToSevera.TabIndex = 26;
            this.buttonTransferToSevera.Text = "Överför till Severa";
            this.buttonTransferToSevera.TextAlign = ContentAlignment.MiddleRight;
            this.buttonTransferToSevera.UseVisualStyleBackColor = true;
            this.buttonTransferToSevera.Click += new EventHandler(this.ButtonTransferToSeveraClick);
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(411, 10);
            this.label2.Name = "label2";
            this.label2.Size = new Size(95, 13);
            this.label2.TabIndex = 28;
            this.label2.Text = "Betalningar sedan:";
            // 
            // dateTimePickerInvoicesModifiedSince
            // 
            this.dateTimePickerInvoicesModifiedSince.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.dateTimePickerInvoicesModifiedSince.Location = new Point(512, 7);
            this.dateTimePickerInvoicesModifiedSince.Name = "dateTimePickerInvoicesModifiedSince";
            this.dateTimePickerInvoicesModifiedSince.Size = new Size(200, 20);
            this.dateTimePickerInvoicesModifiedSince.TabIndex = 27;
            this.dateTimePickerInvoicesModifiedSince.Value = new DateTime(2011, 1, 1, 0, 0, 0, 0);
            // 
            // AdminInvoiceControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dateTimePickerInvoicesModifiedSince);
            this.Controls.Add(this.buttonTransferToSevera);
            this.Controls.Add(this.dataGridViewAdminInvoices);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.buttonRetrieveAdminInvoices);
            this.Name = "AdminInvoiceControl";
            this.Size = new Size(787, 400);
            this.Load += new EventHandler(this.AdminInvoiceControl_Load);
            ((ISupportInitialize)this.dataGridViewAdminInvoices).EndInit();
            ((ISupportInitialize)this.adminInvoicesBindingSource).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
