// Stand-in for the SQL Server database server: the tokens of one TDS response (MS-TDS 2.2.7), gathered in memory.
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Globalization;
using System.IO;
using System.Text;

namespace SqlServerStandIn.Tds
{
	internal sealed class ResponseWriter : IResultSink
	{
		const byte ColMetadata = 0x81, Row = 0xD1, Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
		const byte ReturnStatusToken = 0x79, ReturnValue = 0xAC, ErrorToken = 0xAA, EnvChangeToken = 0xE3, LoginAckToken = 0xAD;
		const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20, SelectCommand = 0xC1;
		/// <summary>SQL_Latin1_General_CP1_CI_AS.</summary>
		internal static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
		static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
		static readonly DateTime SqlEpoch = new DateTime(1900, 1, 1);

		readonly MemoryStream buffer = new MemoryStream();
		readonly BinaryWriter w;
		readonly Action<int, string> logError;
		IList<Parameter> rpcParameters;
		bool pending, afterRows;
		ushort pendingStatus, pendingCommand;
		long pendingCount;

		public bool Failed;
		bool returnStatusSent;

		public ResponseWriter(Action<int, string> logError)
		{
			w = new BinaryWriter(buffer, Encoding.Unicode);
			this.logError = logError;
		}

		public byte[] ToArray()
		{
			return buffer.ToArray();
		}

		// IResultSink

		public void Rows(IReadOnlyList<ColumnInfo> columns, IEnumerable<object[]> rows)
		{
			if (columns.Count == 0)
				return;
			FlushPending(true);
			w.Write(ColMetadata);
			w.Write((ushort)columns.Count);
			foreach (ColumnInfo column in columns)
			{
				w.Write(0u);
				w.Write((ushort)(column.Nullable ? 1 : 0));
				WriteTypeInfo(column);
				WriteBVarChar(column.Name);
			}
			long rowStart = buffer.Position;
			try
			{
				foreach (object[] row in rows)
				{
					w.Write(Row);
					for (int i = 0; i < columns.Count; i++)
						WriteValue(columns[i], i < row.Length ? row[i] : null);
					rowStart = buffer.Position;
				}
			}
			catch
			{
				// Drop a half-written row; the error token follows the rows already sent.
				buffer.SetLength(rowStart);
				buffer.Position = rowStart;
				throw;
			}
			afterRows = true;
		}

		void IResultSink.Done(long rowCount)
		{
			FlushPending(true);
			pending = true;
			pendingStatus = rowCount >= 0 ? DoneCount : (ushort)0;
			pendingCount = Math.Max(rowCount, 0);
			pendingCommand = afterRows ? SelectCommand : (ushort)0;
			afterRows = false;
		}

		public void ReturnStatus(int status)
		{
			FlushPending(true);
			w.Write(ReturnStatusToken);
			w.Write(status);
			returnStatusSent = true;
		}

		public void OutputParameter(Parameter parameter)
		{
			FlushPending(true);
			int ordinal = 0;
			if (rpcParameters != null)
				for (int i = 0; i < rpcParameters.Count; i++)
					if (string.Equals(rpcParameters[i].Name, parameter.Name, StringComparison.OrdinalIgnoreCase))
						ordinal = i;
			w.Write(ReturnValue);
			w.Write((ushort)ordinal);
			WriteBVarChar(parameter.Name);
			w.Write((byte)1);
			w.Write(0u);
			w.Write((ushort)1);
			WriteTypeInfo(parameter.Type);
			WriteValue(parameter.Type, parameter.Value);
		}

		public void Error(int number, int severity, string message, int line)
		{
			FlushPending(true);
			afterRows = false;
			var token = new MemoryStream();
			var t = new BinaryWriter(token, Encoding.Unicode);
			t.Write(number);
			t.Write((byte)1);
			t.Write((byte)severity);
			t.Write((ushort)message.Length);
			t.Write(Encoding.Unicode.GetBytes(message));
			// The server name field is a fixed text and the procedure name is always empty, where
			// SQL Server fills in its own server name and the name of the procedure that raised
			// the error.
			WriteBVarChar(t, "STANDIN");
			WriteBVarChar(t, "");
			t.Write(line);
			w.Write(ErrorToken);
			w.Write((ushort)token.Length);
			w.Write(token.ToArray());
			if (severity > 10)
			{
				Failed = true;
				pending = true;
				pendingStatus = DoneError;
				pendingCount = 0;
				pendingCommand = 0;
			}
			logError(number, message);
		}

		// Request framing

		/// <summary>A SQL batch or a transaction manager request ends with a final DONE.</summary>
		public void FinishBatch()
		{
			if (!pending)
			{
				pending = true;
				pendingStatus = Failed ? DoneError : (ushort)0;
				pendingCount = 0;
				pendingCommand = 0;
			}
			FlushPending(false);
		}

		public void StartRpc(IList<Parameter> parameters)
		{
			rpcParameters = parameters;
			Failed = false;
			returnStatusSent = false;
		}

		/// <summary>An RPC's statements end in DONEINPROC, the call in DONEPROC (final for the last call).</summary>
		public void FinishRpc(bool last)
		{
			FlushPending(true);
			if (!Failed && !returnStatusSent)
				ReturnStatus(0);
			WriteDone(DoneProc, (ushort)((last ? 0 : DoneMore) | (Failed ? DoneError : 0)), 0, 0);
		}

		public void Attention()
		{
			WriteDone(Done, DoneAttention, 0, 0);
		}

		void FlushPending(bool more)
		{
			if (!pending)
				return;
			pending = false;
			WriteDone(rpcParameters != null ? DoneInProc : Done, (ushort)(pendingStatus | (more ? DoneMore : 0)), pendingCommand, pendingCount);
		}

		void WriteDone(byte token, ushort status, ushort command, long count)
		{
			w.Write(token);
			w.Write(status);
			w.Write(command);
			w.Write(count);
		}

		// Login and environment

		public void LoginAck()
		{
			byte[] name = Encoding.Unicode.GetBytes("SQL Server stand-in");
			w.Write(LoginAckToken);
			w.Write((ushort)(1 + 4 + 1 + name.Length + 4));
			w.Write((byte)1);
			w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
			w.Write((byte)(name.Length / 2));
			w.Write(name);
			w.Write(new byte[] { 12, 0, 0x07, 0xD0 });
		}

		public void EnvChange(byte type, string newValue, string oldValue)
		{
			w.Write(EnvChangeToken);
			w.Write((ushort)(3 + 2 * (newValue.Length + oldValue.Length)));
			w.Write(type);
			WriteBVarChar(newValue);
			WriteBVarChar(oldValue);
		}

		public void EnvChange(byte type, byte[] newValue, byte[] oldValue)
		{
			w.Write(EnvChangeToken);
			w.Write((ushort)(3 + newValue.Length + oldValue.Length));
			w.Write(type);
			w.Write((byte)newValue.Length);
			w.Write(newValue);
			w.Write((byte)oldValue.Length);
			w.Write(oldValue);
		}

		// Types and values

		void WriteBVarChar(string s)
		{
			WriteBVarChar(w, s);
		}

		static void WriteBVarChar(BinaryWriter writer, string s)
		{
			writer.Write((byte)s.Length);
			writer.Write(Encoding.Unicode.GetBytes(s));
		}

		/// <summary>The wire type of a column: every string type goes as nvarchar, every binary type as varbinary.</summary>
		static string Kind(ColumnInfo column)
		{
			switch (column.TypeName)
			{
				case "tinyint": case "smallint": case "int": case "bigint": case "bit": case "money": case "smallmoney":
				case "float": case "real": case "uniqueidentifier":
					return column.TypeName;
				case "decimal": case "numeric":
					return "decimal";
				// date, smalldatetime and datetime2 columns all go out as 8-byte datetime here,
				// whereas SQL Server sends date and datetime2 with their own type tokens and
				// smalldatetime as a 4-byte value.
				case "datetime": case "smalldatetime": case "date": case "datetime2":
					return "datetime";
				case "varbinary": case "binary": case "image": case "timestamp": case "rowversion":
					return "varbinary";
				// varchar, char, text and any type not listed go out as nvarchar here, where SQL
				// Server sends varchar and char as non-Unicode types with their collation.
				default:
					return "nvarchar";
			}
		}

		static bool IsMax(ColumnInfo column, string kind)
		{
			return column.Length <= 0 || column.Length > (kind == "nvarchar" ? 4000 : 8000) || column.TypeName == "text"
				|| column.TypeName == "ntext" || column.TypeName == "image";
		}

		void WriteTypeInfo(ColumnInfo column)
		{
			string kind = Kind(column);
			switch (kind)
			{
				case "tinyint": w.Write((byte)0x26); w.Write((byte)1); break;
				case "smallint": w.Write((byte)0x26); w.Write((byte)2); break;
				case "int": w.Write((byte)0x26); w.Write((byte)4); break;
				case "bigint": w.Write((byte)0x26); w.Write((byte)8); break;
				case "bit": w.Write((byte)0x68); w.Write((byte)1); break;
				// smallmoney is written as 8-byte money, so the client sees the column as money,
				// whereas SQL Server sends smallmoney with length 4.
				case "money": case "smallmoney": w.Write((byte)0x6E); w.Write((byte)8); break;
				case "float": w.Write((byte)0x6D); w.Write((byte)8); break;
				case "real": w.Write((byte)0x6D); w.Write((byte)4); break;
				case "uniqueidentifier": w.Write((byte)0x24); w.Write((byte)16); break;
				case "datetime": w.Write((byte)0x6F); w.Write((byte)8); break;
				case "decimal":
					w.Write((byte)0x6A);
					// Decimals always use the 17-byte form whatever the precision, whereas SQL
					// Server sizes the value at 5, 9, 13 or 17 bytes by precision.
					w.Write((byte)17);
					w.Write(column.Precision);
					w.Write(column.Scale);
					break;
				case "varbinary":
					w.Write((byte)0xA5);
					w.Write(IsMax(column, kind) ? (ushort)0xFFFF : (ushort)column.Length);
					break;
				default:
					w.Write((byte)0xE7);
					w.Write(IsMax(column, kind) ? (ushort)0xFFFF : (ushort)(column.Length * 2));
					w.Write(Collation);
					break;
			}
		}

		void WriteValue(ColumnInfo column, object value)
		{
			string kind = Kind(column);
			bool isNull = value == null || value is DBNull;
			switch (kind)
			{
				case "tinyint": case "smallint": case "int": case "bigint": case "bit": case "money": case "smallmoney":
				case "float": case "real": case "uniqueidentifier": case "datetime": case "decimal":
					if (isNull)
					{
						w.Write((byte)0);
						return;
					}
					break;
				case "varbinary":
				case "nvarchar":
					byte[] bytes = isNull ? null : kind == "varbinary" ? ToBytes(value) : Encoding.Unicode.GetBytes(ToText(value));
					if (IsMax(column, kind))
					{
						if (bytes == null)
							w.Write(ulong.MaxValue);
						else
						{
							w.Write((ulong)bytes.Length);
							if (bytes.Length > 0)
							{
								w.Write(bytes.Length);
								w.Write(bytes);
							}
							w.Write(0);
						}
					}
					else if (bytes == null)
						w.Write((ushort)0xFFFF);
					else
					{
						w.Write((ushort)bytes.Length);
						w.Write(bytes);
					}
					return;
			}
			switch (kind)
			{
				case "tinyint": w.Write((byte)1); w.Write(Convert.ToByte(value, Invariant)); break;
				case "smallint": w.Write((byte)2); w.Write(Convert.ToInt16(value, Invariant)); break;
				case "int": w.Write((byte)4); w.Write(Convert.ToInt32(value, Invariant)); break;
				case "bigint": w.Write((byte)8); w.Write(Convert.ToInt64(value, Invariant)); break;
				case "bit": w.Write((byte)1); w.Write((byte)(ToBool(value) ? 1 : 0)); break;
				case "float": w.Write((byte)8); w.Write(Convert.ToDouble(value, Invariant)); break;
				case "real": w.Write((byte)4); w.Write(Convert.ToSingle(value, Invariant)); break;
				case "uniqueidentifier":
					w.Write((byte)16);
					w.Write(value is Guid ? ((Guid)value).ToByteArray() : new Guid(ToText(value)).ToByteArray());
					break;
				case "money": case "smallmoney":
					long money = (long)decimal.Round(Convert.ToDecimal(value, Invariant) * 10000m);
					w.Write((byte)8);
					w.Write((int)(money >> 32));
					w.Write(unchecked((int)money));
					break;
				case "datetime":
					DateTime date = value is DateTime ? (DateTime)value : Convert.ToDateTime(value, Invariant);
					int days = (date.Date - SqlEpoch).Days;
					long ticks = (long)Math.Round(date.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
					if (ticks >= 24L * 3600 * 300)
					{
						days++;
						ticks = 0;
					}
					w.Write((byte)8);
					w.Write(days);
					w.Write((int)ticks);
					break;
				case "decimal":
					SqlDecimal number = new SqlDecimal(Convert.ToDecimal(value, Invariant));
					number = SqlDecimal.AdjustScale(number, column.Scale - number.Scale, true);
					w.Write((byte)17);
					w.Write((byte)(number.IsPositive ? 1 : 0));
					foreach (int part in number.Data)
						w.Write(part);
					break;
			}
		}

		static bool ToBool(object value)
		{
			string text = value as string;
			if (text != null)
				return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
			return Convert.ToBoolean(value, Invariant);
		}

		static string ToText(object value)
		{
			if (value is DateTime)
				return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.fff", Invariant);
			return Convert.ToString(value, Invariant);
		}

		static byte[] ToBytes(object value)
		{
			byte[] bytes = value as byte[];
			return bytes ?? Encoding.UTF8.GetBytes(ToText(value));
		}
	}
}
