namespace DorvoTix
{
    partial class AdminCustomerControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdminCustomerControl));
            this.dataGridViewAdminCustomers = new System.Windows.Forms.DataGridView();
            this.numberDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nameDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Timestamp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TransferMessage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.adminCustomerBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.dateTimePickerCustomersModifiedSince = new System.Windows.Forms.DateTimePicker();
            this.buttonTransferCustomersToSevera = new System.Windows.Forms.Button();
            this.buttonRetrieveAdminCustomers = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAdminCustomers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.adminCustomerBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewAdminCustomers
            // 
            this.dataGridViewAdminCustomers.AllowUserToAddRows = false;
            this.dataGridViewAdminCustomers.AllowUserToDeleteRows = false;
            this.dataGridViewAdminCustomers.AllowUserToOrderColumns = true;
            this.dataGridViewAdminCustomers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewAdminCustomers.AutoGenerateColumns = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewAdminCustomers.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewAdminCustomers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewAdminCustomers.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.numberDataGridViewTextBoxColumn1,
            this.nameDataGridViewTextBoxColumn1,
            this.Timestamp,
            this.TransferMessage});
            this.dataGridViewAdminCustomers.DataSource = this.adminCustomerBindingSource;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewAdminCustomers.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewAdminCustomers.Location = new System.Drawing.Point(3, 45);
            this.dataGridViewAdminCustomers.Name = "dataGridViewAdminCustomers";
            this.dataGridViewAdminCustomers.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewAdminCustomers.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewAdminCustomers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewAdminCustomers.Size = new System.Drawing.Size(789, 294);
            this.dataGridViewAdminCustomers.TabIndex = 17;
            this.dataGridViewAdminCustomers.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewAdminCustomers_CellFormatting);
            // 
            // numberDataGridViewTextBoxColumn1
            // 
            this.numberDataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.numberDataGridViewTextBoxColumn1.DataPropertyName = "Number";
            this.numberDataGridViewTextBoxColumn1.HeaderText = "Kundnummer";
            this.numberDataGridViewTextBoxColumn1.Name = "numberDataGridViewTextBoxColumn1";
            this.numberDataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // nameDataGridViewTextBoxColumn1
            // 
            this.nameDataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.nameDataGridViewTextBoxColumn1.DataPropertyName = "Name";
            this.nameDataGridViewTextBoxColumn1.FillWeight = 250F;
            this.nameDataGridViewTextBoxColumn1.HeaderText = "Kundnamn";
            this.nameDataGridViewTextBoxColumn1.Name = "nameDataGridViewTextBoxColumn1";
            this.nameDataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // Timestamp
            // 
            this.Timestamp.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Timestamp.DataPropertyName = "Timestamp";
            this.Timestamp.HeaderText = "Senast uppdaterad";
            this.Timestamp.Name = "Timestamp";
            this.Timestamp.ReadOnly = true;
            // 
            // TransferMessage
            // 
            this.TransferMessage.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.TransferMessage.DataPropertyName = "TransferMessage";
            this.TransferMessage.FillWeight = 250F;
            this.TransferMessage.HeaderText = "Överföringsstatus";
            this.TransferMessage.Name = "TransferMessage";
            this.TransferMessage.ReadOnly = true;
            // 
            // adminCustomerBindingSource
            // 
            this.adminCustomerBindingSource.DataSource = typeof(DorvoTix.AdminCustomer);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label4.Font = new System.Drawing.Font("Arial Rounded MT Bold", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(13, 11);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(180, 17);
            this.label4.TabIndex = 16;
            this.label4.Text = "Kunder i Administration";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(384, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(139, 13);
            this.label2.TabIndex = 21;
            this.label2.Text = "Kunder uppdaterade sedan:";
            // 
            // dateTimePickerCustomersModifiedSince
            // 
            this.dateTimePickerCustomersModifiedSince.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePickerCustomersModifiedSince.Location = new System.Drawing.Point(529, 11);
            this.dateTimePickerCustomersModifiedSince.Name = "dateTimePickerCustomersModifiedSince";
            this.dateTimePickerCustomersModifiedSince.Size = new System.Drawing.Size(200, 20);
            this.dateTimePickerCustomersModifiedSince.TabIndex = 20;
            this.dateTimePickerCustomersModifiedSince.Value = new System.DateTime(2011, 1, 1, 0, 0, 0, 0);
            // 
            // buttonTransferCustomersToSevera
            // 
            this.buttonTransferCustomersToSevera.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonTransferCustomersToSevera.Image = ((System.Drawing.Image)(resources.GetObject("buttonTransferCustomersToSevera.Image")));
            this.buttonTransferCustomersToSevera.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonTransferCustomersToSevera.Location = new System.Drawing.Point(622, 345);
            this.buttonTransferCustomersToSevera.Name = "buttonTransferCustomersToSevera";
            this.buttonTransferCustomersToSevera.Size = new System.Drawing.Size(164, 33);
            this.buttonTransferCustomersToSevera.TabIndex = 19;
            this.buttonTransferCustomersToSevera.Text = "Överför till Severa";
            this.buttonTransferCustomersToSevera.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonTransferCustomersToSevera.UseVisualStyleBackColor = true;
            this.buttonTransferCustomersToSevera.Click += new System.EventHandler(this.buttonTransferCustomersToSevera_Click);
            // 
            // buttonRetrieveAdminCustomers
            // 
            this.buttonRetrieveAdminCustomers.AccessibleDescription = "Refresh";
            this.buttonRetrieveAdminCustomers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRetrieveAdminCustomers.Image = global::DorvoTix.Properties.Resources.Refresh;
            this.buttonRetrieveAdminCustomers.Location = new System.Drawing.Point(745, 7);
            this.buttonRetrieveAdminCustomers.Name = "buttonRetrieveAdminCustomers";
            this.buttonRetrieveAdminCustomers.Size = new System.Drawing.Size(38, 32);
            this.buttonRetrieveAdminCustomers.TabIndex = 18;
            this.buttonRetrieveAdminCustomers.UseVisualStyleBackColor = true;
            this.buttonRetrieveAdminCustomers.Click += new System.EventHandler(this.buttonRetrieveAdminCustomers_Click);
            // 
            // AdminCustomerControl
            // 
            this.AccessibleDescription = "";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dateTimePickerCustomersModifiedSince);
            this.Controls.Add(this.buttonTransferCustomersToSevera);
            this.Controls.Add(this.buttonRetrieveAdminCustomers);
            this.Controls.Add(this.dataGridViewAdminCustomers);
            this.Controls.Add(this.label4);
            this.Name = "AdminCustomerControl";
            this.Size = new System.Drawing.Size(795, 381);
            this.Load += new System.EventHandler(this.AdminCustomerControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAdminCustomers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.adminCustomerBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.BindingSource adminCustomerBindingSource;
        private System.Windows.Forms.Button buttonTransferCustomersToSevera;
        private System.Windows.Forms.Button buttonRetrieveAdminCustomers;
        private System.Windows.Forms.DataGridView dataGridViewAdminCustomers;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dateTimePickerCustomersModifiedSince;
        private System.Windows.Forms.DataGridViewTextBoxColumn numberDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Timestamp;
        private System.Windows.Forms.DataGridViewTextBoxColumn TransferMessage;
    }
}
