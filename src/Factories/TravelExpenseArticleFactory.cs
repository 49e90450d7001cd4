/*
 * Maps a travel expense to a SeveraArticle, using its code as the article number and its measure
 * unit, tagged with the Swedish travel-expense label.
 */
using DorvoTix.Entities;

namespace DorvoTix.Factories
{
    class TravelExpenseArticleFactory : AbstractArticleFactory<SeveraTravelExpense>
    {
        public override SeveraArticle CreateArticle(SeveraTravelExpense entity)
        {
            return new SeveraArticle
            {
                ArticleName = entity.Name,
                ArticleNumber = entity.Code,
                ArticleUnitCode = entity.MeasureUnit,
                ArticleType = "Reseersättning"
            };
        }
    }
}
