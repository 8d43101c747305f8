// Stand-in for SQL Server's type system on SQLite storage: declared T-SQL types, the values SQLite keeps for them,
// conversions (CAST/CONVERT, implicit), and the T-SQL functions registered on every SQLite connection.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.Data.Sqlite;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn.TSql
{
	/// <summary>A declared T-SQL type: int, decimal(18,2), nvarchar(50), nvarchar(max), ...</summary>
	internal sealed class TType
	{
		public string Name;
		public int Length = -1;
		public byte Precision = 18;
		public byte Scale;

		public static readonly TType Int = new TType { Name = "int" };
		public static readonly TType Bit = new TType { Name = "bit" };
		public static readonly TType BigInt = new TType { Name = "bigint" };
		public static readonly TType Float = new TType { Name = "float" };
		public static readonly TType DateTime = new TType { Name = "datetime" };
		public static readonly TType Text = new TType { Name = "nvarchar", Length = -1 };
		public static readonly TType Identity = new TType { Name = "numeric", Precision = 38 };

		public bool IsString { get { return Name.EndsWith("char") || Name == "text" || Name == "ntext" || Name == "uniqueidentifier" || Name == "sysname"; } }
		public bool IsInteger { get { return Name == "int" || Name == "smallint" || Name == "tinyint" || Name == "bigint" || Name == "bit"; } }
		public bool IsExact { get { return Name == "decimal" || Name == "numeric" || Name == "money" || Name == "smallmoney"; } }
		public bool IsNumeric { get { return IsInteger || IsExact || Name == "float" || Name == "real"; } }
		public bool IsDate { get { return Name == "datetime" || Name == "smalldatetime" || Name == "date" || Name == "datetime2"; } }
		public bool IsBinary { get { return Name == "varbinary" || Name == "binary" || Name == "image"; } }

		/// <summary>The affinity SQLite stores the values with.</summary>
		public string Affinity
		{
			get
			{
				if (IsInteger)
					return "INTEGER";
				if (IsNumeric)
					return "REAL";
				if (IsBinary)
					return "BLOB";
				return "TEXT";
			}
		}

		/// <summary>Rank for the result type of arithmetic (higher wins), as SQL Server's data type precedence.</summary>
		public int Rank
		{
			get
			{
				switch (Name)
				{
					case "datetime": case "smalldatetime": case "date": case "datetime2": return 9;
					case "float": case "real": return 8;
					case "decimal": case "numeric": return 7;
					case "money": case "smallmoney": return 6;
					case "bigint": return 5;
					case "int": return 4;
					case "smallint": return 3;
					case "tinyint": return 2;
					case "bit": return 1;
					default: return 0;
				}
			}
		}

		public override string ToString()
		{
			if (IsString || IsBinary && Name != "image")
				return Name + "(" + (Length < 0 ? "max" : Length.ToString(CultureInfo.InvariantCulture)) + ")";
			if (Name == "decimal" || Name == "numeric")
				return Name + "(" + Precision + "," + Scale + ")";
			return Name;
		}

		public static TType Parse(string text)
		{
			if (string.IsNullOrEmpty(text))
				return null;
			var t = new TType();
			int open = text.IndexOf('(');
			t.Name = (open < 0 ? text : text.Substring(0, open)).Trim().ToLowerInvariant();
			if (open >= 0)
			{
				string[] args = text.Substring(open + 1).TrimEnd(')', ' ').Split(',');
				if (args[0].Trim().Equals("max", StringComparison.OrdinalIgnoreCase))
					t.Length = -1;
				else if (t.Name == "decimal" || t.Name == "numeric")
				{
					t.Precision = byte.Parse(args[0].Trim(), CultureInfo.InvariantCulture);
					t.Scale = args.Length > 1 ? byte.Parse(args[1].Trim(), CultureInfo.InvariantCulture) : (byte)0;
				}
				else
					t.Length = int.Parse(args[0].Trim(), CultureInfo.InvariantCulture);
			}
			else if (t.IsString && t.Name != "text" && t.Name != "ntext")
				t.Length = t.Name == "sysname" ? 128 : 1;
			return t;
		}

		public static TType From(DataTypeReference type)
		{
			var sql = type as SqlDataTypeReference;
			if (sql == null)
				return Parse(((DataTypeReference)type).Name.BaseIdentifier.Value);
			var t = new TType { Name = sql.SqlDataTypeOption.ToString().ToLowerInvariant() };
			var args = sql.Parameters;
			if (t.Name == "decimal" || t.Name == "numeric")
			{
				t.Precision = args.Count > 0 ? byte.Parse(args[0].Value, CultureInfo.InvariantCulture) : (byte)18;
				t.Scale = args.Count > 1 ? byte.Parse(args[1].Value, CultureInfo.InvariantCulture) : (byte)0;
			}
			else if (args.Count > 0)
				t.Length = args[0] is MaxLiteral ? -1 : int.Parse(args[0].Value, CultureInfo.InvariantCulture);
			else if (t.IsString && t.Name != "text" && t.Name != "ntext")
				t.Length = 30;  // CAST(x AS varchar) without a length
			else if (t.Name == "binary" || t.Name == "varbinary")
				t.Length = 30;
			return t;
		}

		/// <summary>The type of an RPC parameter as the front end read it.</summary>
		public static TType From(ColumnInfo c)
		{
			return new TType { Name = c.TypeName, Length = c.Length, Precision = c.Precision, Scale = c.Scale };
		}

		/// <summary>The column as the front end describes it to the client.</summary>
		public ColumnInfo ToColumn(string name)
		{
			var c = new ColumnInfo { Name = name ?? "", Length = Length, Precision = Precision, Scale = Scale };
			switch (Name)
			{
				case "int": case "smallint": case "bigint": case "bit": case "money": case "float": case "datetime":
					c.TypeName = Name;
					break;
				case "tinyint": c.TypeName = "smallint"; break;
				case "decimal": case "numeric": c.TypeName = "decimal"; break;
				case "smallmoney": c.TypeName = "money"; break;
				case "real": c.TypeName = "float"; break;
				case "smalldatetime": case "date": case "datetime2": c.TypeName = "datetime"; break;
				case "varbinary": case "binary": case "image": c.TypeName = "varbinary"; break;
				default:
					c.TypeName = "nvarchar";
					if (Name == "text" || Name == "ntext" || Length > 4000)
						c.Length = -1;
					else if (Name == "uniqueidentifier")
						c.Length = 36;
					break;
			}
			if (c.TypeName == "varbinary" && (Name == "image" || Length > 8000))
				c.Length = -1;
			return c;
		}
	}

	/// <summary>Values: the CLR values of the seam, the values SQLite stores (long, double, string, byte[], null),
	/// and the conversions between T-SQL types.</summary>
	internal static class Values
	{
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
		static readonly CultureInfo Us = CultureInfo.GetCultureInfo("en-US");
		static readonly DateTime Zero = new DateTime(1900, 1, 1);

		/// <summary>A CLR value (as the seam carries it) in the form SQLite stores.</summary>
		public static object ToStorage(object v)
		{
			switch (v)
			{
				case null: return null;
				case DBNull _: return null;
				case bool b: return b ? 1L : 0L;
				case byte or short or int or long or sbyte or ushort or uint: return System.Convert.ToInt64(v, Inv);
				// Decimals are kept as double here, so values with more than about 15 significant
				// digits lose digits, unlike SQL Server, which keeps decimal and numeric values
				// exact up to 38 digits.
				case decimal d: return (double)d;
				case float or double: return System.Convert.ToDouble(v, Inv);
				case DateTime dt: return FormatDate(dt);
				case DateTimeOffset dto: return FormatDate(dto.DateTime);
				case Guid g: return g.ToString();
				case byte[] bytes: return bytes;
				default: return System.Convert.ToString(v, Inv);
			}
		}

		/// <summary>A stored value as the CLR value of its T-SQL type (DBNull for NULL).</summary>
		public static object ToClr(object v, TType t)
		{
			if (v == null || v is DBNull)
				return DBNull.Value;
			v = Convert(v, t, 0, null);
			switch (t.Name)
			{
				case "int": return (int)(long)v;
				case "smallint": case "tinyint": return (short)(long)v;
				case "bigint": return (long)v;
				case "bit": return (long)v != 0;
				case "decimal": case "numeric": case "money": case "smallmoney":
				{
					int scale = t.Name.EndsWith("money") ? 4 : Math.Min((int)t.Scale, 15);
					// The scale is capped at 15 and the value passes through double text, so a
					// decimal(38,20) value comes back with at most 15 decimal places, unlike SQL
					// Server, which returns the full declared scale.
					return decimal.Parse(((double)v).ToString("F" + scale, Inv), NumberStyles.Float, Inv);
				}
				case "float": case "real": return (double)v;
				case "datetime": case "smalldatetime": case "date": case "datetime2": return ParseDate((string)v).Value;
				case "varbinary": case "binary": case "image": return v;
				default: return (string)v;
			}
		}

		/// <summary>Datetimes are stored as sortable text, rounded as SQL Server's datetime (1/300 s).</summary>
		public static string FormatDate(DateTime d)
		{
			long ticks300 = (long)Math.Round(d.TimeOfDay.Ticks / (TimeSpan.TicksPerSecond / 300.0), MidpointRounding.AwayFromZero);
			d = d.Date.AddTicks((long)Math.Round(ticks300 * (TimeSpan.TicksPerSecond / 300.0)));
			// The fff pattern truncates rather than rounds, so a time of 2/300 s prints as .006,
			// where SQL Server shows .007; the 1/300 s step prints as .003, as SQL Server does.
			return d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv);
		}

		static readonly string[] DateFormats =
		{
			"yyyy-MM-dd HH:mm:ss.fff", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyyMMdd", "yyyy-MM-ddTHH:mm:ss",
			"yyyy-MM-ddTHH:mm:ss.fff", "yyyyMMdd HH:mm:ss", "M/d/yyyy", "M/d/yyyy H:mm", "M/d/yyyy H:mm:ss", "M/d/yyyy h:mm tt",
			"M/d/yyyy h:mm:ss tt", "M/d/yy", "MMM d yyyy", "MMM d yyyy h:mmtt", "MMM  d yyyy h:mmtt", "MMM d yyyy  h:mmtt", "MMM  d yyyy  h:mmtt"
		};

		public static DateTime? ParseDate(string s)
		{
			s = s.Trim();
			DateTime d;
			if (DateTime.TryParseExact(s, DateFormats, Us, DateTimeStyles.AllowWhiteSpaces, out d)
				|| DateTime.TryParse(s, Us, DateTimeStyles.AllowWhiteSpaces, out d))
				return d;
			return null;
		}

		public static bool LooksLikeDate(string s)
		{
			return s.Length >= 6 && char.IsDigit(s[0]) && (s.Contains('/') || s.Contains('-') || s.Length == 8 && s.All(char.IsDigit))
				&& ParseDate(s) != null;
		}

		static Exception Fail(object v, TType to)
		{
			return new TSqlException(245, "Conversion failed when converting the value '" + System.Convert.ToString(v, Inv) + "' to data type " + to + ".");
		}

		/// <summary>Converts a stored value to the stored form of another T-SQL type (CAST, CONVERT with a style, and
		/// the implicit conversion on assignment). from tells the source type where known (for text of decimals and dates).</summary>
		public static object Convert(object v, TType to, int style, TType from)
		{
			if (v == null || v is DBNull)
				return null;
			if (to.IsInteger)
			{
				long n;
				switch (v)
				{
					case long l: n = l; break;
					case double d: n = (long)Math.Truncate(d); break;
					case string s:
						s = s.Trim();
						if (to.Name == "bit" && (s.Equals("true", StringComparison.OrdinalIgnoreCase) || s.Equals("false", StringComparison.OrdinalIgnoreCase)))
							n = s.Length == 4 ? 1 : 0;
						else if (!long.TryParse(s, NumberStyles.Integer, Inv, out n))
						{
							if (s.Length == 0)
								n = 0;
							else
							{
								decimal dec;
								if (to.Name != "bit" || !decimal.TryParse(s, NumberStyles.Float, Inv, out dec))
									throw Fail(v, to);
								n = dec != 0 ? 1 : 0;
							}
						}
						break;
					default: throw Fail(v, to);
				}
				// No range check is made for the target size, so CAST('3000000000' AS int) yields
				// 3000000000 here and ToClr then narrows it with a plain cast, where SQL Server
				// raises an arithmetic overflow error.
				return to.Name == "bit" ? (n != 0 ? 1L : 0L) : n;
			}
			if (to.IsNumeric)
			{
				double d;
				switch (v)
				{
					case long l: d = l; break;
					case double x: d = x; break;
					case string s:
						s = s.Trim();
						if (to.Name.EndsWith("money"))
							s = s.Replace("$", "").Replace(",", "");
						if (s.Length == 0 && to.Name.EndsWith("money"))
							d = 0;
						else if (!double.TryParse(s, NumberStyles.Float, Inv, out d))
							throw Fail(v, to);
						break;
					default: throw Fail(v, to);
				}
				if (to.Name == "decimal" || to.Name == "numeric")
					d = Math.Round(d, to.Scale, MidpointRounding.AwayFromZero);
				else if (to.Name.EndsWith("money"))
					d = Math.Round(d, 4, MidpointRounding.AwayFromZero);
				return d;
			}
			if (to.IsDate)
			{
				DateTime? d;
				switch (v)
				{
					case string s: d = s.Trim().Length == 0 ? Zero : ParseDate(s); break;
					case long l: d = Zero.AddDays(l); break;
					case double x: d = Zero.AddDays(x); break;
					default: d = null; break;
				}
				if (d == null)
					throw new TSqlException(241, "Conversion failed when converting date and/or time from character string.");
				return FormatDate(to.Name == "date" ? d.Value.Date : d.Value);
			}
			if (to.IsBinary)
				return v is string str ? Encoding.Unicode.GetBytes(str) : v is byte[] ? v : BitConverter.GetBytes(System.Convert.ToInt64(v, Inv));
			// text
			string text;
			switch (v)
			{
				case long l: text = l.ToString(Inv); break;
				case double d:
					if (from != null && from.IsExact)
						text = d.ToString("F" + (from.Name.EndsWith("money") ? 2 : from.Scale), Inv);
					else
						text = d.ToString(from != null && from.Name == "float" ? "G6" : "0.############", Inv);
					break;
				case byte[] b: text = Encoding.Unicode.GetString(b); break;
				default:
					text = (string)v;
					if (from != null && from.IsDate)
						text = FormatDateStyle(ParseDate(text).Value, style);
					break;
			}
			if (to.Length > 0 && text.Length > to.Length)
				text = text.Substring(0, to.Length);
			return text;
		}

		static string FormatDateStyle(DateTime d, int style)
		{
			switch (style)
			{
				case 1: return d.ToString("MM/dd/yy", Inv);
				case 101: return d.ToString("MM/dd/yyyy", Inv);
				case 3: return d.ToString("dd/MM/yy", Inv);
				case 103: return d.ToString("dd/MM/yyyy", Inv);
				case 10: return d.ToString("MM-dd-yy", Inv);
				case 110: return d.ToString("MM-dd-yyyy", Inv);
				case 12: return d.ToString("yyMMdd", Inv);
				case 112: return d.ToString("yyyyMMdd", Inv);
				case 108: return d.ToString("HH:mm:ss", Inv);
				case 20: case 120: return d.ToString("yyyy-MM-dd HH:mm:ss", Inv);
				case 21: case 121: return FormatDate(d);
				case 23: return d.ToString("yyyy-MM-dd", Inv);
				// Any other style, valid in SQL Server or not, gets the default mon dd yyyy
				// hh:miAM form here, whereas SQL Server formats its other valid styles in their
				// own way and rejects an unknown style with an error.
				default:
					return d.ToString("MMM", Inv) + " " + d.Day.ToString(Inv).PadLeft(2) + " " + d.Year + " "
						+ d.ToString("h:mm", Inv).PadLeft(5) + d.ToString("tt", Inv);
			}
		}

		/// <summary>The type SQLite's stored value suggests, when the static type is unknown.</summary>
		public static TType Guess(object v)
		{
			switch (v)
			{
				case long l: return l >= int.MinValue && l <= int.MaxValue ? TType.Int : TType.BigInt;
				case double _: return TType.Float;
				case byte[] _: return TType.Parse("varbinary(max)");
				default: return TType.Text;
			}
		}

		// ---- T-SQL functions on every connection ----

		public static void Register(SqliteConnection c, Session session)
		{
			c.CreateFunction("tsql_convert", (string to, object v, long style, string from) =>
				Convert(v, TType.Parse(to), (int)style, TType.Parse(from)), true);
			c.CreateFunction("tsql_add", (object a, object b) => Add(a, b), true);
			c.CreateFunction("tsql_getdate", () => FormatDate(System.DateTime.Now), false);
			c.CreateFunction("tsql_dateadd", (string part, object n, object d) => DateAdd(part, n, d), true);
			c.CreateFunction("tsql_datediff", (string part, object a, object b) => DateDiff(part, a, b), true);
			c.CreateFunction("tsql_datepart", (string part, object d) => DatePart(part, d), true);
			c.CreateFunction("tsql_charindex", (object find, object s, object start) => CharIndex(find, s, start), true);
			c.CreateFunction("tsql_udf", (object[] args) => session.CallFunction((string)args[0], args.Skip(1).ToArray()), false);
		}

		/// <summary>+ when the operand types are not known before the run: text concatenates, numbers add.</summary>
		static object Add(object a, object b)
		{
			if (a == null || b == null)
				return null;
			if (a is string sa && b is string sb)
				return sa + sb;
			if (a is long la && b is long lb)
				return la + lb;
			double x = a is string ? (double)Convert(a, TType.Float, 0, null) : System.Convert.ToDouble(a, Inv);
			double y = b is string ? (double)Convert(b, TType.Float, 0, null) : System.Convert.ToDouble(b, Inv);
			return x + y;
		}

		static DateTime? AsDate(object d)
		{
			if (d == null)
				return null;
			return ParseDate((string)Convert(d, TType.DateTime, 0, null));
		}

		static string Part(string part)
		{
			switch (part.ToLowerInvariant())
			{
				case "yy": case "yyyy": case "year": return "year";
				case "qq": case "q": case "quarter": return "quarter";
				case "mm": case "m": case "month": return "month";
				case "dy": case "y": case "dayofyear": return "dayofyear";
				case "dd": case "d": case "day": return "day";
				case "wk": case "ww": case "week": return "week";
				case "dw": case "weekday": return "weekday";
				case "hh": case "hour": return "hour";
				case "mi": case "n": case "minute": return "minute";
				case "ss": case "s": case "second": return "second";
				case "ms": case "millisecond": return "millisecond";
				default: throw new TSqlException(155, "'" + part + "' is not a recognized datepart option.");
			}
		}

		static object DateAdd(string part, object n, object d)
		{
			DateTime? date = AsDate(d);
			if (date == null || n == null)
				return null;
			double k = System.Convert.ToDouble(n is string ? Convert(n, TType.Float, 0, null) : n, Inv);
			DateTime v = date.Value;
			int i = (int)k;
			switch (Part(part))
			{
				case "year": v = v.AddYears(i); break;
				case "quarter": v = v.AddMonths(3 * i); break;
				case "month": v = v.AddMonths(i); break;
				case "dayofyear": case "day": case "weekday": v = v.AddDays(i); break;
				case "week": v = v.AddDays(7 * i); break;
				case "hour": v = v.AddHours(i); break;
				case "minute": v = v.AddMinutes(i); break;
				case "second": v = v.AddSeconds(i); break;
				default: v = v.AddMilliseconds(i); break;
			}
			return FormatDate(v);
		}

		static object DateDiff(string part, object a, object b)
		{
			DateTime? x = AsDate(a), y = AsDate(b);
			if (x == null || y == null)
				return null;
			DateTime s = x.Value, e = y.Value;
			switch (Part(part))
			{
				case "year": return (long)(e.Year - s.Year);
				case "quarter": return (long)((e.Year - s.Year) * 4 + (e.Month - 1) / 3 - (s.Month - 1) / 3);
				case "month": return (long)((e.Year - s.Year) * 12 + e.Month - s.Month);
				case "week": return (long)((e.Date.AddDays(-(int)e.DayOfWeek) - s.Date.AddDays(-(int)s.DayOfWeek)).Days / 7);
				case "hour": return (long)(Trunc(e, TimeSpan.TicksPerHour) - Trunc(s, TimeSpan.TicksPerHour)) / TimeSpan.TicksPerHour;
				case "minute": return (long)(Trunc(e, TimeSpan.TicksPerMinute) - Trunc(s, TimeSpan.TicksPerMinute)) / TimeSpan.TicksPerMinute;
				case "second": return (long)(Trunc(e, TimeSpan.TicksPerSecond) - Trunc(s, TimeSpan.TicksPerSecond)) / TimeSpan.TicksPerSecond;
				case "millisecond": return (long)(e - s).TotalMilliseconds;
				default: return (long)(e.Date - s.Date).Days;
			}
		}

		static long Trunc(DateTime d, long unit)
		{
			return d.Ticks - d.Ticks % unit;
		}

		static object DatePart(string part, object d)
		{
			DateTime? x = AsDate(d);
			if (x == null)
				return null;
			DateTime v = x.Value;
			switch (Part(part))
			{
				case "year": return (long)v.Year;
				case "quarter": return (long)((v.Month - 1) / 3 + 1);
				case "month": return (long)v.Month;
				case "dayofyear": return (long)v.DayOfYear;
				case "day": return (long)v.Day;
				case "week": return (long)CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(v, CalendarWeekRule.FirstDay, DayOfWeek.Sunday);
				// Sunday is always 1 here, whereas SQL Server's weekday number follows SET
				// DATEFIRST and only matches this under the us_english default of 7.
				case "weekday": return (long)v.DayOfWeek + 1;
				case "hour": return (long)v.Hour;
				case "minute": return (long)v.Minute;
				case "second": return (long)v.Second;
				default: return (long)v.Millisecond;
			}
		}

		static object CharIndex(object find, object s, object start)
		{
			if (find == null || s == null)
				return null;
			string f = System.Convert.ToString(find, Inv), t = System.Convert.ToString(s, Inv);
			int from = start == null ? 0 : Math.Max(0, (int)System.Convert.ToInt64(start, Inv) - 1);
			if (from > t.Length)
				return 0L;
			return (long)(t.IndexOf(f, from, StringComparison.OrdinalIgnoreCase) + 1);
		}
	}

	/// <summary>An error the batch reports to the client as SQL Server would (number, message).</summary>
	internal sealed class TSqlException : Exception
	{
		public readonly int Number;
		public readonly int Severity;
		public int Line;

		public TSqlException(int number, string message, int severity = 16) : base(message)
		{
			Number = number;
			Severity = severity;
		}
	}
}
