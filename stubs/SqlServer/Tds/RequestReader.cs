// Stand-in for the SQL Server database server: reads the fields of a TDS request (MS-TDS 2.2.6), RPC parameters included.
using System;
using System.Data.SqlTypes;
using System.IO;
using System.Text;

namespace SqlServerStandIn.Tds
{
	internal sealed class RequestReader
	{
		static readonly DateTime SqlEpoch = new DateTime(1900, 1, 1);
		readonly byte[] data;
		public int Position;

		public RequestReader(byte[] data)
		{
			this.data = data;
		}

		public bool AtEnd
		{
			get { return Position >= data.Length; }
		}

		public byte Peek()
		{
			return data[Position];
		}

		public byte Byte()
		{
			Need(1);
			return data[Position++];
		}

		public ushort UShort()
		{
			Need(2);
			Position += 2;
			return BitConverter.ToUInt16(data, Position - 2);
		}

		public int Int()
		{
			Need(4);
			Position += 4;
			return BitConverter.ToInt32(data, Position - 4);
		}

		public long Long()
		{
			Need(8);
			Position += 8;
			return BitConverter.ToInt64(data, Position - 8);
		}

		public byte[] Bytes(int count)
		{
			Need(count);
			byte[] bytes = new byte[count];
			Buffer.BlockCopy(data, Position, bytes, 0, count);
			Position += count;
			return bytes;
		}

		public string Unicode(int characters)
		{
			return Encoding.Unicode.GetString(Bytes(characters * 2));
		}

		public string BVarChar()
		{
			return Unicode(Byte());
		}

		/// <summary>The rest of the request as text (a SQL batch).</summary>
		public string RestAsText()
		{
			return Encoding.Unicode.GetString(Bytes(data.Length - Position));
		}

		/// <summary>ALL_HEADERS (transaction descriptor, notifications): skipped.</summary>
		public void SkipAllHeaders()
		{
			int total = BitConverter.ToInt32(data, Position);
			// The headers are skipped unread, so a transaction descriptor sent by the client has
			// no effect here, unlike SQL Server, which runs the request in that transaction.
			Position += total;
		}

		public void SkipToEnd()
		{
			Position = data.Length;
		}

		void Need(int count)
		{
			if (count < 0 || Position + count > data.Length)
				throw new InvalidDataException("The request ends too soon.");
		}

		/// <summary>One RPC parameter: name, status, TYPE_INFO and value.</summary>
		public Parameter Parameter()
		{
			var parameter = new Parameter();
			parameter.Name = BVarChar();
			parameter.IsOutput = (Byte() & 1) != 0;
			ColumnInfo type = parameter.Type;
			type.Name = parameter.Name;
			byte token = Byte();
			int length;
			switch (token)
			{
				case 0x26: // INTN
					length = Byte();
					type.TypeName = length == 1 ? "tinyint" : length == 2 ? "smallint" : length == 4 ? "int" : "bigint";
					length = Byte();
					parameter.Value = length == 0 ? DBNull.Value : length == 1 ? Byte() : length == 2 ? (short)UShort()
						: length == 4 ? Int() : (object)Long();
					break;
				case 0x68: // BITN
					Byte();
					type.TypeName = "bit";
					parameter.Value = Byte() == 0 ? DBNull.Value : (object)(Byte() != 0);
					break;
				case 0x6A: // DECIMALN
				case 0x6C: // NUMERICN
					Byte();
					type.TypeName = "decimal";
					type.Precision = Byte();
					type.Scale = Byte();
					length = Byte();
					if (length == 0)
						break;
					bool positive = Byte() == 1;
					int[] parts = new int[4];
					for (int i = 0; i < (length - 1) / 4; i++)
						parts[i] = Int();
					parameter.Value = new SqlDecimal(type.Precision, type.Scale, positive, parts).Value;
					break;
				case 0x6E: // MONEYN
					type.TypeName = Byte() == 4 ? "smallmoney" : "money";
					length = Byte();
					if (length == 4)
						parameter.Value = Int() / 10000m;
					else if (length == 8)
					{
						long high = Int();
						parameter.Value = ((high << 32) | (uint)Int()) / 10000m;
					}
					break;
				case 0x6D: // FLTN
					type.TypeName = Byte() == 4 ? "real" : "float";
					length = Byte();
					if (length == 4)
						parameter.Value = BitConverter.Int32BitsToSingle(Int());
					else if (length == 8)
						parameter.Value = BitConverter.Int64BitsToDouble(Long());
					break;
				case 0x6F: // DATETIMN
					type.TypeName = Byte() == 4 ? "smalldatetime" : "datetime";
					length = Byte();
					if (length == 4)
					{
						int days = UShort();
						parameter.Value = SqlEpoch.AddDays(days).AddMinutes(UShort());
					}
					else if (length == 8)
					{
						int days = Int();
						parameter.Value = SqlEpoch.AddDays(days).AddTicks((long)Math.Round((uint)Int() * (double)TimeSpan.TicksPerSecond / 300));
					}
					break;
				case 0x24: // GUIDN
					Byte();
					type.TypeName = "uniqueidentifier";
					length = Byte();
					if (length == 16)
						parameter.Value = new Guid(Bytes(16));
					break;
				case 0xE7: // NVARCHAR
				case 0xEF: // NCHAR
				case 0xA7: // BIGVARCHAR
				case 0xAF: // BIGCHAR
				case 0xA5: // BIGVARBINARY
				case 0xAD: // BIGBINARY
					bool unicode = token == 0xE7 || token == 0xEF, binary = token == 0xA5 || token == 0xAD;
					type.TypeName = token == 0xE7 ? "nvarchar" : token == 0xEF ? "nchar" : token == 0xA7 ? "varchar"
						: token == 0xAF ? "char" : token == 0xA5 ? "varbinary" : "binary";
					int maximum = UShort();
					type.Length = maximum == 0xFFFF ? -1 : unicode ? maximum / 2 : maximum;
					if (!binary)
						Bytes(5);
					byte[] bytes = maximum == 0xFFFF ? PartiallyLengthPrefixed() : Sized(UShort(), 0xFFFF);
					if (bytes != null)
						parameter.Value = binary ? bytes : unicode ? Encoding.Unicode.GetString(bytes) : (object)Encoding.Latin1.GetString(bytes);
					break;
				case 0x63: // NTEXT
				case 0x23: // TEXT
				case 0x22: // IMAGE
					type.TypeName = token == 0x63 ? "ntext" : token == 0x23 ? "text" : "image";
					Int();
					if (token != 0x22)
						Bytes(5);
					byte[] text = Sized(Int(), -1);
					if (text != null)
						parameter.Value = token == 0x22 ? text : token == 0x63 ? Encoding.Unicode.GetString(text) : (object)Encoding.Latin1.GetString(text);
					break;
				default:
					// Parameter types such as date, time, datetime2, datetimeoffset, xml and
					// table-valued parameters end here with an error, though SQL Server accepts
					// them.
					throw new InvalidDataException("Parameter " + parameter.Name + " has a type the stand-in does not take (0x" + token.ToString("X2") + ").");
			}
			return parameter;
		}

		byte[] Sized(int length, int nullLength)
		{
			return length == nullLength ? null : Bytes(length);
		}

		/// <summary>A PLP value (max types): total length, then chunks up to a zero-length one.</summary>
		byte[] PartiallyLengthPrefixed()
		{
			if (Long() == -1)
				return null;
			var value = new MemoryStream();
			for (int chunk = Int(); chunk != 0; chunk = Int())
				value.Write(Bytes(chunk), 0, chunk);
			return value.ToArray();
		}
	}
}
