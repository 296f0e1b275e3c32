// Stands in for System.Data.OleDb.OleDbDataAdapter, OleDbCommandBuilder, OleDbParameter and
// OleDbParameterCollection on the Jet provider. The adapter and builder do their work through
// System.Data.Common over the stand-in commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Jet
{
	public sealed class OleDbDataAdapter : DbDataAdapter
	{
		/// <summary>
		/// Internal, with no RowUpdated; System.Data.OleDb makes RowUpdating and RowUpdated public
		/// events.
		/// </summary>
		internal event EventHandler<RowUpdatingEventArgs> RowUpdating;

		public OleDbDataAdapter()
		{
		}

		public OleDbDataAdapter(OleDbCommand selectCommand)
		{
			SelectCommand = selectCommand;
		}

		public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
			: this(new OleDbCommand(selectCommandText, selectConnection))
		{
		}

		public new OleDbCommand SelectCommand
		{
			get { return (OleDbCommand)base.SelectCommand; }
			set { base.SelectCommand = value; }
		}

		protected override void OnRowUpdating(RowUpdatingEventArgs value)
		{
			if (RowUpdating != null)
			{
				RowUpdating(this, value);
			}
		}
	}

	public sealed class OleDbCommandBuilder : DbCommandBuilder
	{
		public OleDbCommandBuilder()
		{
			QuotePrefix = "[";
			QuoteSuffix = "]";
		}

		public OleDbCommandBuilder(OleDbDataAdapter adapter) : this()
		{
			DataAdapter = adapter;
		}

		/// <summary>
		/// Empty, so built parameters keep DbType.Object; System.Data.OleDb sets each one's type,
		/// precision and scale from the schema row.
		/// </summary>
		protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause)
		{
		}

		protected override string GetParameterName(int parameterOrdinal)
		{
			return "p" + parameterOrdinal;
		}

		protected override string GetParameterName(string parameterName)
		{
			return parameterName;
		}

		protected override string GetParameterPlaceholder(int parameterOrdinal)
		{
			return "?";
		}

		protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
		{
			if (adapter == DataAdapter)
			{
				((OleDbDataAdapter)adapter).RowUpdating -= OnRowUpdating;
			}
			else
			{
				((OleDbDataAdapter)adapter).RowUpdating += OnRowUpdating;
			}
		}

		private void OnRowUpdating(object sender, RowUpdatingEventArgs e)
		{
			RowUpdatingHandler(e);
		}
	}

	public sealed class OleDbParameter : DbParameter
	{
		private string m_Name = "";
		private string m_SourceColumn = "";

		public OleDbParameter()
		{
		}

		public OleDbParameter(string name, object value)
		{
			ParameterName = name;
			Value = value;
		}

		public override DbType DbType { get; set; } = DbType.Object;
		public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
		public override bool IsNullable { get; set; }
		public override int Size { get; set; }
		public override bool SourceColumnNullMapping { get; set; }
		public override object Value { get; set; }

		public override string ParameterName
		{
			get { return m_Name; }
			set { m_Name = value ?? ""; }
		}

		public override string SourceColumn
		{
			get { return m_SourceColumn; }
			set { m_SourceColumn = value ?? ""; }
		}

		public override void ResetDbType()
		{
			DbType = DbType.Object;
		}
	}

	public sealed class OleDbParameterCollection : DbParameterCollection
	{
		private readonly List<OleDbParameter> m_Items = new List<OleDbParameter>();

		public new OleDbParameter this[int index]
		{
			get { return m_Items[index]; }
			set { m_Items[index] = value; }
		}

		public OleDbParameter Add(OleDbParameter value)
		{
			m_Items.Add(value);
			return value;
		}

		public OleDbParameter AddWithValue(string parameterName, object value)
		{
			return Add(new OleDbParameter(parameterName, value));
		}

		public override int Count { get { return m_Items.Count; } }
		public override object SyncRoot { get { return ((ICollection)m_Items).SyncRoot; } }
		public override bool IsFixedSize { get { return false; } }
		public override bool IsReadOnly { get { return false; } }
		public override bool IsSynchronized { get { return false; } }

		/// <summary>
		/// Takes null or a parameter of another collection; System.Data.OleDb throws for both.
		/// </summary>
		public override int Add(object value)
		{
			m_Items.Add((OleDbParameter)value);
			return m_Items.Count - 1;
		}

		public override void AddRange(Array values)
		{
			foreach (object value in values)
			{
				Add(value);
			}
		}

		public override void Clear() { m_Items.Clear(); }
		public override bool Contains(object value) { return m_Items.Contains(value as OleDbParameter); }
		public override bool Contains(string value) { return IndexOf(value) >= 0; }
		public override void CopyTo(Array array, int index) { ((ICollection)m_Items).CopyTo(array, index); }
		public override IEnumerator GetEnumerator() { return m_Items.GetEnumerator(); }
		public override int IndexOf(object value) { return m_Items.IndexOf(value as OleDbParameter); }
		public override int IndexOf(string parameterName) { return m_Items.FindIndex(p => p.ParameterName == parameterName); }
		public override void Insert(int index, object value) { m_Items.Insert(index, (OleDbParameter)value); }
		public override void Remove(object value) { m_Items.Remove(value as OleDbParameter); }
		public override void RemoveAt(int index) { m_Items.RemoveAt(index); }
		public override void RemoveAt(string parameterName) { m_Items.RemoveAt(IndexOf(parameterName)); }
		protected override DbParameter GetParameter(int index) { return m_Items[index]; }
		protected override DbParameter GetParameter(string parameterName) { return m_Items[IndexOf(parameterName)]; }
		protected override void SetParameter(int index, DbParameter value) { m_Items[index] = (OleDbParameter)value; }
		protected override void SetParameter(string parameterName, DbParameter value) { m_Items[IndexOf(parameterName)] = (OleDbParameter)value; }
	}
}
