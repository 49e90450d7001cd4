/*
 * Lets the user pick a date range, load the supplier invoices in it, and push the selected ones to
 * Severa. RefreshList asks AdminSupplierInvoiceService for the invoices and binds them to the grid
 * through the binding source. The transfer button hands each selected invoice to
 * AdminSupplierInvoiceTransferService, together with the cost percentage and blocked accounts from
 * the settings. It records the outcome on the invoice and saves the transfer time, which the Load
 * handler reads back as the next default from date. Progress is reported to the parent MainForm,
 * so the control must sit on one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DorvoTix.Controls
{
    /// <summary>
    /// Lists the supplier invoices in Administration between two dates and sends their rows to
    /// the projects in Severa as cost items.
    /// </summary>
    public class AdminSupplierInvoiceControl : UserControl
    {
        #region Variables

        /// <summary>
        /// Created once in the constructor and reused by every refresh.
        /// </summary>
        private readonly AdminSupplierInvoiceService _AdminSupplierInvoiceService;

        #endregion

        #region Designer variables

        private IContainer components;
        private Label label5;
        private Label label2;
        private Label label3;
        private DateTimePicker dateTimePickerFrom;
        private DateTimePicker dateTimePickerTo;
        private Button buttonRetrieveSupplierInvoices;
        private DataGridView dataGridViewSupplierInvoices;
        private BindingSource supplierInvoicesBindingSource;
        private Button buttonTransferToSevera;

        #endregion

        #region Constructors

        public AdminSupplierInvoiceControl()
        {
            InitializeComponent();
            _AdminSupplierInvoiceService = new AdminSupplierInvoiceService();
        }

        #endregion

        #region Eventhandlers

        private void AdminSupplierInvoiceControl_Load(object sender, EventArgs e)
        {
            // Defaults the from date to the last transfer, falling back to now when no date has
            // been saved yet.
            var setupDate = SettingsUtility.GetParsedSettingValue<DateTime?>(SettingsUtility.SettingsType.LastSupplierInvoiceTransferDateToSevera);

            dateTimePickerFrom.Value = setupDate == null || setupDate.Value == DateTime.MinValue ? DateTime.Now : setupDate.Value;
            dateTimePickerTo.Value = DateTime.Now;
        }

        private void ButtonRetrieveSupplierInvoicesClick(object sender, EventArgs e)
        {
            RefreshList();
        }

        /// <summary>
        /// Gives every cell of a row the same colour from its invoice's status: green after
        /// success, red after failure, black otherwise.
        /// </summary>
        private void dataGridViewSupplierInvoices_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            switch ((((DataGridView)sender).Rows[e.RowIndex].DataBoundItem as AdminSupplierInvoice).TransferStatus)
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

        private void ButtonTransferToSeveraClick(object sender, EventArgs e)
        {
            // i counts finished invoices. After each one, progress is i*100 divided by the number
            // selected, in integer division, so three rows report 33, 66 and 100.
            var i = 0;
            ((MainForm)ParentForm).UpdateProgress(i);

            var transferService = new AdminSupplierInvoiceTransferService();
            var costPercentage = Properties.Settings.Default.CostPercentage;
            // For example, " 4010, ,4020" becomes 4010 and 4020. Blank entries are dropped, so an
            // empty setting blocks no account.
            var blockedCostAccounts = Properties.Settings.Default.BlockedCostAccounts
                .Split(',').Select(a => a.Trim()).Where(a => a != string.Empty).ToList();

            // Each selected invoice is handled on its own, so one failure marks that row as failed
            // and the loop continues.
            foreach (DataGridViewRow row in dataGridViewSupplierInvoices.SelectedRows)
            {
                var invoice = (AdminSupplierInvoice)row.DataBoundItem;
                try
                {
                    var items = transferService.Transfer(invoice, costPercentage, blockedCostAccounts);
                    invoice.TransferStatus = TransferStatus.Success;
                    // The message shows how many items the service returned for this invoice, and
                    // the grid shows it in its status column.
                    invoice.TransferMessage = $"{items.Count} rader överförda till Severa";
                }
                catch (Exception ex)
                {
                    invoice.TransferStatus = TransferStatus.Failed;
                    invoice.TransferMessage = ex.Message;
                }
                ((MainForm)ParentForm).UpdateProgress(++i * 100 / dataGridViewSupplierInvoices.SelectedRows.Count);
            }

            // With the selection cleared, another click on the button transfers nothing until rows
            // are selected again.
            foreach (DataGridViewRow row in dataGridViewSupplierInvoices.SelectedRows)
            {
                row.Selected = false;
            }

            // The time saved is the moment of the transfer, not the chosen To date. It is saved
            // even when no row was selected or every row failed.
            SettingsUtility.SaveSetting(SettingsUtility.SettingsType.LastSupplierInvoiceTransferDateToSevera, DateTime.Now);
            ((MainForm)ParentForm).UpdateProgress(100);
        }

        #endregion

        #region Methods

        public void RefreshList()
        {
            var invoices = _AdminSupplierInvoiceService.GetSupplierInvoices(dateTimePickerFrom.Value, dateTimePickerTo.Value);
            // Replacing DataSource rebinds the grid to the newly loaded list. Any later Retrieve
            // click does the same with the current picker dates.
            supplierInvoicesBindingSource.DataSource = new AdvancedList<AdminSupplierInvoice>(invoices);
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
        /// Adds a read-only text column bound by property name. The name lowercases the first
        /// letter, so "ProjectId" becomes "projectIdDataGridViewTextBoxColumn".
        /// </summary>
        private DataGridViewTextBoxColumn AddColumn(string propertyName, string headerText)
        {
            var column = new DataGridViewTextBoxColumn
            {
                DataPropertyName = propertyName,
                HeaderText = headerText,
                Name = propertyName.Substring(0, 1).ToLower() + propertyName.Substring(1) + "DataGridViewTextBoxColumn",
                ReadOnly = true
            };
            dataGridViewSupplierInvoices.Columns.Add(column);
            return column;
        }

        /// <summary>
        /// AutoGenerateColumns is false, so only the six columns added here appear. Their
        /// DataPropertyName must match properties of AdminSupplierInvoice.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.label5 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.dateTimePickerFrom = new DateTimePicker();
            this.dateTimePickerTo = new DateTimePicker();
            this.buttonRetrieveSupplierInvoices = new Button();
            this.dataGridViewSupplierInvoices = new DataGridView();
            this.supplierInvoicesBindingSource = new BindingSource(this.components);
            this.buttonTransferToSevera = new Button();
            ((ISupportInitialize)this.dataGridViewSupplierInvoices).BeginInit();
            ((ISupportInitialize)this.supplierInvoicesBindingSource).BeginInit();
            this.SuspendLayout();
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.FlatStyle = FlatStyle.Flat;
            this.label5.Font = new Font("Arial Rounded MT Bold", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label5.Location = new Point(17, 10);
            this.label5.Name = "label5";
            this.label5.Text = "Leverantörsfakturor i Administration";
            // 
            // label2, dateTimePickerFrom, label3, dateTimePickerTo
            // 
            this.label2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(300, 10);
            this.label2.Name = "label2";
            this.label2.Text = "Från:";
            this.dateTimePickerFrom.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.dateTimePickerFrom.Location = new Point(340, 7);
            this.dateTimePickerFrom.Name = "dateTimePickerFrom";
            this.dateTimePickerFrom.Format = DateTimePickerFormat.Short;
            this.dateTimePickerFrom.Size = new Size(170, 20);
            this.label3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(520, 10);
            this.label3.Name = "label3";
            this.label3.Text = "Till:";
            this.dateTimePickerTo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.dateTimePickerTo.Location = new Point(550, 7);
            this.dateTimePickerTo.Name = "dateTimePickerTo";
            this.dateTimePickerTo.Format = DateTimePickerFormat.Short;
            this.dateTimePickerTo.Size = new Size(170, 20);
            // 
            // buttonRetrieveSupplierInvoices
            // 
            this.buttonRetrieveSupplierInvoices.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonRetrieveSupplierInvoices.Image = Properties.Resources.Refresh;
            this.buttonRetrieveSupplierInvoices.Location = new Point(730, 7);
            this.buttonRetrieveSupplierInvoices.Name = "buttonRetrieveSupplierInvoices";
            this.buttonRetrieveSupplierInvoices.Size = new Size(38, 32);
            this.buttonRetrieveSupplierInvoices.UseVisualStyleBackColor = true;
            this.buttonRetrieveSupplierInvoices.Click += new EventHandler(this.ButtonRetrieveSupplierInvoicesClick);
            // 
            // dataGridViewSupplierInvoices
            // 
            this.dataGridViewSupplierInvoices.AllowUserToAddRows = false;
            this.dataGridViewSupplierInvoices.AllowUserToDeleteRows = false;
            this.dataGridViewSupplierInvoices.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridViewSupplierInvoices.AutoGenerateColumns = false;
            this.dataGridViewSupplierInvoices.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            AddColumn("Id", "Nummer");
            AddColumn("Date", "Fakturadatum");
            AddColumn("Name", "Leverantör");
            AddColumn("ProjectId", "Projekt");
            AddColumn("Price", "Belopp");
            AddColumn("TransferMessage", "Överföringsstatus");
            this.dataGridViewSupplierInvoices.DataSource = this.supplierInvoicesBindingSource;
            this.dataGridViewSupplierInvoices.Location = new Point(3, 45);
            this.dataGridViewSupplierInvoices.Name = "dataGridViewSupplierInvoices";
            this.dataGridViewSupplierInvoices.ReadOnly = true;
            this.dataGridViewSupplierInvoices.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewSupplierInvoices.Size = new Size(781, 296);
            this.dataGridViewSupplierInvoices.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dataGridViewSupplierInvoices_CellFormatting);
            // 
            // supplierInvoicesBindingSource
            // 
            this.supplierInvoicesBindingSource.DataSource = typeof(AdminSupplierInvoice);
            // 
            // buttonTransferToSevera
            // 
            this.buttonTransferToSevera.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonTransferToSevera.Image = Properties.Resources.TransferDown;
            this.buttonTransferToSevera.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonTransferToSevera.Location = new Point(604, 347);
            this.buttonTransferToSevera.Name = "buttonTransferToSevera";
            this.buttonTransferToSevera.Size = new Size(164, 33);
            this.buttonTransferToSevera.Text = "Överför till Severa";
            this.buttonTransferToSevera.TextAlign = ContentAlignment.MiddleRight;
            this.buttonTransferToSevera.UseVisualStyleBackColor = true;
            this.buttonTransferToSevera.Click += new EventHandler(this.ButtonTransferToSeveraClick);
            // 
            // AdminSupplierInvoiceControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dateTimePickerFrom);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.dateTimePickerTo);
            this.Controls.Add(this.buttonRetrieveSupplierInvoices);
            this.Controls.Add(this.dataGridViewSupplierInvoices);
            this.Controls.Add(this.buttonTransferToSevera);
            this.Name = "AdminSupplierInvoiceControl";
            this.Size = new Size(787, 400);
            this.Load += new EventHandler(this.AdminSupplierInvoiceControl_Load);
            ((ISupportInitialize)this.dataGridViewSupplierInvoices).EndInit();
            ((ISupportInitialize)this.supplierInvoicesBindingSource).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
