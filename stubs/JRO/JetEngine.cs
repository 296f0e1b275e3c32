// Stands in for JRO.JetEngine (Jet Replication Objects): CompactDatabase writes a compacted copy
// of the source database to the destination file, as the Jet stand-in's SQLite file.
using System.IO;
using Jet;

namespace JRO
{
	public class JetEngine
	{
		public void CompactDatabase(string SourceConnection, string Destconnection)
		{
			string destination = new OleDbConnection(Destconnection).DataSource;
			if (File.Exists(destination))
			{
				throw new OleDbException("Database '" + destination + "' already exists.");
			}
			using (OleDbConnection source = new OleDbConnection(SourceConnection))
			{
				source.Open();
				using (OleDbCommand command = new OleDbCommand("VACUUM INTO '" + destination.Replace("'", "''") + "'", source))
				{
					command.ExecuteNonQuery();
				}
			}
		}
	}
}
