/*
 * Maps a Severa product to a SeveraArticle: its code becomes the article number, and it is tagged
 * with the Swedish product label.
 */
using DorvoTix.Entities;
using DorvoTix.Services;
using VismaSevera.Connector.Severa3.Severa3Api;

namespace DorvoTix.Factories
{
    class ProductArticleFactory : AbstractArticleFactory<SeveraProduct>
    {
        public override SeveraArticle CreateArticle(SeveraProduct entity)
        {
            // The measure unit is copied unchanged; the article transfer service maps it to an Adk
            // unit later.
            return new SeveraArticle
            {
                ArticleName = entity.Name,
                ArticleNumber = entity.Code,
                ArticleUnitCode = entity.MeasureUnit,
                ArticleType = "Produkt"
            };
        }        
    }
}
