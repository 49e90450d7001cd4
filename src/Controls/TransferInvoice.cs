/*
 * Asks, in a small dialog, whether to update invoice statuses and to which status. The caller
 * reads the answer through UpdateStatus and NewStatus after the dialog closes. The list is filled
 * from the Severa client's invoice statuses, and OK saves the chosen status to the settings for
 * next time.
 */
using System;
using System.Windows.Forms;
using VismaSevera.Connector.Severa3;

namespace DorvoTix.Controls
{
    /// <summary>
    /// Asks before a payment transfer whether the invoices' status in Severa is to be updated,
    /// and to which status.
    /// </summary>
    public class TransferInvoice : Form
    {
        private CheckBox checkBoxUpdateStatus;
        private ComboBox comboBoxStatus;
        private Button buttonOk;
        private Button buttonCancel;

        public bool UpdateStatus
        {
            get { return checkBoxUpdateStatus.Checked; }
        }

        public string NewStatus
        {
            // This is null when nothing is selected, for example when Severa returned no statuses.
            get { return comboBoxStatus.SelectedItem as string; }
        }

        public TransferInvoice(Severa3Client client, bool updateStatus)
        {
            InitializeComponent();
            checkBoxUpdateStatus.Checked = updateStatus;
            comboBoxStatus.Items.AddRange(client.GetInvoiceStatuses());
            // The status chosen last time is preselected, else the first one.
            int index = comboBoxStatus.Items.IndexOf(Properties.Settings.Default.LastInvoiceStatusForPaid);
            // A saved status no longer in the list falls back to the first entry. An empty list
            // gives -1, meaning no selection.
            comboBoxStatus.SelectedIndex = index >= 0 ? index : (comboBoxStatus.Items.Count > 0 ? 0 : -1);
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Only a real choice is saved, so an empty list keeps the previously remembered
            // status.
            if (NewStatus != null)
                SettingsUtility.SaveSetting(SettingsUtility.SettingsType.LastInvoiceStatusForPaid, NewStatus);
        }

        private void checkBoxUpdateStatus_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxStatus.Enabled = checkBoxUpdateStatus.Checked;
        }

        private void InitializeComponent()
        {
            checkBoxUpdateStatus = new CheckBox { Name = "checkBoxUpdateStatus", Text = "Uppdatera fakturornas status i Severa", AutoSize = true, Location = new System.Drawing.Point(12, 12) };
            checkBoxUpdateStatus.CheckedChanged += checkBoxUpdateStatus_CheckedChanged;
            var labelStatus = new Label { Text = "Ny status:", AutoSize = true, Location = new System.Drawing.Point(12, 45) };
            comboBoxStatus = new ComboBox { Name = "comboBoxStatus", DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(90, 42), Width = 200 };
            buttonOk = new Button { Name = "buttonOk", Text = "OK", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(134, 80) };
            buttonOk.Click += buttonOk_Click;
            buttonCancel = new Button { Name = "buttonCancel", Text = "Avbryt", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(215, 80) };

            Controls.AddRange(new Control[] { checkBoxUpdateStatus, labelStatus, comboBoxStatus, buttonOk, buttonCancel });
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
            ClientSize = new System.Drawing.Size(305, 115);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TransferInvoice";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Överför betalningar";
        }
    }
}
