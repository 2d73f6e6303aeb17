// Stand-in for the management-group SDK: its exceptions, and criteria whose text is evaluated by
// System.Data's DataTable.Select over one row per object.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using Microsoft.EnterpriseManagement.Configuration;

namespace Microsoft.EnterpriseManagement.Common
{
    /// <summary>
    /// Derives straight from Exception here, while in the SDK these exceptions derive from
    /// EnterpriseManagementException, so a catch of that base type catches none of them in this
    /// stub.
    /// </summary>
    public class ObjectNotFoundException : Exception
    {
        public ObjectNotFoundException(string message)
            : base(message)
        {
        }
    }

    public class InconsistentDataException : Exception
    {
        public InconsistentDataException(string message)
            : base(message)
        {
        }
    }

    public class ServerDisconnectedException : Exception
    {
        public ServerDisconnectedException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// One queryable property: its name in the criteria text, its type and how to read it.
    /// </summary>
    internal class QueryColumn<T>
    {
        internal QueryColumn(string name, Type type, Func<T, object> read)
        {
            Name = name;
            Type = type;
            Read = read;
        }

        internal string Name { get; private set; }

        internal Type Type { get; private set; }

        internal Func<T, object> Read { get; private set; }
    }

    public abstract class QueryCriteria
    {
        private readonly string criteria;

        protected QueryCriteria(string criteria)
        {
            this.criteria = criteria;
        }

        internal static ReadOnlyCollection<T> SelectElements<T>(IList<T> items, QueryCriteria criteria)
            where T : ManagementPackElement
        {
            // Element criteria can name only Id, Name and DisplayName here, and DataTable.Select
            // throws on any other property, while the SDK's element criteria accept further
            // properties.
            return Select(items, criteria,
                new QueryColumn<T>("Id", typeof(Guid), e => e.Id),
                new QueryColumn<T>("Name", typeof(string), e => e.Name),
                new QueryColumn<T>("DisplayName", typeof(string), e => e.DisplayName));
        }

        /// <summary>
        /// Returns, in their order, the items whose row matches the criteria.
        /// </summary>
        internal static ReadOnlyCollection<T> Select<T>(IList<T> items, QueryCriteria criteria, params QueryColumn<T>[] columns)
        {
            using (DataTable table = new DataTable())
            {
                foreach (QueryColumn<T> column in columns)
                {
                    table.Columns.Add(column.Name, column.Type);
                }
                DataColumn index = table.Columns.Add("Index", typeof(int));

                for (int i = 0; i < items.Count; i++)
                {
                    DataRow row = table.NewRow();
                    foreach (QueryColumn<T> column in columns)
                    {
                        row[column.Name] = column.Read(items[i]) ?? DBNull.Value;
                    }
                    row[index] = i;
                    table.Rows.Add(row);
                }

                List<T> found = new List<T>();
                foreach (DataRow row in table.Select(criteria.criteria, index.ColumnName))
                {
                    found.Add(items[(int)row[index]]);
                }
                return found.AsReadOnly();
            }
        }
    }
}
