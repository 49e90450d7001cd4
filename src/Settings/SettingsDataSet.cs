/*
 * Keeps the code pairs that the transfers translate between the service and the accounting system,
 * with one table per kind, and stores them as XML in the user's local application data folder.
 * Each table is a MappingDataTable that builds its own row subclass through a factory, so rows
 * read from the file come back with the typed accessors. The constructor must run before Load or
 * Save, because ReadXml matches the file's elements to tables by their names.
 */
using System;
using System.Data;
using System.IO;

namespace DorvoTix.Settings
{
    /// <summary>
    /// The mapping tables between the service's codes and the accounting system's: terms of
    /// payment, language and measurement unit, each a list of pairs.
    /// </summary>
    public class SettingsDataSet : DataSet
    {
        public MappingDataTable<TermOfPaymentMappingRow> TermOfPaymentMapping { get; }
        public MappingDataTable<LanguageMappingRow> LanguageMapping { get; }
        public MappingDataTable<MeasurementUnitMappingRow> MeasurementUnitMapping { get; }

        /// <summary>
        /// The file in the user's settings folder that holds the mappings.
        /// </summary>
        public static string FilePath
        {
            // The path is built anew on each read, so Load and Save always use the same folder and
            // file name.
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DorvoTix", "SettingsDataSet.xml"); }
        }

        public SettingsDataSet()
        {
            DataSetName = nameof(SettingsDataSet);
            // Each factory gives the table its concrete row type. The nameof text becomes the
            // table name, which is also the element name that ReadXml matches when loading.
            TermOfPaymentMapping = new MappingDataTable<TermOfPaymentMappingRow>(nameof(TermOfPaymentMapping), b => new TermOfPaymentMappingRow(b));
            LanguageMapping = new MappingDataTable<LanguageMappingRow>(nameof(LanguageMapping), b => new LanguageMappingRow(b));
            MeasurementUnitMapping = new MappingDataTable<MeasurementUnitMappingRow>(nameof(MeasurementUnitMapping), b => new MeasurementUnitMappingRow(b));
            Tables.Add(TermOfPaymentMapping);
            Tables.Add(LanguageMapping);
            Tables.Add(MeasurementUnitMapping);
        }

        /// <summary>
        /// Reads the mappings from the file; a missing file leaves the tables empty.
        /// </summary>
        public void Load()
        {
            // ReadXml adds the rows it reads to whatever the tables already hold.
            if (File.Exists(FilePath))
                ReadXml(FilePath);
        }

        public void Save()
        {
            // WriteXml needs the folder to exist, and CreateDirectory does nothing when it already
            // does.
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            WriteXml(FilePath);
        }

        public class MappingDataTable<TRow> : TypedTableBase<TRow> where TRow : MappingRow
        {
            private readonly Func<DataRowBuilder, TRow> _CreateRow;

            public MappingDataTable(string tableName, Func<DataRowBuilder, TRow> createRow)
                : base()
            {
                TableName = tableName;
                _CreateRow = createRow;
                // Column order sets where positional values go in Rows.Add: Rows.Add("30", "30
                // dagar") puts 30 under Severa and 30 dagar under Admin.
                Columns.Add("Severa", typeof(string));
                Columns.Add("Admin", typeof(string));
            }

            /// <summary>
            /// Clone and Copy create tables through this method. The base version needs a
            /// parameterless constructor, which this class lacks, and it would also lose the row
            /// factory.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new MappingDataTable<TRow>(TableName, _CreateRow);
            }

            /// <summary>
            /// Makes NewRow and Rows.Add produce TRow, so casts to the row type succeed.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return _CreateRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(TRow);
            }
        }

        /// <summary>
        /// A pair of a code in the service and a code in the accounting system.
        /// </summary>
        public abstract class MappingRow : DataRow
        {
            protected MappingRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string Severa
            {
                // A DBNull cell reads as null instead of failing the string cast.
                get { return IsSeveraNull() ? null : (string)this["Severa"]; }
            }

            public string Admin
            {
                get { return IsNull("Admin") ? null : (string)this["Admin"]; }
            }

            public bool IsSeveraNull()
            {
                return IsNull("Severa");
            }
        }

        public class TermOfPaymentMappingRow : MappingRow
        {
            public TermOfPaymentMappingRow(DataRowBuilder builder) : base(builder) { }
        }

        public class LanguageMappingRow : MappingRow
        {
            public LanguageMappingRow(DataRowBuilder builder) : base(builder) { }
        }

        public class MeasurementUnitMappingRow : MappingRow
        {
            public MeasurementUnitMappingRow(DataRowBuilder builder) : base(builder) { }
        }
    }
}
