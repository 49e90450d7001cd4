/*
 * Declares lookup of a single admin article by its string number.
 */
using DorvoTix.Entities;

namespace DorvoTix.Services
{
    interface IAdminArticleService
    {
        AdminArticle GetByNumber(string number);
    }
}
