// Stands in for System.Data.OleDb.OleDbParameter and OleDbParameterCollection (Jet 4.0 provider).
// As in OLE DB, the names only find a parameter in the collection: the query binds by position.
using System.Collections.Generic;
using System.Globalization;

namespace System.Data.OleDb
{
    /// <summary>
    /// Unlike the real OleDbParameter, this stub has no public constructor, and its ParameterName
    /// and OleDbType cannot be set.
    /// </summary>
    public sealed class OleDbParameter
    {
        internal OleDbParameter(string name, OleDbType dataType)
        {
            ParameterName = name;
            OleDbType = dataType;
        }

        public string ParameterName { get; private set; }

        public OleDbType OleDbType { get; private set; }

        public object Value { get; set; }

        /// <summary>
        /// The value as Jet stores it: enums as their number, Yes/No as 1/0, dates to the whole
        /// second in one sortable text form.
        /// </summary>
        internal object JetValue()
        {
            object value = Value;
            if (value == null || value is DBNull)
            {
                return DBNull.Value;
            }
            if (value is Enum)
            {
                value = Convert.ToInt32(value, CultureInfo.InvariantCulture);
            }
            switch (OleDbType)
            {
                case OleDbType.Boolean:
                    return Convert.ToBoolean(value, CultureInfo.InvariantCulture) ? 1 : 0;
                case OleDbType.Date:
                case OleDbType.DBDate:
                case OleDbType.DBTimeStamp:
                    return Convert.ToDateTime(value, CultureInfo.InvariantCulture).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                default:
                    return value;
            }
        }
    }

    /// <summary>
    /// The real collection also offers AddWithValue, Remove and Contains; this stub has only
    /// Add(name, type), Clear and the two indexers.
    /// </summary>
    public sealed class OleDbParameterCollection
    {
        private readonly List<OleDbParameter> _items = new List<OleDbParameter>();

        public int Count
        {
            get { return _items.Count; }
        }

        public OleDbParameter this[int index]
        {
            get { return _items[index]; }
        }

        public OleDbParameter this[string name]
        {
            get
            {
                foreach (OleDbParameter parameter in _items)
                {
                    if (string.Equals(parameter.ParameterName, name, StringComparison.OrdinalIgnoreCase))
                    {
                        return parameter;
                    }
                }
                throw new IndexOutOfRangeException(string.Format("An OleDbParameter with ParameterName '{0}' is not contained by this OleDbParameterCollection.", name));
            }
        }

        public OleDbParameter Add(string name, OleDbType dataType)
        {
            OleDbParameter parameter = new OleDbParameter(name, dataType);
            _items.Add(parameter);
            return parameter;
        }

        public void Clear()
        {
            _items.Clear();
        }
    }
}
