using System;
using System.Data;

namespace Common
{
    /// <summary>
    /// A typed table whose columns are given as name and type pairs; the derived table makes its
    /// rows in NewRowFromBuilder.
    /// </summary>
    public abstract class TypedTable<TRow> : TypedTableBase<TRow> where TRow : DataRow
    {
        protected TypedTable(string tableName, params object[] columns)
        {
            this.TableName = tableName;
            for (int i = 0; i < columns.Length; i += 2)
            {
                this.Columns.Add((string)columns[i], (Type)columns[i + 1]);
            }
        }

        protected override Type GetRowType()
        {
            return typeof(TRow);
        }
    }

    /// <summary>
    /// A typed row: reading a column that holds DBNull throws StrongTypingException, as generated
    /// rows do.
    /// </summary>
    public abstract class TypedRow : DataRow
    {
        protected TypedRow(DataRowBuilder rb) : base(rb)
        {
        }

        protected T Typed<T>(string column)
        {
            object value = this[column];
            if (value is DBNull)
            {
                throw new StrongTypingException("The value for column '" + column + "' in table '" + this.Table.TableName + "' is DBNull.", null);
            }
            return (T)value;
        }
    }
}
