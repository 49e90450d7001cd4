using DorvoTix.Services;

namespace DorvoTix.Controls
{
    partial class SeveraAccountControl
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle columnHeadersCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle defaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowHeadersCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.dataGridViewCustomers = new System.Windows.Forms.DataGridView();
            this.TransferMessage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Number = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Name1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LastUpdated = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Notes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.transferMessageDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.accountBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.buttonRetrieveSeveraCustomers = new System.Windows.Forms.Button();
            this.dateTimePickerAccountsModifiedSince = new System.Windows.Forms.DateTimePicker();
            this.buttonTransferCustomersToAdmin = new System.Windows.Forms.Button();
            this.chckTransferOnlyFromWon = new System.Windows.Forms.CheckBox();
            this.settingsDataSet1 = new global::DorvoTix.Settings.SettingsDataSet();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCustomers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.settingsDataSet1)).BeginInit();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label3.Font = new System.Drawing.Font("Arial Rounded MT Bold", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(13, 12);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(126, 17);
            this.label3.TabIndex = 17;
            this.label3.Text = "Kunder i Severa";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(377, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(139, 13);
            this.label2.TabIndex = 16;
            this.label2.Text = "Kunder uppdaterade sedan:";
            // 
            // dataGridViewCustomers
            // 
            this.dataGridViewCustomers.AllowUserToAddRows = false;
            this.dataGridViewCustomers.AllowUserToDeleteRows = false;
            this.dataGridViewCustomers.AllowUserToOrderColumns = true;
            this.dataGridViewCustomers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewCustomers.AutoGenerateColumns = false;
            columnHeadersCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            columnHeadersCellStyle.BackColor = System.Drawing.SystemColors.Control;
            columnHeadersCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            columnHeadersCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            columnHeadersCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            columnHeadersCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            columnHeadersCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewCustomers.ColumnHeadersDefaultCellStyle = columnHeadersCellStyle;
            this.dataGridViewCustomers.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewCustomers.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.TransferMessage,
            this.Number,
            this.Name1,
            this.LastUpdated,
            this.Notes,
            this.transferMessageDataGridViewTextBoxColumn});
            this.dataGridViewCustomers.DataSource = this.accountBindingSource;
            defaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
            defaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            defaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            defaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            defaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewCustomers.DefaultCellStyle = defaultCellStyle;
            this.dataGridViewCustomers.Location = new System.Drawing.Point(4, 71);
            this.dataGridViewCustomers.Name = "dataGridViewCustomers";
            this.dataGridViewCustomers.ReadOnly = true;
            rowHeadersCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            rowHeadersCellStyle.BackColor = System.Drawing.SystemColors.Control;
            rowHeadersCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            rowHeadersCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            rowHeadersCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            rowHeadersCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            rowHeadersCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewCustomers.RowHeadersDefaultCellStyle = rowHeadersCellStyle;
            this.dataGridViewCustomers.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewCustomers.Size = new System.Drawing.Size(781, 222);
            this.dataGridViewCustomers.TabIndex = 13;
            this.dataGridViewCustomers.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewCustomers_CellFormatting);
            // 
            // TransferMessage
            // 
            this.TransferMessage.DataPropertyName = "TransferMessage";
            this.TransferMessage.HeaderText = "Överföringsstatus";
            this.TransferMessage.Name = "TransferMessage";
            this.TransferMessage.ReadOnly = true;
            this.TransferMessage.Visible = false;
            this.TransferMessage.Width = 200;
            // 
            // Number
            // 
            this.Number.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Number.DataPropertyName = "Number";
            this.Number.HeaderText = "Kundnummer";
            this.Number.Name = "Number";
            this.Number.ReadOnly = true;
            // 
            // Name1
            // 
            this.Name1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Name1.DataPropertyName = "Name";
            this.Name1.FillWeight = 200F;
            this.Name1.HeaderText = "Kundnamn";
            this.Name1.Name = "Name1";
            this.Name1.ReadOnly = true;
            // 
            // LastUpdated
            // 
            this.LastUpdated.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.LastUpdated.DataPropertyName = "LastUpdated";
            this.LastUpdated.HeaderText = "Senast uppdaterad";
            this.LastUpdated.Name = "LastUpdated";
            this.LastUpdated.ReadOnly = true;
            // 
            // Notes
            // 
            this.Notes.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Notes.DataPropertyName = "Notes";
            this.Notes.FillWeight = 150F;
            this.Notes.HeaderText = "Anteckningar";
            this.Notes.Name = "Notes";
            this.Notes.ReadOnly = true;
            // 
            // transferMessageDataGridViewTextBoxColumn
            // 
            this.transferMessageDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.transferMessageDataGridViewTextBoxColumn.DataPropertyName = "TransferMessage";
            this.transferMessageDataGridViewTextBoxColumn.FillWeight = 200F;
            this.transferMessageDataGridViewTextBoxColumn.HeaderText = "Överföringsstatus";
            this.transferMessageDataGridViewTextBoxColumn.Name = "transferMessageDataGridViewTextBoxColumn";
            this.transferMessageDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // accountBindingSource
            // 
            this.accountBindingSource.DataSource = typeof(SeveraAccount);
            // 
            // buttonRetrieveSeveraCustomers
            // 
            this.buttonRetrieveSeveraCustomers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRetrieveSeveraCustomers.Image = global::DorvoTix.Properties.Resources.Refresh;
            this.buttonRetrieveSeveraCustomers.Location = new System.Drawing.Point(738, 5);
            this.buttonRetrieveSeveraCustomers.Name = "buttonRetrieveSeveraCustomers";
            this.buttonRetrieveSeveraCustomers.Size = new System.Drawing.Size(38, 32);
            this.buttonRetrieveSeveraCustomers.TabIndex = 12;
            this.buttonRetrieveSeveraCustomers.UseVisualStyleBackColor = true;
            this.buttonRetrieveSeveraCustomers.Click += new System.EventHandler(this.buttonRetrieveSeveraCustomers_Click);
            // 
            // dateTimePickerAccountsModifiedSince
            // 
            this.dateTimePickerAccountsModifiedSince.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePickerAccountsModifiedSince.Location = new System.Drawing.Point(522, 12);
            this.dateTimePickerAccountsModifiedSince.Name = "dateTimePickerAccountsModifiedSince";
            this.dateTimePickerAccountsModifiedSince.Size = new System.Drawing.Size(200, 20);
            this.dateTimePickerAccountsModifiedSince.TabIndex = 15;
            this.dateTimePickerAccountsModifiedSince.Value = new System.DateTime(2011, 1, 1, 0, 0, 0, 0);
            // 
            // buttonTransferCustomersToAdmin
            // 
            this.buttonTransferCustomersToAdmin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonTransferCustomersToAdmin.Image = global::DorvoTix.Properties.Resources.TransferDown;
            this.buttonTransferCustomersToAdmin.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonTransferCustomersToAdmin.Location = new System.Drawing.Point(615, 298);
            this.buttonTransferCustomersToAdmin.Name = "buttonTransferCustomersToAdmin";
            this.buttonTransferCustomersToAdmin.Size = new System.Drawing.Size(164, 33);
            this.buttonTransferCustomersToAdmin.TabIndex = 14;
            this.buttonTransferCustomersToAdmin.Text = "Överför till Administration";
            this.buttonTransferCustomersToAdmin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonTransferCustomersToAdmin.UseVisualStyleBackColor = true;
            this.buttonTransferCustomersToAdmin.Click += new System.EventHandler(this.buttonTransferCustomersToAdmin_Click);
            // 
            // chckTransferOnlyFromWon
            // 
            this.chckTransferOnlyFromWon.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chckTransferOnlyFromWon.AutoSize = true;
            this.chckTransferOnlyFromWon.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chckTransferOnlyFromWon.Checked = global::DorvoTix.Properties.Settings.Default.TransferOnlyAccountFromWon;
            this.chckTransferOnlyFromWon.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chckTransferOnlyFromWon.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::DorvoTix.Properties.Settings.Default, "TransferOnlyAccountFromWon", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.chckTransferOnlyFromWon.Location = new System.Drawing.Point(567, 41);
            this.chckTransferOnlyFromWon.Name = "chckTransferOnlyFromWon";
            this.chckTransferOnlyFromWon.Size = new System.Drawing.Size(153, 17);
            this.chckTransferOnlyFromWon.TabIndex = 18;
            this.chckTransferOnlyFromWon.Text = "Endast med vunna projekt:";
            this.chckTransferOnlyFromWon.UseVisualStyleBackColor = true;
            this.chckTransferOnlyFromWon.CheckedChanged += new System.EventHandler(this.chckTransferOnlyFromWon_CheckedChanged);
            // 
            // settingsDataSet1
            // 
            this.settingsDataSet1.DataSetName = "SettingsDataSet";
            this.settingsDataSet1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // SeveraAccountControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.chckTransferOnlyFromWon);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dataGridViewCustomers);
            this.Controls.Add(this.buttonRetrieveSeveraCustomers);
            this.Controls.Add(this.dateTimePickerAccountsModifiedSince);
            this.Controls.Add(this.buttonTransferCustomersToAdmin);
            this.Name = "SeveraAccountControl";
            this.Size = new System.Drawing.Size(788, 339);
            this.Load += new System.EventHandler(this.SeveraAccountControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCustomers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accountBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.settingsDataSet1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGridView dataGridViewCustomers;
        private System.Windows.Forms.BindingSource accountBindingSource;
        private System.Windows.Forms.Button buttonRetrieveSeveraCustomers;
        private System.Windows.Forms.DateTimePicker dateTimePickerAccountsModifiedSince;
        private System.Windows.Forms.Button buttonTransferCustomersToAdmin;
        private System.Windows.Forms.DataGridViewTextBoxColumn TransferMessage;
        private System.Windows.Forms.DataGridViewTextBoxColumn Number;
        private System.Windows.Forms.DataGridViewTextBoxColumn Name1;
        private System.Windows.Forms.DataGridViewTextBoxColumn LastUpdated;
        private System.Windows.Forms.DataGridViewTextBoxColumn Notes;
        private System.Windows.Forms.DataGridViewTextBoxColumn transferMessageDataGridViewTextBoxColumn;
        private System.Windows.Forms.CheckBox chckTransferOnlyFromWon;
        private global::DorvoTix.Settings.SettingsDataSet settingsDataSet1;
    }
}
