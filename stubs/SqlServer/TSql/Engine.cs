// Stand-in for SQL Server's engine: one SQLite file per catalog, created from the schema scripts the first time it
// is named; each connection is a Session with its own SQLite connection (WAL, busy timeout) and transaction.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn.TSql
{
	public sealed class TSqlEngine : IEngine
	{
		readonly string dataDirectory;
		readonly string schemaDirectory;
		readonly object createLock = new object();
		readonly ConcurrentDictionary<string, TSqlScript> parsed = new ConcurrentDictionary<string, TSqlScript>();

		public TSqlEngine(string dataDirectory, string schemaDirectory)
		{
			this.dataDirectory = dataDirectory;
			this.schemaDirectory = schemaDirectory;
			Directory.CreateDirectory(dataDirectory);
		}

		public ISession Open(string database)
		{
			if (string.IsNullOrEmpty(database))
				database = "master";
			string file = Path.Combine(dataDirectory, new string(database.ToUpperInvariant().Select(c => char.IsLetterOrDigit(c) || c == '_' ? c : '_').ToArray()) + ".db");
			lock (createLock)
			{
				if (!File.Exists(file))
					Create(database, file);
			}
			return new Session(this, database, file);
		}

		/// <summary>Parses T-SQL (the text of a stored procedure is parsed once and kept).</summary>
		internal TSqlScript Parse(string sql, bool keep)
		{
			TSqlScript script;
			if (keep && parsed.TryGetValue(sql, out script))
				return script;
			var parser = new TSql160Parser(true);
			IList<ParseError> errors;
			script = (TSqlScript)parser.Parse(new StringReader(sql), out errors);
			if (errors.Count > 0)
				throw new TSqlException(102, errors[0].Message) { Line = errors[0].Line };
			if (keep)
				parsed[sql] = script;
			return script;
		}

		/// <summary>A new catalog: every *.sql of the schema folder in name order, through the T-SQL path.</summary>
		void Create(string database, string file)
		{
			string temp = file + ".new";
			File.Delete(temp);
			using (var session = new Session(this, database, temp))
			{
				var sink = new LogSink();
				if (Directory.Exists(schemaDirectory))
					foreach (string script in Directory.GetFiles(schemaDirectory, "*.sql").OrderBy(f => f, StringComparer.Ordinal))
					{
						sink.File = Path.GetFileName(script);
						session.ExecuteScript(File.ReadAllText(script), sink);
					}
				session.UseWal();
			}
			SqliteConnection.ClearAllPools();
			File.Move(temp, file);
			foreach (string extra in new[] { "-wal", "-shm" })
				if (File.Exists(temp + extra))
					File.Delete(temp + extra);
		}

		/// <summary>Errors while creating a catalog go to the console; rows are dropped.</summary>
		sealed class LogSink : IResultSink
		{
			public string File;

			public void Rows(IReadOnlyList<ColumnInfo> columns, IEnumerable<object[]> rows)
			{
			}

			public void Done(long rowCount)
			{
			}

			public void ReturnStatus(int status)
			{
			}

			public void OutputParameter(Parameter parameter)
			{
			}

			public void Error(int number, int severity, string message, int line)
			{
				Console.Error.WriteLine("schema " + File + " line " + line + ": Msg " + number + ": " + message);
			}
		}
	}
}
