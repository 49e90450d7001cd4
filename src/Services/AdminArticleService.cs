/*
 * Looks up one Adk article by article number and returns it as an AdminArticle, or null when Find2
 * finds no match.
 */
using AdkNet4Wrapper;
using DorvoTix.Entities;

namespace DorvoTix.Services
{
    internal class AdminArticleService : IAdminArticleService
    {
        public AdminArticle GetByNumber(string number)
        {
            var dbArticle = new AdminTable((int)AdkTable.Article);
            AdminArticle adminArticle = null;
            // The key has to be set on the table before Find2 searches.
            dbArticle.SetStr((int)AdkArticle.ArticleNumber, number);

            if (dbArticle.Find2())
            {
                adminArticle = new AdminArticle(dbArticle);
            }
            return adminArticle;
        }
    }
}
