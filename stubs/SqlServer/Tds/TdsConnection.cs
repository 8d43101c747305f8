// Stand-in for the SQL Server database server: one client connection speaking TDS 7.4 (MS-TDS): PRELOGIN, LOGIN7,
// SQL batches, RPC requests and transaction manager requests, each answered from the engine's session.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn.Tds
{
	internal sealed class TdsConnection
	{
		const byte SqlBatch = 1, Rpc = 3, Reply = 4, Attention = 6, TransactionManager = 14, Login7 = 16, PreLogin = 18;
		const byte StatusEndOfMessage = 0x01, StatusResetConnection = 0x08;

		readonly TcpClient client;
		readonly NetworkStream stream;
		readonly IEngine engine;
		readonly int id;
		ISession session;
		int packetSize = 4096;
		bool inTransaction;
		long descriptor;
		string request = "";

		public TdsConnection(TcpClient client, IEngine engine, int id)
		{
			this.client = client;
			this.engine = engine;
			this.id = id;
			client.NoDelay = true;
			stream = client.GetStream();
		}

		public void Run()
		{
			try
			{
				byte type, status;
				byte[] payload;
				if (!ReadMessage(out type, out status, out payload))
					return;
				if (type == PreLogin)
				{
					Send(PreLoginResponse());
					if (!ReadMessage(out type, out status, out payload))
						return;
				}
				if (type != Login7 || !Login(payload))
					return;
				while (ReadMessage(out type, out status, out payload))
				{
					var writer = new ResponseWriter(LogError);
					if ((status & StatusResetConnection) != 0)
					{
						session.Reset();
						inTransaction = session.InTransaction;
					}
					if (type == Attention)
						writer.Attention();
					else
						Execute(type, payload, writer);
					Send(writer.ToArray());
				}
			}
			catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException)
			{
			}
			catch (Exception e)
			{
				Console.WriteLine("conn {0}: closed on {1}", id, e);
			}
			finally
			{
				if (session != null)
					session.Dispose();
				client.Close();
			}
		}

		void Execute(byte type, byte[] payload, ResponseWriter writer)
		{
			var reader = new RequestReader(payload);
			try
			{
				reader.SkipAllHeaders();
				switch (type)
				{
					case SqlBatch:
						string sql = reader.RestAsText();
						request = sql;
						session.ExecuteBatch(sql, writer);
						break;
					case Rpc:
						while (!reader.AtEnd)
							ExecuteRpc(reader, writer);
						return;
					case TransactionManager:
						ExecuteTransactionRequest(reader, writer);
						break;
					default:
						throw new InvalidDataException("The stand-in does not take requests of type " + type + ".");
				}
			}
			catch (Exception e)
			{
				// Every failure is reported as error 50000, severity 16, state 1, whatever its
				// cause, where SQL Server gives the matching system error number.
				writer.Error(50000, 16, e.Message, 1);
			}
			TransactionChanges(writer);
			writer.FinishBatch();
		}

		/// <summary>One call of an RPC request: the procedure's name or id, option flags, the parameters, a batch separator.</summary>
		void ExecuteRpc(RequestReader reader, ResponseWriter writer)
		{
			var parameters = new List<Parameter>();
			writer.StartRpc(parameters);
			bool read = false;
			try
			{
				ushort nameLength = reader.UShort();
				string procedure;
				if (nameLength == 0xFFFF)
				{
					ushort procedureId = reader.UShort();
					// Only procedure id 10 gets its name; SQL Server also takes other ids, such as
					// those of sp_prepare and sp_execute, which here reach the session under a
					// name like sp_procid11.
					procedure = procedureId == 10 ? "sp_executesql" : "sp_procid" + procedureId;
				}
				else
					procedure = reader.Unicode(nameLength);
				reader.UShort();
				while (!reader.AtEnd && reader.Peek() != 0xFF && reader.Peek() != 0xFE && reader.Peek() != 0x80)
					parameters.Add(reader.Parameter());
				if (!reader.AtEnd)
					reader.Byte();
				read = true;
				request = Describe(procedure, parameters);
				session.ExecuteRpc(procedure, parameters, writer);
			}
			catch (Exception e)
			{
				writer.Error(50000, 16, e.Message, 1);
				if (!read)
					reader.SkipToEnd();
			}
			TransactionChanges(writer);
			writer.FinishRpc(reader.AtEnd);
		}

		void ExecuteTransactionRequest(RequestReader reader, ResponseWriter writer)
		{
			ushort kind = reader.UShort();
			switch (kind)
			{
				case 5:
					byte level = reader.Byte();
					string name = TransactionName(reader);
					request = "begin transaction " + name;
					// Level 0, with which a TDS client asks to keep the session's isolation level,
					// starts a read committed transaction here instead, as does any level past the
					// table.
					session.BeginTransaction(IsolationLevels[level < IsolationLevels.Length ? level : 0], name);
					break;
				case 7:
					name = TransactionName(reader);
					request = "commit transaction " + name;
					session.Commit(name);
					break;
				case 8:
					name = TransactionName(reader);
					request = "rollback transaction " + name;
					session.Rollback(name);
					break;
				// Only the request text is recorded: no savepoint is made in the session, unlike
				// SQL Server.
				case 9:
					request = "save transaction " + TransactionName(reader);
					break;
				default:
					throw new InvalidDataException("The stand-in does not take transaction manager requests of type " + kind + ".");
			}
		}

		static readonly IsolationLevel[] IsolationLevels =
		{
			IsolationLevel.ReadCommitted, IsolationLevel.ReadUncommitted, IsolationLevel.ReadCommitted,
			IsolationLevel.RepeatableRead, IsolationLevel.Serializable, IsolationLevel.Snapshot
		};

		static string TransactionName(RequestReader reader)
		{
			return reader.Unicode(reader.Byte() / 2);
		}

		/// <summary>ENVCHANGE begin/commit/rollback when the request opened or ended the session's transaction.</summary>
		void TransactionChanges(ResponseWriter writer)
		{
			bool now = session.InTransaction;
			if (now && !inTransaction)
			{
				descriptor++;
				writer.EnvChange(8, BitConverter.GetBytes(descriptor), new byte[0]);
			}
			else if (!now && inTransaction)
				writer.EnvChange((byte)(writer.Failed || request.StartsWith("rollback ", StringComparison.Ordinal) ? 10 : 9),
					new byte[0], BitConverter.GetBytes(descriptor));
			inTransaction = now;
		}

		void LogError(int number, string message)
		{
			string text = request.Length > 300 ? request.Substring(0, 300) + "..." : request;
			Console.WriteLine("conn {0}: error {1}: {2} [in: {3}]", id, number, message, text.Replace("\r", " ").Replace("\n", " "));
		}

		static string Describe(string procedure, List<Parameter> parameters)
		{
			var text = new StringBuilder(procedure);
			foreach (Parameter parameter in parameters)
			{
				object value = parameter.Value;
				text.Append(text.Length == procedure.Length ? " " : ", ").Append(parameter.Name).Append(parameter.Name == "" ? "" : "=")
					.Append(value is DBNull ? "NULL" : value is string ? "'" + value + "'" : value is byte[] ? "0x(" + ((byte[])value).Length + " bytes)"
						: Convert.ToString(value, CultureInfo.InvariantCulture))
					.Append(' ').Append(parameter.Type.TypeName).Append(parameter.IsOutput ? " output" : "");
			}
			return text.ToString();
		}

		// Login

		byte[] PreLoginResponse()
		{
			// VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS (off); then their data.
			byte[] options = { 0, 1, 2, 3, 4 };
			byte[][] values = { new byte[] { 12, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
			var response = new MemoryStream();
			int offset = options.Length * 5 + 1;
			for (int i = 0; i < options.Length; i++)
			{
				response.WriteByte(options[i]);
				response.WriteByte((byte)(offset >> 8));
				response.WriteByte((byte)offset);
				response.WriteByte(0);
				response.WriteByte((byte)values[i].Length);
				offset += values[i].Length;
			}
			response.WriteByte(0xFF);
			foreach (byte[] value in values)
				response.Write(value, 0, value.Length);
			return response.ToArray();
		}

		bool Login(byte[] login)
		{
			int requestedPacketSize = BitConverter.ToInt32(login, 8);
			// The password is never read and the user name is only logged, unlike SQL Server,
			// which authenticates the login before opening the database.
			string user = LoginString(login, 40), application = LoginString(login, 48), database = LoginString(login, 68);
			if (database == "")
				database = "master";
			var writer = new ResponseWriter(LogError);
			request = "login " + user + " to " + database;
			Console.WriteLine("conn {0}: {1} login '{2}' catalog {3} ({4})", id, client.Client.RemoteEndPoint, user, database, application);
			try
			{
				session = engine.Open(database);
			}
			catch (Exception e)
			{
				writer.Error(4060, 11, "Cannot open database \"" + database + "\" requested by the login. " + e.Message, 1);
				writer.FinishBatch();
				Send(writer.ToArray());
				return false;
			}
			int newPacketSize = requestedPacketSize >= 512 && requestedPacketSize <= 32767 ? requestedPacketSize : 4096;
			writer.EnvChange(1, session.Database, "master");
			writer.EnvChange(7, ResponseWriter.Collation, new byte[0]);
			writer.EnvChange(2, "us_english", "");
			writer.LoginAck();
			writer.EnvChange(4, newPacketSize.ToString(CultureInfo.InvariantCulture), packetSize.ToString(CultureInfo.InvariantCulture));
			writer.FinishBatch();
			Send(writer.ToArray());
			packetSize = newPacketSize;
			inTransaction = session.InTransaction;
			return true;
		}

		static string LoginString(byte[] login, int field)
		{
			int offset = BitConverter.ToUInt16(login, field), length = BitConverter.ToUInt16(login, field + 2);
			return Encoding.Unicode.GetString(login, offset, length * 2);
		}

		// Packets

		bool ReadMessage(out byte type, out byte status, out byte[] payload)
		{
			var message = new MemoryStream();
			byte[] header = new byte[8];
			type = 0;
			status = 0;
			payload = null;
			while (true)
			{
				if (!ReadFully(header))
					return false;
				type = header[0];
				status |= header[1];
				byte[] body = new byte[((header[2] << 8) | header[3]) - 8];
				if (!ReadFully(body))
					return false;
				message.Write(body, 0, body.Length);
				if ((header[1] & StatusEndOfMessage) != 0)
					break;
			}
			payload = message.ToArray();
			return true;
		}

		bool ReadFully(byte[] buffer)
		{
			int done = 0;
			while (done < buffer.Length)
			{
				int n = stream.Read(buffer, done, buffer.Length - done);
				if (n == 0)
					return false;
				done += n;
			}
			return true;
		}

		/// <summary>A reply split into packets of the negotiated size.</summary>
		void Send(byte[] data)
		{
			var packets = new MemoryStream();
			int offset = 0;
			byte packetId = 1;
			do
			{
				int count = Math.Min(packetSize - 8, data.Length - offset), length = count + 8, spid = 50 + id;
				packets.WriteByte(Reply);
				packets.WriteByte(offset + count == data.Length ? StatusEndOfMessage : (byte)0);
				packets.WriteByte((byte)(length >> 8));
				packets.WriteByte((byte)length);
				packets.WriteByte((byte)(spid >> 8));
				packets.WriteByte((byte)spid);
				packets.WriteByte(packetId++);
				packets.WriteByte(0);
				packets.Write(data, offset, count);
				offset += count;
			}
			while (offset < data.Length);
			stream.Write(packets.GetBuffer(), 0, (int)packets.Length);
		}
	}
}
