// Stand-in for the SQL Server database server: a plain engine that runs each statement on SQLite as written,
// until the T-SQL engine (TSql/) takes its place. One SQLite file per catalog.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn.Sqlite
{
	public sealed class PlainEngine : IEngine
	{
		readonly string dataDirectory, schemaDirectory;
		readonly object creating = new object();

		public PlainEngine(string dataDirectory, string schemaDirectory)
		{
			this.dataDirectory = dataDirectory;
			this.schemaDirectory = schemaDirectory;
			Directory.CreateDirectory(dataDirectory);
		}

		public ISession Open(string database)
		{
			string path = Path.Combine(dataDirectory, database + ".db");
			lock (creating)
			{
				if (!File.Exists(path))
					Create(path);
			}
			return new PlainSession(database, path);
		}

		/// <summary>A new catalog: every *.sql script of the schema folder in name order, in batches split on GO.</summary>
		void Create(string path)
		{
			using (var connection = new SqliteConnection("Data Source=" + path))
			{
				connection.Open();
				using (var command = connection.CreateCommand())
				{
					command.CommandText = "PRAGMA journal_mode=WAL";
					command.ExecuteNonQuery();
				}
				if (!Directory.Exists(schemaDirectory))
					return;
				foreach (string file in Directory.GetFiles(schemaDirectory, "*.sql").OrderBy(f => f, StringComparer.Ordinal))
					foreach (string batch in Regex.Split(File.ReadAllText(file), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
					{
						if (batch.Trim() == "")
							continue;
						try
						{
							using (var command = connection.CreateCommand())
							{
								command.CommandText = batch;
								command.ExecuteNonQuery();
							}
						}
						catch (SqliteException e)
						{
							Console.WriteLine("schema {0}: {1}", Path.GetFileName(file), e.Message);
						}
					}
			}
		}
	}

	sealed class PlainSession : ISession
	{
		readonly SqliteConnection connection;
		SqliteTransaction transaction;

		public PlainSession(string database, string path)
		{
			Database = database;
			connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, DefaultTimeout = 30 }.ToString());
			connection.Open();
		}

		public string Database { get; }

		public bool InTransaction
		{
			get { return transaction != null; }
		}

		public void ExecuteBatch(string sql, IResultSink sink)
		{
			Run(sql, new Parameter[0], sink);
		}

		public void ExecuteRpc(string procedure, IList<Parameter> parameters, IResultSink sink)
		{
			if (procedure.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) && parameters.Count > 0)
				Run((string)parameters[0].Value, parameters.Skip(2), sink);
			else
				sink.Error(2812, 16, "Could not find stored procedure '" + procedure + "'.", 1);
		}

		void Run(string sql, IEnumerable<Parameter> parameters, IResultSink sink)
		{
			try
			{
				using (var command = connection.CreateCommand())
				{
					command.CommandText = sql;
					command.Transaction = transaction;
					foreach (Parameter parameter in parameters)
						command.Parameters.AddWithValue(parameter.Name, parameter.Value ?? DBNull.Value);
					using (var reader = command.ExecuteReader())
					{
						do
						{
							if (reader.FieldCount == 0)
								continue;
							var columns = new ColumnInfo[reader.FieldCount];
							for (int i = 0; i < columns.Length; i++)
								columns[i] = Column(reader.GetName(i), reader.GetDataTypeName(i));
							long count = 0;
							sink.Rows(columns, Read(reader, () => count++));
							sink.Done(count);
						}
						while (reader.NextResult());
						if (reader.RecordsAffected >= 0)
							sink.Done(reader.RecordsAffected);
					}
				}
			}
			catch (SqliteException e)
			{
				sink.Error(50000, 16, e.Message, 1);
			}
		}

		static IEnumerable<object[]> Read(SqliteDataReader reader, Action counted)
		{
			while (reader.Read())
			{
				var row = new object[reader.FieldCount];
				reader.GetValues(row);
				counted();
				yield return row;
			}
		}

		/// <summary>A column's type from the declared type name (e.g. "nvarchar"), else from SQLite's storage class.</summary>
		static ColumnInfo Column(string name, string declared)
		{
			var column = new ColumnInfo { Name = name };
			string type = declared.ToLowerInvariant();
			switch (type)
			{
				case "integer": type = "int"; break;
				case "real": type = "float"; break;
				case "blob": case "image": type = "varbinary"; break;
				case "numeric": type = "decimal"; break;
				case "tinyint": case "smallint": case "int": case "bigint": case "bit": case "decimal": case "money":
				case "float": case "datetime": case "varbinary": case "uniqueidentifier": break;
				default: type = "nvarchar"; break;
			}
			column.TypeName = type;
			// The reader gives the declared name without its size: decimals keep up to 10 places, strings are max.
			column.Precision = 38;
			column.Scale = 10;
			return column;
		}

		public void BeginTransaction(IsolationLevel level, string name)
		{
			if (transaction != null)
				throw new InvalidOperationException("The plain engine does not nest transactions.");
			transaction = connection.BeginTransaction();
		}

		public void Commit(string name)
		{
			if (transaction == null)
				throw new InvalidOperationException("The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
			transaction.Commit();
			transaction.Dispose();
			transaction = null;
		}

		public void Rollback(string name)
		{
			if (transaction == null)
				throw new InvalidOperationException("The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
			transaction.Rollback();
			transaction.Dispose();
			transaction = null;
		}

		public void Reset()
		{
			if (transaction != null)
				Rollback("");
		}

		public void Dispose()
		{
			Reset();
			connection.Dispose();
		}
	}
}
