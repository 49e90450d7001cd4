// Stand-in for the Severa 3 client library's exception for an error answered by the web service.
using System;

namespace VismaSevera.Connector.Severa3
{
    /// <summary>
    /// An error reported by the service. APIDescription is the service's own text, which the
    /// program shows to the user; Message carries the same text.
    /// </summary>
    public class Severa3ClientException : Exception
    {
        public Severa3ClientException(string apiDescription)
            : base(apiDescription)
        {
            APIDescription = apiDescription;
        }

        public Severa3ClientException(string apiDescription, Exception innerException)
            : base(apiDescription, innerException)
        {
            APIDescription = apiDescription;
        }

        public string APIDescription { get; }
    }
}
