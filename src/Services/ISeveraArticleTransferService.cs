/*
 * Declares conversion of one Severa article into a result of type T, chosen by the implementer.
 */
using DorvoTix.Entities;

namespace DorvoTix.Services
{
    interface ISeveraArticleTransferService<T>
    {
        T Transfer(SeveraArticle severaArticle);
    }
}
