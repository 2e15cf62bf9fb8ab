// Stand-in for SQL Server Compact's ADO.NET classes (System.Data.SqlServerCe), which do not run
// here. It holds only the members that the program calls and hands every query on to SQLite
// through Mono.Data.Sqlite; sls.sdf is an SQLite file.
using System;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	public class SqlCeConnection
	{
		internal SqliteConnection Connection;

		/// <summary>
		/// Takes "Datasource=PATH;". A PATH that comes as "file:/dir\\sls.sdf" (a code base under
		/// Mono) is turned into a plain path.
		/// </summary>
		public SqlCeConnection(string connectionString)
		{
			string path = connectionString.Substring(connectionString.IndexOf('=') + 1).TrimEnd(';');
			if (path.StartsWith("file:")) path = path.Substring(5);
			Connection = new SqliteConnection("Data Source=" + path.Replace('\\', '/') + ";FailIfMissing=True");
		}

		public void Open()
		{
			Connection.Open();
		}
	}

	public class SqlCeDataAdapter : DbDataAdapter
	{
		public SqlCeDataAdapter(string selectCommandText, SqlCeConnection connection)
		{
			base.SelectCommand = new SqliteCommand(selectCommandText, connection.Connection);
		}

		public new SqliteCommand SelectCommand
		{
			get { return (SqliteCommand)base.SelectCommand; }
		}
	}

	/// <summary>
	/// The program only creates it beside an adapter and never writes through it.
	/// </summary>
	public class SqlCeCommandBuilder
	{
		public SqlCeCommandBuilder(SqlCeDataAdapter adapter)
		{
		}
	}

	public static class SqlCeParameters
	{
		public static SqliteParameter Add(this SqliteParameterCollection parameters, string name, SqlDbType type)
		{
			return parameters.Add(name, new System.Data.SqlClient.SqlParameter(name, type).DbType);
		}
	}

	/// <summary>
	/// LIKE as SQL Server Compact has it: % and _ are the wildcards, and case is folded for every
	/// letter, Cyrillic too. Mono.Data.Sqlite puts it in place of SQLite's own LIKE.
	/// </summary>
	[SqliteFunction(Name = "like", Arguments = 2, FuncType = FunctionType.Scalar)]
	public class SqlCeLike : SqliteFunction
	{
		public override object Invoke(object[] args)
		{
			if (Convert.IsDBNull(args[0]) || Convert.IsDBNull(args[1])) return null;
			string pattern = "^" + Regex.Escape(args[0].ToString()).Replace("%", ".*").Replace("_", ".") + "$";
			return Regex.IsMatch(args[1].ToString(), pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant) ? 1 : 0;
		}
	}
}
