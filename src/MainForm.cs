using System.Drawing;
using System.Windows.Forms;
using DorvoTix.Controls;
using DorvoTix.Dialogs;
using DorvoTix.Settings;
using VismaSevera.Connector.Severa3;

namespace DorvoTix
{
    /// <summary>
    /// The main window: one tab a screen, and the client and mapping tables the screens share.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// The service client of every screen, made from the settings at start.
        /// </summary>
        internal readonly Severa3Client _Client;

        /// <summary>
        /// The mapping tables, loaded from the user's settings folder at start.
        /// </summary>
        internal readonly SettingsDataSet settingsDataSet;

        private MenuStrip menuStrip;
        private TabControl tabControl;
        private ProgressBar progressBar;

        public MainForm()
        {
            _Client = new Severa3Client(Properties.Settings.Default.SeveraAPIUrl, Properties.Settings.Default.SeveraAPIKey);
            settingsDataSet = new SettingsDataSet();
            settingsDataSet.Load();
            InitializeComponent();
        }

        /// <summary>
        /// Shows how far a transfer has come, in percent.
        /// </summary>
        public void UpdateProgress(int percent)
        {
            progressBar.Value = percent;
            progressBar.Update();
        }

        private void settingsMenuItem_Click(object sender, System.EventArgs e)
        {
            using (var dialog = new SettingsDialog(settingsDataSet))
            {
                dialog.ShowDialog(this);
            }
        }

        private void AddTab(string text, Control screen)
        {
            // The page starts at the screen's size, so that docking only ever grows the screen and
            // its anchored grid and buttons keep their places.
            var page = new TabPage(text) { Name = "tabPage" + screen.GetType().Name, Size = screen.Size };
            screen.Dock = DockStyle.Fill;
            page.Controls.Add(screen);
            tabControl.TabPages.Add(page);
        }

        private void InitializeComponent()
        {
            ClientSize = new Size(1300, 520);
            var settingsMenuItem = new ToolStripMenuItem("Inställningar...") { Name = "settingsMenuItem" };
            settingsMenuItem.Click += settingsMenuItem_Click;
            var toolsMenuItem = new ToolStripMenuItem("Verktyg") { Name = "toolsMenuItem" };
            toolsMenuItem.DropDownItems.Add(settingsMenuItem);
            menuStrip = new MenuStrip { Name = "menuStrip" };
            menuStrip.Items.Add(toolsMenuItem);
            tabControl = new TabControl { Name = "tabControl", Dock = DockStyle.Fill };
            progressBar = new ProgressBar { Name = "progressBar", Dock = DockStyle.Bottom, Height = 18 };
            Controls.Add(tabControl);
            Controls.Add(progressBar);
            Controls.Add(menuStrip);
            MainMenuStrip = menuStrip;

            AddTab("Kunder till Severa", new AdminCustomerControl());
            AddTab("Betalningar till Severa", new AdminInvoiceControl());
            AddTab("Kunder till Administration", new SeveraAccountControl());
            AddTab("Projekt till Administration", new SeveraProjectControl());
            AddTab("Artiklar till Administration", new SeveraArticleControl());
            AddTab("Leverantörsfakturor till Severa", new AdminSupplierInvoiceControl());

            Name = "MainForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "DorvoTix - Visma Administration och Severa";
        }
    }
}
