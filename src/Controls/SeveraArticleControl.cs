/*
 * Lists Severa products, travel expenses and work types as one grid of articles, and copies the
 * selected ones into the Administration article store. Retrieving queries the three services,
 * converts each item through its matching factory and binds the combined list to the grid.
 * Transferring first counts the selected articles whose number already exists in Administration.
 * It then walks the selection again, asking whether to update or skip each existing article, and
 * records a status and message on every article, which CellFormatting turns into row colours. A
 * run that is not cancelled saves its time, and Load puts that time back into the date picker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DorvoTix.Entities;
using DorvoTix.Factories;
using DorvoTix.Services;

namespace DorvoTix.Controls
{
    public class SeveraArticleControl : UserControl
    {
        private ISeveraProductService _ProductService;

        private readonly ProductArticleFactory _ProductArticleFactory;

        private readonly ISeveraTravelExpenseService _SeveraTravelExpenseService;

        private readonly TravelExpenseArticleFactory _TravelExpenseArticleFactory;

        private readonly WorkTypeArticleFactory _WorkTypeArticleFactory;

        private readonly ISeveraWorkTypeService _SeveraWorkTypeService;

        /// <summary>
        /// Created on first use rather than in the constructor, because _SettingsDataSet reads
        /// ParentForm and the control must already sit on a MainForm by then.
        /// </summary>
        private SeveraArticleTransferService _SeveraArticleTransferService;

        private readonly IAdminArticleService _AdminArticleService;

        private System.ComponentModel.IContainer components;
        private Label label2;
        private DateTimePicker dateTimePickerArticlesModifiedSince;
        private Button buttonRetrieveSeveraArticles;
        private Label label4;
        private DataGridView dataGridViewArticles;
        private BindingSource articleBindingSource;
        private Button buttonTransferArticlesToAdmin;
        private DataGridViewTextBoxColumn articleTypeDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn articleNameDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn articleNumberDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn articleUnitCodeDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn transferMessageDataGridViewTextBoxColumn;
        
        /// <summary>
        /// Casts ParentForm to MainForm, so it throws if the control is not yet on a form or is
        /// hosted by another form type.
        /// </summary>
        private Settings.SettingsDataSet _SettingsDataSet
        {
            get
            {
                return ((MainForm)this.ParentForm).settingsDataSet;
            }
        }
        /// <summary>
        /// Gets its own new AdminArticleService instead of sharing _AdminArticleService.
        /// </summary>
        private SeveraArticleTransferService SeveraArticleTransferService
        {
            get
            {
                if (_SeveraArticleTransferService == null)
                    _SeveraArticleTransferService = new SeveraArticleTransferService(new AdminArticleService(), _SettingsDataSet);
                return _SeveraArticleTransferService;
            }
        }
        private ISeveraProductService ProductService
        {
            get
            {
                if (_ProductService == null)
                    _ProductService = new SeveraProductService();
                return _ProductService;
            }
        }

        public SeveraArticleControl()
        {
            InitializeComponent();
            _ProductArticleFactory = new ProductArticleFactory();
            _SeveraTravelExpenseService = new SeveraTravelExpenseService();
            _TravelExpenseArticleFactory = new TravelExpenseArticleFactory();
            _WorkTypeArticleFactory = new WorkTypeArticleFactory();
            _SeveraWorkTypeService = new SeveraWorkTypeService();
            _AdminArticleService = new AdminArticleService();
        }
        private void SeveraArticleControl_Load(object sender, EventArgs e)
        {
            // Both null and DateTime.MinValue mean no earlier transfer; either one makes the
            // picker fall back to now, replacing the designer's default date.
            var previousTransferDateTime = SettingsUtility.GetParsedSettingValue<DateTime?>(SettingsUtility.SettingsType.LastArticleTransferDateToAdmin);
            dateTimePickerArticlesModifiedSince.Value = (previousTransferDateTime != null && previousTransferDateTime != DateTime.MinValue ? previousTransferDateTime.Value : DateTime.Now);
        }
        private void dataGridViewArticles_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Every bound row must hold a SeveraArticle. Articles that cannot transfer stay gray
            // whatever their status; the rest are green on Success, red on Failed and black
            // otherwise.
            SeveraArticle article = (sender as DataGridView).Rows[e.RowIndex].DataBoundItem as SeveraArticle;
            if (!article.CanTransfer)
            {
                e.CellStyle.ForeColor = System.Drawing.Color.Gray;
                return;
            }
            switch (article.TransferStatus)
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
        private void buttonRetrieveSeveraArticles_Click(object sender, EventArgs e)
        {
            // Only the date part of the picker is used, so a value of 14:30 on some day becomes
            // midnight and that whole day is included.
            List<SeveraProduct> products = ProductService?.GetProducts(dateTimePickerArticlesModifiedSince.Value.Date);
            List<SeveraTravelExpense> travelExpenses = _SeveraTravelExpenseService?.GetTravelExpenses(dateTimePickerArticlesModifiedSince.Value.Date);
            // Work types take no date, so every retrieve returns all of them.
            List<SeveraWorkType> worktypes = _SeveraWorkTypeService?.GetWorkTypes();

            // A service that returns null adds nothing. The grid lists products first, then travel
            // expenses, then work types, as they enter AdvancedList.
            List<SeveraArticle> articles = new List<SeveraArticle>();
            if (products != null) articles.AddRange(products.Select(product => _ProductArticleFactory.CreateArticle(product)));
            if (travelExpenses != null) articles.AddRange(travelExpenses.Select(travelExpense => _TravelExpenseArticleFactory.CreateArticle(travelExpense)));
            if (worktypes != null) articles.AddRange(worktypes.Select(worktype => _WorkTypeArticleFactory.CreateArticle(worktype)));

            var sortedList = new AdvancedList<SeveraArticle>(articles);

            // Replacing the data source drops the messages and statuses left by any earlier
            // transfer.
            articleBindingSource.DataSource = sortedList;
        }

        private void buttonTransferArticlesToAdmin_Click(object sender, EventArgs e)
        {
            var progress = 0;
            ((MainForm)this.ParentForm).UpdateProgress(progress);
            // First pass: transferable selected articles whose number GetByNumber finds are
            // treated as already existing. Their count is shown in the dialog as the number of
            // existing articles left.
            List<SeveraArticle> articlesWhichAlreadyExists = new List<SeveraArticle>();
            foreach (DataGridViewRow row in dataGridViewArticles.SelectedRows)
            {
                SeveraArticle selectedArticle = (SeveraArticle)row.DataBoundItem;
                if (selectedArticle.CanTransfer)
                {
                    var adminArt = _AdminArticleService.GetByNumber(selectedArticle.ArticleNumber);
                    if (adminArt != null)
                    {
                        articlesWhichAlreadyExists.Add(selectedArticle);
                    }
                }
            }
            var numberOfItemsWhichExist = articlesWhichAlreadyExists.Count();

            // Set once the user ticks apply-to-all on an Update or Skip answer; from then on
            // existing articles are handled without a dialog.
            bool allArticlesYes = false;
            bool allArticlesNo = false;

            foreach (DataGridViewRow row in dataGridViewArticles.SelectedRows)
            {
                SeveraArticle selectedArticle = (SeveraArticle)row.DataBoundItem;
                // Every selected row is reset, including rows that cannot transfer.
                selectedArticle.TransferMessage = "";
                selectedArticle.TransferStatus = TransferStatus.NotTransferred;
                if (selectedArticle.CanTransfer)
                {
                    try
                    {
                        if (articlesWhichAlreadyExists.Contains(selectedArticle))
                        {
                            if (allArticlesNo)
                            {
                                continue;
                            }
                            if (!allArticlesYes)
                            {
                                // Looked up again so the dialog can show the name already stored
                                // in Administration.
                                var identifiedByNumber = _AdminArticleService.GetByNumber(selectedArticle.ArticleNumber);
                                var updateDialog = new Dialogs.SeveraArticleTransferUpdateDialog(selectedArticle.ArticleName, identifiedByNumber.Name, numberOfItemsWhichExist);


                                bool applyToAll = false;
                                int res = updateDialog.Show(this, ref applyToAll);
                                // Counts down after each answered dialog; for example, 3 existing
                                // articles show 3, 2, 1.
                                numberOfItemsWhichExist--;
                                // Cancel ends the whole transfer at once. Rows already handled
                                // keep their status, the rows stay selected, and the last transfer
                                // date is not saved.
                                if (res == (int)CustomControls.TaskDialog.TaskDialogButtonIds.ID_CANCEL)
                                {
                                    ((MainForm)ParentForm).UpdateProgress(100);
                                    return;
                                }
                                else if (res == (int)Dialogs.SeveraArticleTransferUpdateDialog.DialogResponse.Update)
                                {
                                    // The |= keeps the flag set once apply-to-all has been ticked.
                                    allArticlesYes |= applyToAll;
                                    selectedArticle.TransferMessage = $"Uppdaterad i Administration";
                                }
                                else if (res == (int)Dialogs.SeveraArticleTransferUpdateDialog.DialogResponse.Skip)
                                {
                                    allArticlesNo |= applyToAll;
                                    continue;
                                }
                            }
                        }
                        else if (allArticlesNo)
                        {
                            continue;
                        }

                        // The unit code is saved and put back around Transfer, so the grid keeps
                        // the article's own value whatever Transfer does to it.
                        string unitCode = selectedArticle.ArticleUnitCode;
                        SeveraArticleTransferService.TransferOutput transferOutput = SeveraArticleTransferService.Transfer(selectedArticle);
                        selectedArticle.ArticleUnitCode = unitCode;
                        // Inserted means the article was new; any other output is reported as an
                        // update.
                        selectedArticle.TransferMessage = (transferOutput == SeveraArticleTransferService.TransferOutput.Inserted) ?
                                                            $"Överförd till Administration" :
                                                            $"Uppdaterad i Administration";
                        selectedArticle.TransferStatus = TransferStatus.Success;
                    }
                    catch (Exception ex)
                    {
                        selectedArticle.TransferStatus = TransferStatus.Failed;
                        selectedArticle.TransferMessage = ex.Message;
                    }
                }
                ((MainForm)this.ParentForm).UpdateProgress(((++progress) * 100) / dataGridViewArticles.SelectedRows.Count);
            }

            foreach (DataGridViewRow row in dataGridViewArticles.SelectedRows)
            {
                row.Selected = false;
            }

            // Stores the full current time, while retrieving uses only its date, so articles
            // changed earlier that same day are listed again.
            SettingsUtility.SaveSetting(SettingsUtility.SettingsType.LastArticleTransferDateToAdmin, DateTime.Now);
            ((MainForm)this.ParentForm).UpdateProgress(100);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Columns are bound through DataPropertyName to SeveraArticle properties, with
        /// AutoGenerateColumns off. FullRowSelect makes SelectedRows match the user's selection.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            this.label2 = new Label();
            this.dateTimePickerArticlesModifiedSince = new DateTimePicker();
            this.label4 = new Label();
            this.buttonRetrieveSeveraArticles = new Button();
            this.dataGridViewArticles = new DataGridView();
            this.articleTypeDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.articleNameDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.articleNumberDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.articleUnitCodeDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.transferMessageDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.articleBindingSource = new BindingSource(this.components);
            this.buttonTransferArticlesToAdmin = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewArticles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.articleBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(380, 11);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(137, 13);
            this.label2.TabIndex = 25;
            this.label2.Text = "Artiklar uppdaterade sedan:";
            // 
            // dateTimePickerArticlesModifiedSince
            // 
            this.dateTimePickerArticlesModifiedSince.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.dateTimePickerArticlesModifiedSince.Location = new System.Drawing.Point(523, 11);
            this.dateTimePickerArticlesModifiedSince.Name = "dateTimePickerArticlesModifiedSince";
            this.dateTimePickerArticlesModifiedSince.Size = new System.Drawing.Size(200, 20);
            this.dateTimePickerArticlesModifiedSince.TabIndex = 24;
            this.dateTimePickerArticlesModifiedSince.Value = new DateTime(2011, 1, 1, 0, 0, 0, 0);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.FlatStyle = FlatStyle.Flat;
            this.label4.Font = new System.Drawing.Font("Arial Rounded MT Bold", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(7, 11);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(128, 17);
            this.label4.TabIndex = 22;
            this.label4.Text = "Artiklar i Severa";
            // 
            // buttonRetrieveSeveraArticles
            // 
            this.buttonRetrieveSeveraArticles.AccessibleDescription = "Refresh";
            this.buttonRetrieveSeveraArticles.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.buttonRetrieveSeveraArticles.Image = Properties.Resources.Refresh;
            this.buttonRetrieveSeveraArticles.Location = new System.Drawing.Point(739, 7);
            this.buttonRetrieveSeveraArticles.Name = "buttonRetrieveSeveraArticles";
            this.buttonRetrieveSeveraArticles.Size = new System.Drawing.Size(38, 32);
            this.buttonRetrieveSeveraArticles.TabIndex = 23;
            this.buttonRetrieveSeveraArticles.UseVisualStyleBackColor = true;
            this.buttonRetrieveSeveraArticles.Click += new EventHandler(this.buttonRetrieveSeveraArticles_Click);
            // 
            // dataGridViewArticles
            // 
            this.dataGridViewArticles.AllowUserToAddRows = false;
            this.dataGridViewArticles.AllowUserToDeleteRows = false;
            this.dataGridViewArticles.AllowUserToOrderColumns = true;
            this.dataGridViewArticles.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.dataGridViewArticles.AutoGenerateColumns = false;
            this.dataGridViewArticles.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.ColumnHeader;
            this.dataGridViewArticles.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.dataGridViewArticles.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewArticles.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewArticles.Columns.AddRange(new DataGridViewColumn[] {
            this.articleTypeDataGridViewTextBoxColumn,
            this.articleNameDataGridViewTextBoxColumn,
            this.articleNumberDataGridViewTextBoxColumn,
            this.articleUnitCodeDataGridViewTextBoxColumn,
            this.transferMessageDataGridViewTextBoxColumn});
            this.dataGridViewArticles.DataSource = this.articleBindingSource;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.dataGridViewArticles.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewArticles.Location = new System.Drawing.Point(-1, 53);
            this.dataGridViewArticles.Name = "dataGridViewArticles";
            this.dataGridViewArticles.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.dataGridViewArticles.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewArticles.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewArticles.Size = new System.Drawing.Size(789, 294);
            this.dataGridViewArticles.TabIndex = 26;
            this.dataGridViewArticles.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dataGridViewArticles_CellFormatting);
            // 
            // articleTypeDataGridViewTextBoxColumn
            // 
            this.articleTypeDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.articleTypeDataGridViewTextBoxColumn.DataPropertyName = "ArticleType";
            this.articleTypeDataGridViewTextBoxColumn.FillWeight = 48.85786F;
            this.articleTypeDataGridViewTextBoxColumn.HeaderText = "Typ";
            this.articleTypeDataGridViewTextBoxColumn.Name = "articleTypeDataGridViewTextBoxColumn";
            this.articleTypeDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // articleNameDataGridViewTextBoxColumn
            // 
            this.articleNameDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.articleNameDataGridViewTextBoxColumn.DataPropertyName = "ArticleName";
            this.articleNameDataGridViewTextBoxColumn.FillWeight = 48.85786F;
            this.articleNameDataGridViewTextBoxColumn.HeaderText = "Namn";
            this.articleNameDataGridViewTextBoxColumn.Name = "articleNameDataGridViewTextBoxColumn";
            this.articleNameDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // articleNumberDataGridViewTextBoxColumn
            // 
            this.articleNumberDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.articleNumberDataGridViewTextBoxColumn.DataPropertyName = "ArticleNumber";
            this.articleNumberDataGridViewTextBoxColumn.FillWeight = 48.85786F;
            this.articleNumberDataGridViewTextBoxColumn.HeaderText = "Artiklenummer";
            this.articleNumberDataGridViewTextBoxColumn.Name = "articleNumberDataGridViewTextBoxColumn";
            this.articleNumberDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // articleUnitCodeDataGridViewTextBoxColumn
            // 
            this.articleUnitCodeDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.articleUnitCodeDataGridViewTextBoxColumn.DataPropertyName = "ArticleUnitCode";
            this.articleUnitCodeDataGridViewTextBoxColumn.FillWeight = 48.85786F;
            this.articleUnitCodeDataGridViewTextBoxColumn.HeaderText = "Enhet";
            this.articleUnitCodeDataGridViewTextBoxColumn.Name = "articleUnitCodeDataGridViewTextBoxColumn";
            this.articleUnitCodeDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // transferMessageDataGridViewTextBoxColumn
            // 
            this.transferMessageDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.transferMessageDataGridViewTextBoxColumn.DataPropertyName = "TransferMessage";
            this.transferMessageDataGridViewTextBoxColumn.FillWeight = 304.5685F;
            this.transferMessageDataGridViewTextBoxColumn.HeaderText = "Överföringsstatus";
            this.transferMessageDataGridViewTextBoxColumn.Name = "transferMessageDataGridViewTextBoxColumn";
            this.transferMessageDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // articleBindingSource
            // 
            this.articleBindingSource.DataSource = typeof(SeveraArticle);
            // 
            // buttonTransferArticlesToAdmin
            // 
            this.buttonTransferArticlesToAdmin.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonTransferArticlesToAdmin.Image = Properties.Resources.TransferDown;
            this.buttonTransferArticlesToAdmin.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonTransferArticlesToAdmin.Location = new System.Drawing.Point(613, 353);
            this.buttonTransferArticlesToAdmin.Name = "buttonTransferArticlesToAdmin";
            this.buttonTransferArticlesToAdmin.Size = new System.Drawing.Size(164, 33);
            this.buttonTransferArticlesToAdmin.TabIndex = 27;
            this.buttonTransferArticlesToAdmin.Text = "Överför till Administration";
            this.buttonTransferArticlesToAdmin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonTransferArticlesToAdmin.UseVisualStyleBackColor = true;
            this.buttonTransferArticlesToAdmin.Click += new EventHandler(this.buttonTransferArticlesToAdmin_Click);
            // 
            // SeveraArticleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.buttonTransferArticlesToAdmin);
            this.Controls.Add(this.dataGridViewArticles);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dateTimePickerArticlesModifiedSince);
            this.Controls.Add(this.buttonRetrieveSeveraArticles);
            this.Controls.Add(this.label4);
            this.Name = "SeveraArticleControl";
            this.Size = new System.Drawing.Size(787, 400);
            this.Load += new EventHandler(this.SeveraArticleControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewArticles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.articleBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
