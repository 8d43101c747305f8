// Stand-in for Microsoft.ApplicationBlocks.Data.SqlHelper: the overloads 002_RALTEZA calls, over System.Data.SqlClient.
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace Microsoft.ApplicationBlocks.Data
{
	/// <summary>
	/// Static helpers that run one command on a new connection (opened and closed here) or on the
	/// connection of a given transaction. A procedure name with values runs as the text
	/// "EXEC name @p0, @p1, ..." with the values bound by position (null is sent as DBNull).
	/// </summary>
	public sealed class SqlHelper
	{
		private SqlHelper()
		{
		}

		#region ExecuteNonQuery
		public static int ExecuteNonQuery(string connectionString, CommandType commandType, string commandText)
		{
			return ExecuteNonQuery(connectionString, commandType, commandText, (SqlParameter[])null);
		}

		public static int ExecuteNonQuery(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			using (SqlConnection connection = new SqlConnection(connectionString))
			{
				connection.Open();
				using (SqlCommand cmd = PrepareCommand(connection, null, commandType, commandText, commandParameters))
				{
					return cmd.ExecuteNonQuery();
				}
			}
		}

		public static int ExecuteNonQuery(string connectionString, string spName, params object[] parameterValues)
		{
			return ExecuteNonQuery(connectionString, CommandType.Text, ExecText(spName, parameterValues), ValueParameters(parameterValues));
		}

		public static int ExecuteNonQuery(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			using (SqlCommand cmd = PrepareCommand(transaction.Connection, transaction, commandType, commandText, commandParameters))
			{
				return cmd.ExecuteNonQuery();
			}
		}

		public static int ExecuteNonQuery(SqlTransaction transaction, string spName, params object[] parameterValues)
		{
			return ExecuteNonQuery(transaction, CommandType.Text, ExecText(spName, parameterValues), ValueParameters(parameterValues));
		}
		#endregion

		#region ExecuteDataset
		public static DataSet ExecuteDataset(string connectionString, CommandType commandType, string commandText)
		{
			return ExecuteDataset(connectionString, commandType, commandText, (SqlParameter[])null);
		}

		public static DataSet ExecuteDataset(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			using (SqlConnection connection = new SqlConnection(connectionString))
			{
				connection.Open();
				return Fill(PrepareCommand(connection, null, commandType, commandText, commandParameters));
			}
		}

		public static DataSet ExecuteDataset(string connectionString, string spName, params object[] parameterValues)
		{
			return ExecuteDataset(connectionString, CommandType.Text, ExecText(spName, parameterValues), ValueParameters(parameterValues));
		}

		public static DataSet ExecuteDataset(SqlTransaction transaction, string spName, params object[] parameterValues)
		{
			return Fill(PrepareCommand(transaction.Connection, transaction, CommandType.Text, ExecText(spName, parameterValues), ValueParameters(parameterValues)));
		}
		#endregion

		#region ExecuteReader
		/// <summary>
		/// The connection stays open for the reader and closes when the reader is closed.
		/// </summary>
		public static SqlDataReader ExecuteReader(string connectionString, CommandType commandType, string commandText)
		{
			SqlConnection connection = new SqlConnection(connectionString);
			try
			{
				connection.Open();
				SqlCommand cmd = PrepareCommand(connection, null, commandType, commandText, null);
				return cmd.ExecuteReader(CommandBehavior.CloseConnection);
			}
			catch
			{
				connection.Close();
				throw;
			}
		}
		#endregion

		#region ExecuteScalar
		public static object ExecuteScalar(string connectionString, CommandType commandType, string commandText)
		{
			return ExecuteScalar(connectionString, commandType, commandText, (SqlParameter[])null);
		}

		public static object ExecuteScalar(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			using (SqlConnection connection = new SqlConnection(connectionString))
			{
				connection.Open();
				using (SqlCommand cmd = PrepareCommand(connection, null, commandType, commandText, commandParameters))
				{
					return cmd.ExecuteScalar();
				}
			}
		}

		public static object ExecuteScalar(string connectionString, string spName, params object[] parameterValues)
		{
			return ExecuteScalar(connectionString, CommandType.Text, ExecText(spName, parameterValues), ValueParameters(parameterValues));
		}

		public static object ExecuteScalar(SqlTransaction transaction, string spName, params object[] parameterValues)
		{
			using (SqlCommand cmd = PrepareCommand(transaction.Connection, transaction, CommandType.Text, ExecText(spName, parameterValues), ValueParameters(parameterValues)))
			{
				return cmd.ExecuteScalar();
			}
		}
		#endregion

		#region private utility methods
		/// <summary>
		/// "EXEC name" followed by one placeholder per value: @p0, @p1, ...
		/// </summary>
		private static string ExecText(string spName, object[] parameterValues)
		{
			StringBuilder sb = new StringBuilder("EXEC ");
			sb.Append(spName);
			int count = parameterValues == null ? 0 : parameterValues.Length;
			for (int i = 0; i < count; i++)
			{
				sb.Append(i == 0 ? " " : ", ");
				sb.Append("@p").Append(i);
			}
			return sb.ToString();
		}

		/// <summary>
		/// One parameter per value, named @p0, @p1, ...; the SQL type follows the value's type.
		/// </summary>
		private static SqlParameter[] ValueParameters(object[] parameterValues)
		{
			int count = parameterValues == null ? 0 : parameterValues.Length;
			SqlParameter[] parameters = new SqlParameter[count];
			for (int i = 0; i < count; i++)
			{
				parameters[i] = new SqlParameter("@p" + i, parameterValues[i] ?? DBNull.Value);
			}
			return parameters;
		}

		private static SqlCommand PrepareCommand(SqlConnection connection, SqlTransaction transaction, CommandType commandType, string commandText, SqlParameter[] commandParameters)
		{
			SqlCommand cmd = new SqlCommand(commandText, connection);
			cmd.CommandType = commandType;
			if (transaction != null)
			{
				cmd.Transaction = transaction;
			}
			if (commandParameters != null)
			{
				foreach (SqlParameter p in commandParameters)
				{
					if (p == null)
					{
						continue;
					}
					// A parameter left without a value is sent as NULL.
					if (p.Value == null && (p.Direction == ParameterDirection.Input || p.Direction == ParameterDirection.InputOutput))
					{
						p.Value = DBNull.Value;
					}
					cmd.Parameters.Add(p);
				}
			}
			return cmd;
		}

		/// <summary>
		/// Fills a new DataSet with every result set of the command (tables "Table", "Table1", ...).
		/// The parameters are detached afterwards so the caller may reuse them.
		/// </summary>
		private static DataSet Fill(SqlCommand cmd)
		{
			using (cmd)
			using (SqlDataAdapter da = new SqlDataAdapter(cmd))
			{
				DataSet ds = new DataSet();
				da.Fill(ds);
				cmd.Parameters.Clear();
				return ds;
			}
		}
		#endregion
	}
}
