// Stands in for ADOX (ADO Extensions for Jet): Catalog.Create makes an empty database file and
// Tables.Append creates a table with its columns, both through the Jet stand-in (SQLite).
using System.Collections.Generic;
using System.IO;
using System.Text;
using Jet;

namespace ADOX
{
	/// <summary>
	/// Members take the values 0 to 8 in declaration order, unlike ADOX, where each holds its ADO
	/// type code (adInteger is 3, adVarWChar is 202).
	/// </summary>
	public enum DataTypeEnum
	{
		adSmallInt,
		adInteger,
		adSingle,
		adDouble,
		adDate,
		adBoolean,
		adVarWChar,
		adLongVarWChar,
		adLongVarBinary,
	}

	public enum ColumnAttributesEnum
	{
		/// <summary>
		/// Here adColNullable is 1; in ADOX it is 2, and 1 there is adColFixed.
		/// </summary>
		adColNullable = 1,
	}

	public class Catalog
	{
		private string m_ConnectionString;
		private readonly Tables m_Tables;

		public Catalog()
		{
			m_Tables = new Tables(this);
		}

		public Tables Tables
		{
			get { return m_Tables; }
		}

		// An empty file is an empty SQLite database; an existing file is not overwritten.
		public object Create(string ConnectString)
		{
			string path = new OleDbConnection(ConnectString).DataSource;
			if (File.Exists(path))
			{
				throw new OleDbException("Database '" + path + "' already exists.");
			}
			File.WriteAllBytes(path, new byte[0]);
			m_ConnectionString = ConnectString;
			return m_ConnectionString;
		}

		internal void Execute(string sql)
		{
			using (OleDbConnection connection = new OleDbConnection(m_ConnectionString))
			{
				connection.Open();
				using (OleDbCommand command = new OleDbCommand(sql, connection))
				{
					command.ExecuteNonQuery();
				}
			}
		}
	}

	public class Tables
	{
		private readonly Catalog m_Catalog;

		internal Tables(Catalog catalog)
		{
			m_Catalog = catalog;
		}

		// Columns are required (NOT NULL) unless their Attributes hold adColNullable.
		public void Append(Table Item)
		{
			StringBuilder sql = new StringBuilder("CREATE TABLE [" + Item.Name + "] (");
			for (int i = 0; i < Item.Columns.Count; i++)
			{
				Column column = Item.Columns[i];
				sql.Append(i > 0 ? ", [" : "[").Append(column.Name).Append("] ").Append(SqlType(column));
				if ((column.Attributes & ColumnAttributesEnum.adColNullable) == 0)
				{
					sql.Append(" NOT NULL");
				}
			}
			m_Catalog.Execute(sql.Append(")").ToString());
		}

		private static string SqlType(Column column)
		{
			switch (column.Type)
			{
				case DataTypeEnum.adSmallInt: return "SMALLINT";
				case DataTypeEnum.adInteger: return "INT";
				case DataTypeEnum.adSingle: return "SINGLE";
				case DataTypeEnum.adDouble: return "DOUBLE";
				case DataTypeEnum.adDate: return "DATETIME";
				case DataTypeEnum.adBoolean: return "BIT";
				case DataTypeEnum.adVarWChar: return "VARCHAR(" + column.DefinedSize + ") COLLATE NOCASE";
				case DataTypeEnum.adLongVarWChar: return "MEMO COLLATE NOCASE";
				default: return "BLOB";
			}
		}
	}

	public class Table
	{
		private readonly Columns m_Columns = new Columns();

		public string Name { get; set; }

		public Columns Columns
		{
			get { return m_Columns; }
		}
	}

	public class Columns
	{
		private readonly List<Column> m_Items = new List<Column>();

		public int Count
		{
			get { return m_Items.Count; }
		}

		public Column this[int index]
		{
			get { return m_Items[index]; }
		}

		public Column this[string name]
		{
			// A missing name gives null in this stub, unlike ADOX, which raises an error.
			get { return m_Items.Find(c => c.Name == name); }
		}

		public void Append(string Item, DataTypeEnum Type, int DefinedSize)
		{
			m_Items.Add(new Column { Name = Item, Type = Type, DefinedSize = DefinedSize });
		}
	}

	public class Column
	{
		public string Name { get; set; }
		public DataTypeEnum Type { get; set; }
		public int DefinedSize { get; set; }
		public ColumnAttributesEnum Attributes { get; set; }
	}
}
