using System;
using System.IO;
using System.Linq;
using System.Security;
using System.Windows.Forms;
using System.Xml.Linq;
using AdkNet4Wrapper;
using VismaSevera.Connector.Severa3;
using Xunit;

// The accounting company, the settings and the screens are process-wide: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DorvoTix.Tests
{
    /// <summary>
    /// Gives each test its own accounting company and service data in a temporary folder, and
    /// keeps the user's settings apart; drives the screens on the program's MainForm.
    /// </summary>
    public abstract class Harness : IDisposable
    {
        private static readonly string Root = Path.Combine(Path.GetTempPath(), "DorvoTix.Tests." + Guid.NewGuid().ToString("N"));

        static Harness()
        {
            // Set before the settings are first read, so they are saved under the test folder.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "xdg"));
        }

        protected readonly string Dir = Path.Combine(Root, Guid.NewGuid().ToString("N"));
        protected MainForm Form;

        protected Harness()
        {
            Directory.CreateDirectory(Dir);
            Properties.Settings.Default.Reset();
        }

        public void Dispose()
        {
            Form?.Dispose();
        }

        /// <summary>
        /// A record of the accounting file: "field=value" pairs; a value may be rows, made by Rec.
        /// </summary>
        protected static string Rec(params string[] fields)
        {
            return "<record>" + string.Concat(fields.Select(f =>
            {
                int i = f.IndexOf('=');
                string value = f.Substring(i + 1);
                return $"<f id=\"{f.Substring(0, i)}\">{(value.StartsWith("<record>") ? value : SecurityElement.Escape(value))}</f>";
            })) + "</record>";
        }

        protected static string Table(object id, params string[] records)
        {
            return $"<table id=\"{(int)id}\">" + string.Concat(records) + "</table>";
        }

        /// <summary>
        /// Writes and opens the accounting company of this test.
        /// </summary>
        protected string Company(params string[] tables)
        {
            string path = Path.Combine(Dir, "company.xml");
            File.WriteAllText(path, "<company>" + string.Concat(tables) + "</company>");
            Assert.Equal(0, Api.AdkOpen(path).lRc);
            return path;
        }

        /// <summary>
        /// Writes the service's data of this test and points the settings at it.
        /// </summary>
        protected Severa3Client Severa(string lists)
        {
            string path = Path.Combine(Dir, "severa.xml");
            File.WriteAllText(path, "<Severa>" + lists + "</Severa>");
            Properties.Settings.Default.SeveraAPIUrl = path;
            return new Severa3Client(path, "");
        }

        protected static string Rows(string file, int table)
        {
            return string.Concat(XDocument.Load(file).Root.Elements("table")
                .Where(t => (int)t.Attribute("id") == table).Elements("record").Select(r => r.ToString()));
        }

        /// <summary>
        /// Opens the main window and shows the tab holding the screen of type T.
        /// </summary>
        protected T Screen<T>() where T : Control
        {
            if (Form == null)
            {
                Form = new MainForm();
                Form.Show();
            }
            var tabs = (TabControl)Form.Controls.Find("tabControl", true)[0];
            var page = tabs.TabPages.Cast<TabPage>().First(p => p.Controls[0] is T);
            tabs.SelectedTab = page;
            Application.DoEvents();
            return (T)page.Controls[0];
        }

        protected static TControl Find<TControl>(Control screen, string name) where TControl : Control
        {
            return (TControl)screen.Controls.Find(name, true)[0];
        }

        protected static void Click(Control screen, string button)
        {
            Find<Button>(screen, button).PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// Selects the grid's rows whose items pick chooses, and returns those items.
        /// </summary>
        protected static T[] Select<T>(Control screen, string grid, Func<T, bool> pick)
        {
            var view = Find<DataGridView>(screen, grid);
            view.ClearSelection();
            var rows = view.Rows.Cast<DataGridViewRow>().Where(r => pick((T)r.DataBoundItem)).ToList();
            rows.ForEach(r => r.Selected = true);
            return rows.Select(r => (T)r.DataBoundItem).ToArray();
        }

        protected static T[] Items<T>(Control screen, string grid)
        {
            return Find<DataGridView>(screen, grid).Rows.Cast<DataGridViewRow>().Select(r => (T)r.DataBoundItem).ToArray();
        }
    }
}
