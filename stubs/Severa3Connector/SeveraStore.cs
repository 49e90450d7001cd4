// Stand-in for the data behind the Severa 3 web service: the entities of one XML file, shared by
// every client made with the same url in one process.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using VismaSevera.Connector.Severa3.Severa3Api;

namespace VismaSevera.Connector.Severa3
{
    /// <summary>
    /// The file holds one root element, Severa, with one element per list below, named as the
    /// list; its children are the entities as XmlSerializer writes them (InvoiceStatuses holds
    /// string elements). An element left out keeps its default, so a null value is absent.
    /// </summary>
    internal class SeveraStore
    {
        private static readonly Dictionary<string, SeveraStore> _Stores = new Dictionary<string, SeveraStore>();
        private static readonly Dictionary<Type, XmlSerializer> _Serializers = new Dictionary<Type, XmlSerializer>();
        private static readonly XNamespace _Xsi = "http://www.w3.org/2001/XMLSchema-instance";
        private static readonly FieldInfo[] _Lists = typeof(SeveraStore).GetFields().Where(f => typeof(IList).IsAssignableFrom(f.FieldType)).ToArray();

        public List<Account> Accounts = new List<Account>();
        public List<Company> Companies = new List<Company>();
        public List<Address> Addresses = new List<Address>();
        public List<Contact> Contacts = new List<Contact>();
        public List<Case> Cases = new List<Case>();
        public List<Item> Items = new List<Item>();
        public List<Currency> Currencies = new List<Currency>();
        public List<Country> Countries = new List<Country>();
        public List<Invoice> Invoices = new List<Invoice>();
        public List<string> InvoiceStatuses = new List<string>();
        public List<Product> Products = new List<Product>();
        public List<TravelExpense> TravelExpenses = new List<TravelExpense>();
        public List<WorkType> WorkTypes = new List<WorkType>();

        public readonly object SyncRoot = new object();

        /// <summary>
        /// Full path of the file, or null for a store kept only in memory (an empty url).
        /// </summary>
        private readonly string _Path;

        private SeveraStore(string path)
        {
            _Path = path;
        }

        /// <summary>
        /// Returns the store for the url, loading its file the first time; an absent file is an
        /// empty store.
        /// </summary>
        public static SeveraStore Open(string url)
        {
            string path = ToPath(url);
            lock (_Stores)
            {
                if (!_Stores.TryGetValue(path ?? "", out SeveraStore store))
                {
                    store = new SeveraStore(path);
                    if (path != null && File.Exists(path))
                    {
                        store.Load();
                    }
                    _Stores.Add(path ?? "", store);
                }
                return store;
            }
        }

        /// <summary>
        /// A plain path (relative to the current folder) or a file: URL ("file:" followed by a
        /// path may be relative too); any other URL is refused.
        /// </summary>
        private static string ToPath(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                return null;
            }
            if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase) && !url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                url = Uri.UnescapeDataString(url.Substring(5));
            }
            if (Uri.TryCreate(url, UriKind.Absolute, out Uri uri) && !uri.IsFile)
            {
                throw new Severa3ClientException($"Adressen {url} pekar inte på en datafil.");
            }
            return Path.GetFullPath(uri != null ? uri.LocalPath : url);
        }

        private void Load()
        {
            try
            {
                XElement root = XDocument.Load(_Path).Root;
                foreach (FieldInfo field in _Lists)
                {
                    var list = (IList)field.GetValue(this);
                    Type type = field.FieldType.GetGenericArguments()[0];
                    foreach (XElement element in root.Element(field.Name)?.Elements() ?? Enumerable.Empty<XElement>())
                    {
                        list.Add(FromElement(type, element));
                    }
                }
            }
            catch (Exception ex) when (ex is XmlException || ex is InvalidOperationException || ex is IOException)
            {
                throw new Severa3ClientException($"Datafilen {_Path} kan inte läsas: {ex.Message}", ex);
            }
        }

        /// <summary>
        /// Writes the whole store back to its file; called after each write.
        /// </summary>
        public void Save()
        {
            if (_Path != null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(_Path));
                var root = new XElement("Severa", _Lists.Select(f => new XElement(f.Name, ((IEnumerable)f.GetValue(this)).Cast<object>().Select(ToElement))));
                File.WriteAllText(_Path, new XDeclaration("1.0", "utf-8", null) + Environment.NewLine + root + Environment.NewLine);
            }
        }

        /// <summary>
        /// A deep copy, so that neither the caller nor the store sees the other's later changes.
        /// </summary>
        public static T Copy<T>(T entity) where T : class
        {
            return entity == null ? null : (T)FromElement(typeof(T), ToElement(entity));
        }

        private static XmlSerializer SerializerFor(Type type)
        {
            lock (_Serializers)
            {
                if (!_Serializers.TryGetValue(type, out XmlSerializer serializer))
                {
                    _Serializers.Add(type, serializer = new XmlSerializer(type));
                }
                return serializer;
            }
        }

        private static object FromElement(Type type, XElement element)
        {
            using (XmlReader reader = element.CreateReader())
            {
                return SerializerFor(type).Deserialize(reader);
            }
        }

        /// <summary>
        /// Serializes one entity, dropping the nil elements that stand for null values and the
        /// namespace declarations, so the file stays plain enough to write by hand.
        /// </summary>
        private static XElement ToElement(object entity)
        {
            var namespaces = new XmlSerializerNamespaces();
            namespaces.Add("", "");
            var document = new XDocument();
            using (XmlWriter writer = document.CreateWriter())
            {
                SerializerFor(entity.GetType()).Serialize(writer, entity, namespaces);
            }
            XElement element = document.Root;
            element.Descendants().Where(e => (string)e.Attribute(_Xsi + "nil") == "true").Remove();
            element.DescendantsAndSelf().Attributes().Where(a => a.IsNamespaceDeclaration).Remove();
            element.Remove();
            return element;
        }
    }
}
