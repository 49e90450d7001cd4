/*
 * Writes one SeveraArticle into the Adk article table. It adds the article when the article
 * service finds none with that number and updates it otherwise. Before writing, the Severa unit
 * code is translated through the measurement unit mapping in settings.
 */
using AdkNet4Wrapper;
using System;
using System.Linq;
using DorvoTix.Entities;
using DorvoTix.Settings;
using VismaSevera.Connector.Severa3;
using VismaSevera.Connector.Severa3.Severa3Api;

namespace DorvoTix.Services
{
    internal class SeveraArticleTransferService : ISeveraArticleTransferService<SeveraArticleTransferService.TransferOutput>
    {
        private IAdminArticleService _AdminArticleService;
        private readonly SettingsDataSet _Settings;

        public SeveraArticleTransferService(IAdminArticleService adminArticleService, SettingsDataSet settings)
        {
            _AdminArticleService = adminArticleService;
            _Settings = settings;
        }

        public TransferOutput Transfer(SeveraArticle severaArticle)
        {
            try
            {
                // Mapping rows with a null Severa column are skipped. A row whose Severa value
                // equals the article's unit supplies the Adk unit.
                var unitMapping = _Settings.MeasurementUnitMapping.FirstOrDefault(t => !t.IsSeveraNull() && t.Severa == severaArticle.ArticleUnitCode);
                if (unitMapping != null)
                {
                    // This changes the article object passed in by the caller.
                    severaArticle.ArticleUnitCode = unitMapping.Admin;
                }

                var dbArticle = new AdminTable((int)AdkTable.Article);
                dbArticle.SetStr((int)AdkArticle.ArticleNumber, severaArticle.ArticleNumber);
                // The existence check uses its own table object through the service; its result
                // only chooses between Add and Update on dbArticle.
                var adminArticle = _AdminArticleService.GetByNumber(severaArticle.ArticleNumber);

                dbArticle.SetStr((int)AdkArticle.Description, severaArticle.ArticleName);
                // Without a mapping the unit column is not set at all.
                if (unitMapping != null)
                {
                    dbArticle.SetStr((int)AdkArticle.UnitCode, severaArticle.ArticleUnitCode);
                }

                if (adminArticle == null)
                {
                    dbArticle.Add();
                    return TransferOutput.Inserted;
                }
                else
                {
                    dbArticle.Update();
                    return TransferOutput.Updated;
                }
            }
            catch (Exception ex)
            {
                // Errors are rethrown with a Swedish message prefix, keeping only the original
                // message text.
                throw new Exception($"Kan inte lägga till artikel: {ex.Message}");
            }
        }

        public enum TransferOutput
        {
            Inserted,
            Updated,
        }
    }
}
