// Stands in for System.Data.OleDb.OleDbCommand on the Jet provider: the Access SQL the project
// writes is turned into SQLite SQL (JetSql) and run through Mono.Data.Sqlite, with the ?
// parameters bound in order.
using System;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace Jet
{
	public sealed class OleDbCommand : DbCommand, ICloneable
	{
		private string m_CommandText = "";
		private OleDbConnection m_Connection;
		private readonly OleDbParameterCollection m_Parameters = new OleDbParameterCollection();

		public OleDbCommand()
		{
		}

		public OleDbCommand(string cmdText, OleDbConnection connection)
		{
			CommandText = cmdText;
			Connection = connection;
		}

		public override string CommandText
		{
			get { return m_CommandText; }
			set { m_CommandText = value ?? ""; }
		}

		public override int CommandTimeout { get; set; } = 30;

		public override CommandType CommandType { get; set; } = CommandType.Text;

		public override bool DesignTimeVisible { get; set; } = true;

		public override UpdateRowSource UpdatedRowSource { get; set; } = UpdateRowSource.Both;

		public new OleDbConnection Connection
		{
			get { return m_Connection; }
			set { m_Connection = value; }
		}

		protected override DbConnection DbConnection
		{
			get { return m_Connection; }
			set { m_Connection = (OleDbConnection)value; }
		}

		public new OleDbParameterCollection Parameters
		{
			get { return m_Parameters; }
		}

		protected override DbParameterCollection DbParameterCollection
		{
			get { return m_Parameters; }
		}

		protected override DbTransaction DbTransaction { get; set; }

		/// <summary>
		/// The clone's parameters keep only name and value; System.Data.OleDb clones each parameter
		/// whole, with its type, direction and size.
		/// </summary>
		public object Clone()
		{
			OleDbCommand clone = new OleDbCommand(m_CommandText, m_Connection);
			foreach (OleDbParameter p in m_Parameters)
			{
				clone.Parameters.Add(new OleDbParameter(p.ParameterName, p.Value));
			}
			return clone;
		}

		/// <summary>
		/// Does nothing here; System.Data.OleDb tries to stop the command while it runs.
		/// </summary>
		public override void Cancel()
		{
		}

		public override void Prepare()
		{
		}

		protected override DbParameter CreateDbParameter()
		{
			return new OleDbParameter();
		}

		public override int ExecuteNonQuery()
		{
			using (SqliteCommand cmd = Build())
			{
				try
				{
					return cmd.ExecuteNonQuery();
				}
				catch (SqliteException e)
				{
					throw new OleDbException(e.Message, e);
				}
			}
		}

		public override object ExecuteScalar()
		{
			using (OleDbDataReader reader = ExecuteReader())
			{
				return reader.Read() ? reader.GetValue(0) : null;
			}
		}

		public new OleDbDataReader ExecuteReader()
		{
			return ExecuteReader(CommandBehavior.Default);
		}

		public new OleDbDataReader ExecuteReader(CommandBehavior behavior)
		{
			SqliteCommand cmd = Build();
			try
			{
				return new OleDbDataReader(cmd.ExecuteReader(behavior), cmd);
			}
			catch (SqliteException e)
			{
				cmd.Dispose();
				throw new OleDbException(e.Message, e);
			}
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			return ExecuteReader(behavior);
		}

		// The ? placeholders become @p0, @p1, ... and take the parameters in collection order;
		// parameter names are not read, as with OLE DB.
		private SqliteCommand Build()
		{
			if (m_Connection == null || m_Connection.Inner == null || m_Connection.State != ConnectionState.Open)
			{
				throw new InvalidOperationException("The command requires an open and available Connection.");
			}
			if (CommandType != CommandType.Text)
			{
				throw new NotSupportedException("Only CommandType.Text is supported.");
			}
			int count;
			SqliteCommand cmd = new SqliteCommand(JetSql.Translate(m_CommandText, out count), m_Connection.Inner);
			cmd.CommandTimeout = CommandTimeout;
			for (int i = 0; i < count; i++)
			{
				if (i >= m_Parameters.Count)
				{
					cmd.Dispose();
					throw new OleDbException("No value given for one or more required parameters.");
				}
				object value = m_Parameters[i].Value;
				if (value == null)
				{
					value = DBNull.Value;
				}
				else if (value is Enum)
				{
					value = Convert.ToInt32(value);
				}
				cmd.Parameters.Add(new SqliteParameter("@p" + i, value));
			}
			return cmd;
		}
	}
}
