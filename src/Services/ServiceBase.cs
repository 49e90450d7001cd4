/*
 * Gives each derived Severa service its own Severa3Client, built at construction from the API URL
 * and key in the application settings.
 */
using VismaSevera.Connector.Severa3;

namespace DorvoTix.Services
{
    abstract class ServiceBase
    {
        protected readonly Severa3Client _Severa3Api;

        protected ServiceBase()
        {
            _Severa3Api = new Severa3Client(Properties.Settings.Default.SeveraAPIUrl, Properties.Settings.Default.SeveraAPIKey);
        }
    }
}
