// Stands in for System.Data.OleDb.OleDbDataReader on the Jet provider: reads the SQLite rows and
// gives values the types Jet gives them (Jet has no 64-bit integers: Long is Int32; Short is
// Int16, Single is float).
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Globalization;
using Mono.Data.Sqlite;

namespace Jet
{
	public sealed class OleDbDataReader : DbDataReader
	{
		private readonly SqliteDataReader m_Reader;
		private readonly SqliteCommand m_Command;

		internal OleDbDataReader(SqliteDataReader reader, SqliteCommand command)
		{
			m_Reader = reader;
			m_Command = command;
		}

		public override int Depth { get { return m_Reader.Depth; } }
		public override int FieldCount { get { return m_Reader.FieldCount; } }
		public override bool HasRows { get { return m_Reader.HasRows; } }
		public override bool IsClosed { get { return m_Reader.IsClosed; } }
		public override int RecordsAffected { get { return m_Reader.RecordsAffected; } }
		public override object this[int ordinal] { get { return GetValue(ordinal); } }
		public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }

		public override void Close()
		{
			m_Reader.Close();
			m_Command.Dispose();
		}

		public override bool Read()
		{
			try
			{
				return m_Reader.Read();
			}
			catch (SqliteException e)
			{
				throw new OleDbException(e.Message, e);
			}
		}

		/// <summary>
		/// Errors here come out as SqliteException, not wrapped as in Read; System.Data.OleDb
		/// reports provider errors as OleDbException.
		/// </summary>
		public override bool NextResult() { return m_Reader.NextResult(); }
		public override string GetName(int ordinal) { return m_Reader.GetName(ordinal); }
		public override int GetOrdinal(string name) { return m_Reader.GetOrdinal(name); }
		public override string GetDataTypeName(int ordinal) { return m_Reader.GetDataTypeName(ordinal); }
		public override bool IsDBNull(int ordinal) { return m_Reader.IsDBNull(ordinal); }
		public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }

		public override Type GetFieldType(int ordinal)
		{
			return JetType(m_Reader.GetDataTypeName(ordinal), m_Reader.GetFieldType(ordinal));
		}

		private static Type JetType(string declared, Type type)
		{
			declared = (declared ?? "").ToUpperInvariant();
			int paren = declared.IndexOf('(');
			if (paren >= 0)
			{
				declared = declared.Substring(0, paren).Trim();
			}
			switch (declared)
			{
				case "SINGLE": return typeof(float);
				case "SMALLINT": return typeof(short);
				case "TINYINT": return typeof(byte);
			}
			return type == typeof(long) ? typeof(int) : type;
		}

		public override object GetValue(int ordinal)
		{
			object value = m_Reader.GetValue(ordinal);
			Type type = GetFieldType(ordinal);
			if (value is IConvertible && !(value is string) && !(value is DBNull) && type.IsPrimitive && value.GetType() != type)
			{
				value = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			}
			return value;
		}

		public override int GetValues(object[] values)
		{
			int count = Math.Min(values.Length, FieldCount);
			for (int i = 0; i < count; i++)
			{
				values[i] = GetValue(i);
			}
			return count;
		}

		public override bool GetBoolean(int ordinal) { return Convert.ToBoolean(GetValue(ordinal)); }
		public override byte GetByte(int ordinal) { return Convert.ToByte(GetValue(ordinal)); }
		public override char GetChar(int ordinal) { return Convert.ToChar(GetValue(ordinal)); }
		public override DateTime GetDateTime(int ordinal) { return (DateTime)GetValue(ordinal); }
		public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(GetValue(ordinal)); }
		public override double GetDouble(int ordinal) { return Convert.ToDouble(GetValue(ordinal)); }
		public override float GetFloat(int ordinal) { return Convert.ToSingle(GetValue(ordinal)); }
		public override Guid GetGuid(int ordinal) { return m_Reader.GetGuid(ordinal); }
		public override short GetInt16(int ordinal) { return Convert.ToInt16(GetValue(ordinal)); }
		public override int GetInt32(int ordinal) { return Convert.ToInt32(GetValue(ordinal)); }
		public override long GetInt64(int ordinal) { return Convert.ToInt64(GetValue(ordinal)); }
		public override string GetString(int ordinal) { return (string)GetValue(ordinal); }

		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
		{
			return m_Reader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
		}

		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
		{
			return m_Reader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
		}

		// The schema the data adapter and command builder read, with the Jet types.
		public override DataTable GetSchemaTable()
		{
			DataTable schema = m_Reader.GetSchemaTable();
			if (schema != null)
			{
				foreach (DataRow row in schema.Rows)
				{
					int ordinal = Convert.ToInt32(row[SchemaTableColumn.ColumnOrdinal]);
					row[SchemaTableColumn.DataType] = GetFieldType(ordinal);
				}
			}
			return schema;
		}
	}
}
