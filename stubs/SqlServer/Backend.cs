// Stand-in for the SQL Server database server: the seam between the TDS front end (Tds/) and the engine that runs
// the statements. The front end reads requests off the wire and hands them to an ISession; the session answers
// through an IResultSink, which the front end turns into TDS tokens.
using System;
using System.Collections.Generic;
using System.Data;

namespace SqlServerStandIn
{
	/// <summary>A column of a result set, or a parameter's type: the T-SQL type as declared.</summary>
	public sealed class ColumnInfo
	{
		public string Name = "";
		/// <summary>int, smallint, bigint, bit, decimal, money, float, datetime, nvarchar, varbinary (lower case).</summary>
		public string TypeName = "nvarchar";
		/// <summary>Length in characters or bytes; -1 for max.</summary>
		public int Length = -1;
		public byte Precision = 18;
		public byte Scale = 0;
		public bool Nullable = true;
	}

	/// <summary>A parameter of an RPC request; Value is a CLR value (int, short, long, bool, decimal, double, DateTime,
	/// string, byte[]) or DBNull.Value.</summary>
	public sealed class Parameter
	{
		public string Name = "";          // with its leading @, or "" when passed by position
		public ColumnInfo Type = new ColumnInfo();
		public object Value = DBNull.Value;
		public bool IsOutput;
	}

	/// <summary>Receives what a request produces, in order.</summary>
	public interface IResultSink
	{
		/// <summary>One result set; rows hold CLR values as for Parameter.Value. A Done call follows it.</summary>
		void Rows(IReadOnlyList<ColumnInfo> columns, IEnumerable<object[]> rows);
		/// <summary>A statement finished; rowCount -1 when no count is sent (SET NOCOUNT ON, DDL).</summary>
		void Done(long rowCount);
		/// <summary>The return status of a procedure called by RPC.</summary>
		void ReturnStatus(int status);
		/// <summary>An output parameter's value after an RPC.</summary>
		void OutputParameter(Parameter parameter);
		/// <summary>A failed statement; the request stops there, the connection stays usable.</summary>
		void Error(int number, int severity, string message, int line);
	}

	/// <summary>One connection's view of one catalog.</summary>
	public interface ISession : IDisposable
	{
		string Database { get; }
		void ExecuteBatch(string sql, IResultSink sink);
		/// <summary>A procedure called by name; "sp_executesql" takes the statement, the declaration and the values.</summary>
		void ExecuteRpc(string procedure, IList<Parameter> parameters, IResultSink sink);
		void BeginTransaction(IsolationLevel level, string name);
		void Commit(string name);
		void Rollback(string name);
		bool InTransaction { get; }
		/// <summary>The reset-connection flag of a pooled connection: roll back and clear session state.</summary>
		void Reset();
	}

	/// <summary>Opens sessions; creates a catalog's file from the schema scripts the first time it is named.</summary>
	public interface IEngine
	{
		ISession Open(string database);
	}
}
