// Stands in for the Jet SQL dialect: turns the Access SQL that the project writes into SQLite
// SQL. Only the forms found in the project's SQL are handled: ? parameters, "text" literals,
// DELETE * FROM, table-qualified columns in UPDATE ... SET, Access column types in CREATE/ALTER
// TABLE, ALTER TABLE ... ADD PRIMARY KEY and ALTER TABLE ... ALTER COLUMN (SQLite keeps any value
// in any column, so only the column's presence is checked). Brackets, True/False and INNER JOIN
// need no change.
using System.Text;
using System.Text.RegularExpressions;

namespace Jet
{
	internal static class JetSql
	{
		private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;

		// Access type names; text compares without case, as in Jet.
		private static readonly string[][] Types = new string[][]
		{
			new string[] { @"\bText\s*\(\s*(\d+)\s*\)", "VARCHAR($1) COLLATE NOCASE" },
			new string[] { @"\bText\b", "VARCHAR(255) COLLATE NOCASE" },
			new string[] { @"\bMemo\b", "MEMO COLLATE NOCASE" },
			new string[] { @"\bLong\b", "INT" },
			new string[] { @"\bShort\b", "SMALLINT" },
			new string[] { @"\b(Bit|YesNo)\b", "BIT" },
		};

		public static string Translate(string sql, out int parameterCount)
		{
			// Placeholders outside quoted text become named SQLite parameters; Jet's "text" literals
			// become 'text'.
			StringBuilder sb = new StringBuilder();
			parameterCount = 0;
			for (int i = 0; i < sql.Length; i++)
			{
				char c = sql[i];
				if (c == '\'' || c == '"')
				{
					int end = i + 1;
					StringBuilder text = new StringBuilder();
					while (end < sql.Length && (sql[end] != c || (end + 1 < sql.Length && sql[end + 1] == c)))
					{
						text.Append(sql[end]);
						end += sql[end] == c ? 2 : 1;
					}
					sb.Append('\'').Append(text.ToString().Replace("'", "''")).Append('\'');
					i = end;
				}
				else if (c == '?')
				{
					sb.Append("@p").Append(parameterCount++);
				}
				else
				{
					sb.Append(c);
				}
			}
			string s = sb.ToString();

			s = Regex.Replace(s, @"^(\s*DELETE)\s+\*\s+(FROM\b)", "$1 $2", Options);

			Match m = Regex.Match(s, @"^\s*UPDATE\s+\[?(\w+)\]?\s", Options);
			if (m.Success)
			{
				s = Regex.Replace(s, @"(?<![\w.\]])\[?" + m.Groups[1].Value + @"\]?\.(?=\[?\w)", "", Options);
			}

			m = Regex.Match(s, @"^\s*ALTER\s+TABLE\s+\[?(\w+)\]?\s+ADD\s+PRIMARY\s+KEY\s*(\([^)]*\))", Options);
			if (m.Success)
			{
				return "CREATE UNIQUE INDEX [PrimaryKey_" + m.Groups[1].Value + "] ON [" + m.Groups[1].Value + "] " + m.Groups[2].Value;
			}

			m = Regex.Match(s, @"^\s*ALTER\s+TABLE\s+\[?(\w+)\]?\s+ALTER\s+COLUMN\s+\[?(\w+)\]?", Options);
			if (m.Success)
			{
				return "SELECT [" + m.Groups[2].Value + "] FROM [" + m.Groups[1].Value + "] LIMIT 0";
			}

			if (Regex.IsMatch(s, @"^\s*(CREATE|ALTER)\s+TABLE\b", Options))
			{
				foreach (string[] type in Types)
				{
					s = Regex.Replace(s, type[0], type[1], Options);
				}
			}
			return s;
		}
	}
}
