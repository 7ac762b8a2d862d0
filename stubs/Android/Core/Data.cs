// Stand-in for android.database (ICursor, SQLiteOpenHelper, SQLiteDatabase) over a real SQLite file through
// SQLitePCL, and for SharedPreferences / PreferenceManager (an XML file per name in the app's shared_prefs folder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using SQLitePCL;

namespace Android.Database
{
    public interface ICursor : IDisposable
    {
        int Count { get; }
        int Position { get; }
        int ColumnCount { get; }
        string[] GetColumnNames();
        bool IsAfterLast { get; }
        bool IsClosed { get; }
        bool MoveToFirst();
        bool MoveToNext();
        bool MoveToPosition(int position);
        int GetColumnIndex(string columnName);
        int GetColumnIndexOrThrow(string columnName);
        string GetColumnName(int columnIndex);
        string GetString(int columnIndex);
        int GetInt(int columnIndex);
        long GetLong(int columnIndex);
        double GetDouble(int columnIndex);
        float GetFloat(int columnIndex);
        bool IsNull(int columnIndex);
        void Close();
    }

    public class SQLException : Java.Lang.RuntimeException
    {
        public SQLException(string message) : base(message) { }
    }

    /// <summary>A cursor over rows already read from the database.</summary>
    sealed class RowsCursor : Java.Lang.Object, ICursor
    {
        readonly string[] columns;
        readonly List<object[]> rows;
        public RowsCursor(string[] columns, List<object[]> rows) { this.columns = columns; this.rows = rows; }
        public int Count => rows.Count;
        public int Position { get; private set; } = -1;
        public int ColumnCount => columns.Length;
        public string[] GetColumnNames() => columns.ToArray();
        public bool IsAfterLast => Position >= rows.Count;
        public bool IsClosed { get; private set; }
        public bool MoveToPosition(int position)
        {
            Position = Math.Clamp(position, -1, rows.Count);
            return Position >= 0 && Position < rows.Count;
        }
        public bool MoveToFirst() => MoveToPosition(0);
        public bool MoveToNext() => MoveToPosition(Position + 1);
        public int GetColumnIndex(string columnName) => Array.FindIndex(columns, c => string.Equals(c, columnName, StringComparison.OrdinalIgnoreCase));
        public int GetColumnIndexOrThrow(string columnName) =>
            GetColumnIndex(columnName) is var i && i >= 0 ? i : throw new Java.Lang.IllegalArgumentException($"column '{columnName}' does not exist");
        public string GetColumnName(int columnIndex) => columns[columnIndex];
        object Cell(int i)
        {
            if (IsClosed) throw new Java.Lang.IllegalStateException("cursor is closed");
            if (Position < 0 || Position >= rows.Count) throw new Java.Lang.IllegalStateException($"Index {Position} requested, with a size of {rows.Count}");
            return rows[Position][i];
        }
        public string GetString(int columnIndex) => Cell(columnIndex) is object v ? Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture) : null;
        public long GetLong(int columnIndex) => Cell(columnIndex) switch { null => 0, string s => long.TryParse(s, out var l) ? l : 0, var v => Convert.ToInt64(v) };
        public int GetInt(int columnIndex) => (int)GetLong(columnIndex);
        public double GetDouble(int columnIndex) => Cell(columnIndex) switch { null => 0, string s => double.TryParse(s, out var d) ? d : 0, var v => Convert.ToDouble(v) };
        public float GetFloat(int columnIndex) => (float)GetDouble(columnIndex);
        public bool IsNull(int columnIndex) => Cell(columnIndex) == null;
        public void Close() => IsClosed = true;
        protected override void Dispose(bool disposing) => Close();
    }
}

namespace Android.Database.Sqlite
{
    public class SQLiteException : SQLException
    {
        public SQLiteException(string message) : base(message) { }
    }

    public sealed class SQLiteDatabase : Java.Lang.Object
    {
        readonly SQLite.SQLiteConnection connection;
        internal SQLiteDatabase(string path)
        {
            Path = path;
            connection = new SQLite.SQLiteConnection(path, SQLite.SQLiteOpenFlags.ReadWrite | SQLite.SQLiteOpenFlags.Create, false);
        }

        public interface ICursorFactory { }

        public string Path { get; }
        public bool IsOpen { get; private set; } = true;
        public int Version
        {
            get => connection.ExecuteScalar<int>("PRAGMA user_version");
            set => connection.Execute("PRAGMA user_version = " + value);
        }

        public ICursor Query(string table, string[] columns, string selection, string[] selectionArgs, string groupBy, string having, string orderBy)
        {
            var sql = "SELECT " + (columns == null || columns.Length == 0 ? "*" : string.Join(", ", columns)) + " FROM " + table;
            if (!string.IsNullOrEmpty(selection)) sql += " WHERE " + selection;
            if (!string.IsNullOrEmpty(groupBy)) sql += " GROUP BY " + groupBy;
            if (!string.IsNullOrEmpty(having)) sql += " HAVING " + having;
            if (!string.IsNullOrEmpty(orderBy)) sql += " ORDER BY " + orderBy;
            return Run(sql, selectionArgs);
        }

        ICursor Run(string sql, string[] args)
        {
            if (!IsOpen) throw new Java.Lang.IllegalStateException("attempt to re-open an already-closed object: " + Path);
            var db = connection.Handle;
            if (raw.sqlite3_prepare_v2(db, sql, out sqlite3_stmt stmt) != raw.SQLITE_OK)
                throw new SQLiteException(raw.sqlite3_errmsg(db).utf8_to_string() + " (code 1 SQLITE_ERROR): , while compiling: " + sql);
            try
            {
                for (int i = 0; i < (args?.Length ?? 0); i++)
                    if (args[i] == null) raw.sqlite3_bind_null(stmt, i + 1); else raw.sqlite3_bind_text(stmt, i + 1, args[i]);
                int n = raw.sqlite3_column_count(stmt);
                var names = Enumerable.Range(0, n).Select(i => raw.sqlite3_column_name(stmt, i).utf8_to_string()).ToArray();
                var rows = new List<object[]>();
                int rc;
                while ((rc = raw.sqlite3_step(stmt)) == raw.SQLITE_ROW)
                    rows.Add(Enumerable.Range(0, n).Select(i => (object)(raw.sqlite3_column_type(stmt, i) switch
                    {
                        raw.SQLITE_NULL => null,
                        raw.SQLITE_INTEGER => raw.sqlite3_column_int64(stmt, i),
                        raw.SQLITE_FLOAT => raw.sqlite3_column_double(stmt, i),
                        _ => raw.sqlite3_column_text(stmt, i).utf8_to_string(),
                    })).ToArray());
                if (rc != raw.SQLITE_DONE) throw new SQLiteException(raw.sqlite3_errmsg(db).utf8_to_string());
                return new RowsCursor(names, rows);
            }
            finally { raw.sqlite3_finalize(stmt); }
        }

        public void Close()
        {
            if (!IsOpen) return;
            IsOpen = false;
            connection.Close();
        }
    }

    public abstract class SQLiteOpenHelper : Java.Lang.Object
    {
        readonly Context context;
        readonly int version;
        SQLiteDatabase database;

        /// <summary>
        /// The cursor factory is ignored in this stub, while Android uses a non-null factory to
        /// create the cursors that queries return.
        /// </summary>
        protected SQLiteOpenHelper(Context context, string name, SQLiteDatabase.ICursorFactory factory, int version)
        {
            this.context = context;
            DatabaseName = name;
            this.version = version;
        }

        public string DatabaseName { get; }
        public SQLiteDatabase ReadableDatabase => Open();

        /// <summary>Opens (creating the file if needed) and brings the schema to the helper's version, as Android does.</summary>
        SQLiteDatabase Open()
        {
            if (database?.IsOpen == true) return database;
            var db = new SQLiteDatabase(context.GetDatabasePath(DatabaseName).AbsolutePath);
            OnConfigure(db);
            int current = db.Version;
            // Unlike Android, which runs OnCreate or OnUpgrade and sets the version inside one
            // transaction, this stub uses no transaction. If a callback throws, the statements it
            // already ran stay in the file and user_version keeps its old value, so the next Open
            // calls the same callback again on that partial schema.
            if (current != version)
            {
                if (current == 0) OnCreate(db);
                else if (current < version) OnUpgrade(db, current, version);
                else OnDowngrade(db, current, version);
                db.Version = version;
            }
            OnOpen(db);
            return database = db;
        }

        public abstract void OnCreate(SQLiteDatabase db);
        public abstract void OnUpgrade(SQLiteDatabase db, int oldVersion, int newVersion);
        public virtual void OnDowngrade(SQLiteDatabase db, int oldVersion, int newVersion) =>
            throw new SQLiteException($"Can't downgrade database from version {oldVersion} to {newVersion}");
        public virtual void OnConfigure(SQLiteDatabase db) { }
        public virtual void OnOpen(SQLiteDatabase db) { }
        public virtual void Close() { database?.Close(); database = null; }
    }
}

namespace Android.Content
{
    public interface ISharedPreferences
    {
        IDictionary<string, object> All { get; }
        bool Contains(string key);
        string GetString(string key, string defValue);
        int GetInt(string key, int defValue);
        long GetLong(string key, long defValue);
        float GetFloat(string key, float defValue);
        bool GetBoolean(string key, bool defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor Remove(string key);
        ISharedPreferencesEditor Clear();
        bool Commit();
        void Apply();
    }

    /// <summary>A preferences file as Android keeps it: data/shared_prefs/NAME.xml, typed entries.</summary>
    sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        readonly string path;
        readonly Dictionary<string, object> map = new Dictionary<string, object>();

        internal SharedPreferences(string path)
        {
            this.path = path;
            if (!File.Exists(path)) return;
            foreach (var e in XDocument.Load(path).Root.Elements())
            {
                var key = (string)e.Attribute("name");
                var v = (string)e.Attribute("value");
                // Android stores string sets as a set element holding string children; this stub
                // has no set case, so such an element is read as one string made of its children's
                // concatenated text. A null string, which Android writes as a null element,
                // becomes an empty string here.
                map[key] = e.Name.LocalName switch
                {
                    "int" => int.Parse(v), "long" => long.Parse(v), "boolean" => bool.Parse(v),
                    "float" => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture),
                    _ => e.Value,
                };
            }
        }

        T Get<T>(string key, T def) { lock (map) return map.TryGetValue(key, out var v) ? v is T t ? t : throw new Java.Lang.ClassCastException(key) : def; }
        public IDictionary<string, object> All { get { lock (map) return new Dictionary<string, object>(map); } }
        public bool Contains(string key) { lock (map) return map.ContainsKey(key); }
        public string GetString(string key, string defValue) => Get(key, defValue);
        public int GetInt(string key, int defValue) => Get(key, defValue);
        public long GetLong(string key, long defValue) => Get(key, defValue);
        public float GetFloat(string key, float defValue) => Get(key, defValue);
        public bool GetBoolean(string key, bool defValue) => Get(key, defValue);
        public ISharedPreferencesEditor Edit() => new Editor(this);

        bool Save(Dictionary<string, object> changes, HashSet<string> removed, bool clear)
        {
            lock (map)
            {
                if (clear) map.Clear();
                foreach (var k in removed) map.Remove(k);
                foreach (var kv in changes) map[kv.Key] = kv.Value;
                var root = new XElement("map", map.Select(kv => kv.Value switch
                {
                    string s => new XElement("string", new XAttribute("name", kv.Key), s),
                    bool b => new XElement("boolean", new XAttribute("name", kv.Key), new XAttribute("value", b ? "true" : "false")),
                    var o => new XElement(o is int ? "int" : o is long ? "long" : "float", new XAttribute("name", kv.Key),
                        new XAttribute("value", Convert.ToString(o, System.Globalization.CultureInfo.InvariantCulture))),
                }));
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                var tmp = path + ".tmp";
                File.WriteAllText(tmp, "<?xml version='1.0' encoding='utf-8' standalone='yes' ?>\n" + root);
                File.Move(tmp, path, true);
            }
            return true;
        }

        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences prefs;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            readonly HashSet<string> removed = new HashSet<string>();
            bool clear;
            public Editor(SharedPreferences prefs) { this.prefs = prefs; }
            ISharedPreferencesEditor Put(string key, object value)
            {
                if (value == null) return Remove(key);
                changes[key] = value;
                return this;
            }
            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
            public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value);
            public ISharedPreferencesEditor PutFloat(string key, float value) => Put(key, value);
            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
            public ISharedPreferencesEditor Remove(string key) { changes.Remove(key); removed.Add(key); return this; }
            public ISharedPreferencesEditor Clear() { clear = true; return this; }
            public bool Commit() => prefs.Save(changes, removed, clear);
            /// <summary>
            /// Apply runs the same synchronous write as Commit here. Android's apply updates memory
            /// at once but writes the file in the background.
            /// </summary>
            public void Apply() => Commit();
        }
    }
}

namespace Android.Preferences
{
    public static class PreferenceManager
    {
        public static ISharedPreferences GetDefaultSharedPreferences(Context context) =>
            context.GetSharedPreferences(context.PackageName + "_preferences", FileCreationMode.Private);
    }
}
