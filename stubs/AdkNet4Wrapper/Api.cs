// Stand-in for the accounting system's ADK library (AdkNet4Wrapper): a small XML table store, one
// file per company, loaded by AdkOpen and saved after each add and update. Values are text a person
// can edit: numbers invariant, booleans 0/1, yyyy-MM-dd, yyyy-MM-dd HH:mm:ss; a field may hold rows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;

namespace AdkNet4Wrapper
{
    // A call's result: lRc is zero on success; the rest is what AdkGetErrorText gives (-1: none).
    public struct ADKERROR
    {
        public int lRc;
        public string Message;
        public int Table;
        public int Field;
        public string Function;
    }

    // Accepted and ignored: a table is always walked in file order.
    public enum ADK_SORT_ORDER
    {
        ADK_SORT_ORDER_UNDEFINED = 0,
        ADK_SORT_1 = 1,
        ADK_SORT_BY_NUMBER = 2
    }

    public static class Api
    {
        private const int ErrorHandle = 1, ErrorNotOpen = 2, ErrorOpen = 3, ErrorNoRecord = 4, ErrorDate = 5,
            ErrorRow = 6, ErrorNumber = 7, ErrorSave = 8, ErrorEmpty = 79, ErrorNotFound = 115;
        private const string DateFormat = "yyyy-MM-dd", TimestampFormat = "yyyy-MM-dd HH:mm:ss";
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        // Records are the file's <record> elements; a handle's buffer is a detached copy of one.
        private class Handle
        {
            public int Table = -1;                          // -1: a row or a rowset
            public XElement Buffer = new XElement("record");
            public HashSet<int> Set = new HashSet<int>();   // fields set since made or positioned
            public XElement Current;
            public List<int> Rows;                          // a rowset's row handles
        }

        private static readonly Dictionary<int, Handle> handles = new Dictionary<int, Handle>();
        private static readonly List<string> dates = new List<string> { "0001-01-01" };
        private static XDocument company;
        private static string companyPath;
        private static int nextHandle = 1;

        public static ADKERROR AdkOpen(string companyFilePath)
        {
            AdkClose();
            try
            {
                var file = XDocument.Load(companyFilePath);
                if (file.Root.Name != "company" || file.Root.Elements("table").Concat(file.Descendants("f")).Any(e => !int.TryParse((string)e.Attribute("id"), out _)))
                    throw new FormatException("<company> med <table id> och <f id> väntades");
                company = file;
            }
            catch (Exception ex)
            {
                return Fail(ErrorOpen, $"Företagsfilen {companyFilePath} kan inte läsas: {ex.Message}");
            }
            companyPath = companyFilePath;
            return Ok;
        }

        public static void AdkClose()
        {
            handles.Clear();
            company = null;
        }

        public static int AdkCreateData(int table) => NewHandle(new Handle { Table = table });

        public static int AdkCreateDataRow(int table, int numberOfRows) =>
            NewHandle(new Handle { Rows = Enumerable.Range(0, Math.Max(numberOfRows, 0)).Select(i => NewHandle(new Handle())).ToList() });

        // The same handle for the same row each time; zero when there is none.
        public static int AdkGetDataRow(int rowSetHandle, int index) => Get(rowSetHandle)?.Rows?.ElementAtOrDefault(index) ?? 0;

        public static ADKERROR AdkFirst(int h) => Move(h, (handle, records) => records.FirstOrDefault(), ErrorEmpty);

        // Next on a handle not positioned is First.
        public static ADKERROR AdkNext(int h) => Move(h, (handle, records) => records.ElementAtOrDefault(records.IndexOf(handle.Current) + 1), ErrorEmpty);

        public static ADKERROR AdkFind(int h) => Move(h, Search, ErrorNotFound);

        public static ADKERROR AdkFind2(int h, int x) => Move(h, Search, ErrorNotFound);

        public static ADKERROR AdkAdd(int h)
        {
            if (!(InTable(h) is Handle handle))
                return Refused(h);
            if (Table(handle.Table) == null)
                company.Root.Add(new XElement("table", new XAttribute("id", handle.Table)));
            var record = new XElement(handle.Buffer);
            Table(handle.Table).Add(record);
            Position(handle, record);
            return Save();
        }

        // Writes the buffer's fields over the current record or, on a handle not positioned, over the
        // record with the same field 0; the record's other fields stay.
        public static ADKERROR AdkUpdate(int h)
        {
            if (!(InTable(h) is Handle handle))
                return Refused(h);
            XElement record = handle.Current ?? Records(handle.Table).FirstOrDefault(r => Text(r, 0) == Text(handle.Buffer, 0));
            if (record == null)
                return Fail(ErrorNoRecord, "Det finns ingen post att uppdatera", handle.Table, 0);
            foreach (XElement f in handle.Buffer.Elements("f"))
                Put(record, new XElement(f));
            Position(handle, record);
            return Save();
        }

        public static ADKERROR AdkResetStruct(int h)
        {
            if (!(Get(h) is Handle handle))
                return Refused(h);
            handle.Buffer.RemoveNodes();
            handle.Set.Clear();
            return Ok;
        }

        public static ADKERROR AdkSetSortOrder(int h, ADK_SORT_ORDER s) => Get(h) == null ? Refused(h) : Ok;

        public static ADKERROR AdkGetLength(int h, int field, ref int length)
        {
            if (Get(h) == null)
                return Refused(h);
            length = 255;
            return Ok;
        }

        public static ADKERROR AdkGetStr(int h, int field, ref string s, int length)
        {
            if (!(Get(h) is Handle handle))
                return Refused(h);
            s = Text(handle.Buffer, field);
            return Ok;
        }

        public static ADKERROR AdkSetStr(int h, int field, ref string s) => Set(h, field, s ?? "");

        public static ADKERROR AdkGetBool(int h, int field, ref int v)
        {
            double d = 0;
            ADKERROR error = AdkGetDouble(h, field, ref d);
            v = d != 0 ? 1 : 0;
            return error;
        }

        public static ADKERROR AdkSetBool(int h, int field, int v) => Set(h, field, v != 0 ? "1" : "0");

        public static ADKERROR AdkGetDouble(int h, int field, ref double v)
        {
            if (!(Get(h) is Handle handle))
                return Refused(h);
            string text = Text(handle.Buffer, field);
            return double.TryParse(text.Length == 0 ? "0" : text, NumberStyles.Float, Invariant, out v) ? Ok
                : Fail(ErrorNumber, "Inget tal: " + text, handle.Table, field);
        }

        public static ADKERROR AdkSetDouble(int h, int field, double v) => Set(h, field, v.ToString("R", Invariant));

        // An empty date reads as 0001-01-01.
        public static ADKERROR AdkGetDate(int h, int field, ref int v)
        {
            if (!(Get(h) is Handle handle))
                return Refused(h);
            string text = Text(handle.Buffer, field);
            return ToLong(text.Length == 0 ? dates[0] : text, text.Length > 10 ? TimestampFormat : DateFormat, ref v, Invariant);
        }

        public static ADKERROR AdkSetDate(int h, int field, int v) =>
            v < 0 || v >= dates.Count ? Fail(ErrorDate, "Okänt datumvärde: " + v, -1, field) : Set(h, field, v == 0 ? "" : dates[v]);

        public static ADKERROR AdkDateToLong(ref string date, ref int v) => ToLong(date, DateFormat, ref v, CultureInfo.CurrentCulture);

        public static ADKERROR AdkDateTimeToLong(ref string date, ref int v) => ToLong(date, TimestampFormat, ref v, CultureInfo.CurrentCulture);

        public static ADKERROR AdkLongToDate(int v, ref string s, int len) => FromLong(v, DateFormat, ref s);

        public static ADKERROR AdkLongToDateTime(int v, ref string s, int len) => FromLong(v, TimestampFormat, ref s);

        // Puts copies of a rowset's rows into a field of the handle's buffer.
        public static ADKERROR AdkSetData(int h, int field, int rowSetHandle) => Get(rowSetHandle)?.Rows is List<int> rows
            ? Set(h, field, rows.Select(r => new XElement(handles[r].Buffer)).ToList())
            : Fail(ErrorHandle, "Okänd radmängd: " + rowSetHandle, -1, field);

        // Gives a new handle positioned on the field's row at index.
        public static ADKERROR AdkGetData(int h, int field, int index, ref int rowHandle)
        {
            if (!(Get(h) is Handle handle))
                return Refused(h);
            if (!(Field(handle.Buffer, field)?.Elements("record").ElementAtOrDefault(index) is XElement record))
                return Fail(ErrorRow, "Raden finns inte: " + index, handle.Table, field);
            var row = new Handle();
            Position(row, record);
            rowHandle = NewHandle(row);
            return Ok;
        }

        // Type 0 gives the message, 1 the table, 2 the field, 3 (or any other) the function.
        public static ADKERROR AdkGetErrorText(ref ADKERROR e, int type, ref string s, int len)
        {
            string text = e.lRc == 0 ? "" : type == 0 ? e.Message : type == 1 ? Id(e.Table) : type == 2 ? Id(e.Field) : e.Function;
            s = text ?? "";
            return Ok;
        }

        private static ADKERROR Ok => new ADKERROR();

        private static ADKERROR Fail(int code, string message, int table = -1, int field = -1, [CallerMemberName] string function = "") =>
            new ADKERROR { lRc = code, Message = message, Table = table, Field = field, Function = function };

        private static Handle Get(int h) => handles.TryGetValue(h, out Handle handle) ? handle : null;

        // The handle when it belongs to a table of an open company, else null (see Refused).
        private static Handle InTable(int h) => company != null && Get(h) is Handle handle && handle.Table >= 0 ? handle : null;

        // Why a handle was refused: no company open, or unknown (or not a table's).
        private static ADKERROR Refused(int h, [CallerMemberName] string function = "") => company == null && Get(h) != null
            ? Fail(ErrorNotOpen, "Inget företag är öppnat", -1, -1, function) : Fail(ErrorHandle, "Okänt handtag eller ingen tabell: " + h, -1, -1, function);

        // Sets a field in the buffer to a text or to rows.
        private static ADKERROR Set(int h, int field, object value, [CallerMemberName] string function = "")
        {
            if (!(Get(h) is Handle handle))
                return Refused(h, function);
            Put(handle.Buffer, new XElement("f", new XAttribute("id", field), value));
            handle.Set.Add(field);
            return Ok;
        }

        // Positions the handle on the record that pick chooses; code when there is none.
        private static ADKERROR Move(int h, Func<Handle, List<XElement>, XElement> pick, int code, [CallerMemberName] string function = "")
        {
            if (!(InTable(h) is Handle handle))
                return Refused(h, function);
            XElement record = pick(handle, Records(handle.Table));
            if (record == null)
                return Fail(code, code == ErrorEmpty ? "Det finns inga fler poster" : "Posten hittades inte", handle.Table, -1, function);
            Position(handle, record);
            return Ok;
        }

        // The first record with the same text in every field set on the handle (rows aside).
        private static XElement Search(Handle handle, List<XElement> records) => records.FirstOrDefault(r =>
            handle.Set.All(f => Field(handle.Buffer, f).HasElements || Text(r, f) == Text(handle.Buffer, f)));

        private static void Position(Handle handle, XElement record)
        {
            handle.Current = record;
            handle.Buffer = new XElement(record);
            handle.Set.Clear();
        }

        private static int NewHandle(Handle handle)
        {
            handles[nextHandle] = handle;
            return nextHandle++;
        }

        private static XElement Table(int table) => company.Root.Elements("table").FirstOrDefault(t => (int)t.Attribute("id") == table);

        private static List<XElement> Records(int table) => Table(table)?.Elements("record").ToList() ?? new List<XElement>();

        private static XElement Field(XElement record, int field) => record.Elements("f").FirstOrDefault(f => (int)f.Attribute("id") == field);

        private static string Text(XElement record, int field) => Field(record, field) is XElement f && !f.HasElements ? f.Value : "";

        // Puts the field into the record in place of the one with the same id.
        private static void Put(XElement record, XElement field)
        {
            XElement old = Field(record, (int)field.Attribute("id"));
            if (old == null)
                record.Add(field);
            else
                old.ReplaceWith(field);
        }

        private static string Id(int id) => id < 0 ? "" : id.ToString(Invariant);

        // A date is handed out as its index in the list of date texts. The text is read in culture
        // (the program writes the current culture's) or else in the invariant one.
        private static ADKERROR ToLong(string text, string format, ref int v, CultureInfo culture, [CallerMemberName] string function = "")
        {
            if (!DateTime.TryParse(text, culture, DateTimeStyles.None, out DateTime date)
                && !DateTime.TryParse(text, Invariant, DateTimeStyles.None, out date))
                return Fail(ErrorDate, "Ogiltigt datum: " + text, -1, -1, function);
            text = date.ToString(format, Invariant);
            if (!dates.Contains(text))
                dates.Add(text);
            v = dates.IndexOf(text);
            return Ok;
        }

        private static ADKERROR FromLong(int v, string format, ref string s, [CallerMemberName] string function = "")
        {
            if (v < 0 || v >= dates.Count)
                return Fail(ErrorDate, "Okänt datumvärde: " + v, -1, -1, function);
            s = DateTime.Parse(dates[v], Invariant).ToString(format, Invariant);
            return Ok;
        }

        private static ADKERROR Save([CallerMemberName] string function = "")
        {
            try
            {
                company.Save(companyPath);
                return Ok;
            }
            catch (Exception ex)
            {
                return Fail(ErrorSave, "Företagsfilen kan inte sparas: " + ex.Message, -1, -1, function);
            }
        }
    }
}
