// Stand-in for SQL Server's query processor: turns ScriptDom's parse tree of a query or DML statement into one
// SQLite statement with T-SQL's meaning (types of every expression, + on text and numbers, dates, case-insensitive
// text, TOP, INSERT/DELETE without INTO/FROM, UPDATE ... FROM), with the variables it names as SQLite parameters.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn.TSql
{
	/// <summary>A column of a table or view, or of a result.</summary>
	internal sealed class Column
	{
		public string Name;
		public TType Type;     // null when not known before the run
		public bool Identity;
	}

	/// <summary>A table or view with the T-SQL types of its columns.</summary>
	internal sealed class TableInfo
	{
		public string Name;
		public bool IsView;
		public List<Column> Columns = new List<Column>();

		public Column Find(string name)
		{
			return Columns.FirstOrDefault(c => c.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
		}

		public Column IdentityColumn { get { return Columns.FirstOrDefault(c => c.Identity); } }
	}

	/// <summary>One emitted SQLite statement: its text, the variables it binds, the result columns of a SELECT and
	/// the variables a SELECT @v = ... assigns.</summary>
	internal sealed class Emitted
	{
		public string Sql;
		public HashSet<string> Parameters = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		public List<Column> Columns = new List<Column>();
		public List<string> Assigns;
		public TableInfo Target;   // of an INSERT
	}

	internal sealed class Emitter
	{
		sealed class Source
		{
			public string Alias;
			public List<Column> Columns;
		}

		sealed class Scope
		{
			public Scope Outer;
			public List<Source> Sources = new List<Source>();
			public List<Column> Output;  // for ORDER BY names of the select list
		}

		readonly Session session;
		readonly Frame frame;
		readonly Emitted result = new Emitted();

		Emitter(Session session, Frame frame)
		{
			this.session = session;
			this.frame = frame;
		}

		public static string Q(string name)
		{
			return "\"" + name.Replace("\"", "\"\"") + "\"";
		}

		/// <summary>The SQLite parameter name a T-SQL variable is bound as.</summary>
		public static string Param(string variable)
		{
			var sb = new StringBuilder("@");
			foreach (char ch in variable.TrimStart('@').ToLowerInvariant())
				sb.Append(char.IsLetterOrDigit(ch) && ch < 128 ? ch : '_');
			return sb.ToString();
		}

		// ---- entry points ----

		public static Emitted Select(Session s, Frame f, QueryExpression q)
		{
			var e = new Emitter(s, f);
			e.result.Sql = e.Query(q, null, out e.result.Columns, null, e.result);
			return e.result;
		}

		/// <summary>SELECT expr (or a condition as 1/0), to evaluate an expression of the interpreter.</summary>
		public static Emitted Expression(Session s, Frame f, ScalarExpression x, TType to)
		{
			var e = new Emitter(s, f);
			TType t;
			string sql = e.Expr(x, new Scope(), out t);
			if (to != null)
				sql = e.Coerce(x, sql, t, to);
			e.result.Sql = "SELECT " + sql;
			e.result.Columns.Add(new Column { Name = "", Type = to ?? t });
			return e.result;
		}

		public static Emitted Condition(Session s, Frame f, BooleanExpression b)
		{
			var e = new Emitter(s, f);
			e.result.Sql = "SELECT CASE WHEN " + e.Bool(b, new Scope()) + " THEN 1 ELSE 0 END";
			return e.result;
		}

		public static Emitted Insert(Session s, Frame f, InsertSpecification ins)
		{
			var e = new Emitter(s, f);
			TableInfo table = e.Table(ins.Target);
			List<Column> cols = ins.Columns.Count > 0
				? ins.Columns.Select(c => table.Find(c.MultiPartIdentifier.Identifiers.Last().Value) ?? throw Invalid(207, "Invalid column name '" + c.MultiPartIdentifier.Identifiers.Last().Value + "'.")).ToList()
				: table.Columns.Where(c => !c.Identity).ToList();
			var sb = new StringBuilder("INSERT INTO " + Q(table.Name));
			var source = ins.InsertSource;
			if (source is ValuesInsertSource values && values.IsDefaultValues)
				sb.Append(" DEFAULT VALUES");
			else
			{
				sb.Append(" (" + string.Join(", ", cols.Select(c => Q(c.Name))) + ") ");
				if (source is ValuesInsertSource vs)
				{
					sb.Append("VALUES ");
					sb.Append(string.Join(", ", vs.RowValues.Select(row =>
					{
						// Error 110 with its "fewer columns" message is raised whenever a row's
						// value count differs from the column list, even when there are more
						// columns than values. SQL Server raises 109 with its own message in that
						// case.
						if (row.ColumnValues.Count != cols.Count)
							throw Invalid(110, "There are fewer columns in the INSERT statement than values specified in the VALUES clause.");
						return "(" + string.Join(", ", row.ColumnValues.Select((v, i) =>
						{
							TType t;
							string x = e.Expr(v, new Scope(), out t);
							return e.Coerce(v, x, t, cols[i].Type);
						})) + ")";
					})));
				}
				else if (source is SelectInsertSource ss)
				{
					List<Column> outCols;
					sb.Append(e.Query(ss.Select, null, out outCols, cols.Select(c => c.Type).ToArray(), null));
				}
				else
					throw Invalid(50000, "INSERT ... EXEC is not supported by the stand-in.");
			}
			e.result.Sql = sb.ToString();
			e.result.Target = table;
			return e.result;
		}

		public static Emitted Update(Session s, Frame f, UpdateSpecification upd)
		{
			var e = new Emitter(s, f);
			var target = (TableReferenceWithAlias)upd.Target;
			string targetName = RefName(target);
			var scope = new Scope();
			string from = null;
			string targetAlias = null;
			TableInfo table;
			if (upd.FromClause != null)
			{
				targetAlias = FindAlias(upd.FromClause, targetName, out table, e);
				if (targetAlias == null)
				{
					table = e.Table(target);
					scope.Sources.Add(new Source { Alias = table.Name, Columns = table.Columns });
					from = e.From(upd.FromClause, scope);
				}
			}
			else
			{
				table = e.Table(target);
				scope.Sources.Add(new Source { Alias = target.Alias?.Value ?? table.Name, Columns = table.Columns });
			}
			var sb = new StringBuilder("UPDATE " + Q(table.Name));
			if (targetAlias != null)
			{
				// the target is one of the FROM's tables: each new value is a sub-query over the whole FROM for the same row
				sb.Append(" AS \"__u\" SET ");
				sb.Append(string.Join(", ", upd.SetClauses.Select(sc =>
				{
					var a = (AssignmentSetClause)sc;
					Column c = table.Find(a.Column.MultiPartIdentifier.Identifiers.Last().Value) ?? throw Invalid(207, "Invalid column name.");
					var sub = new Scope();
					string subFrom = e.From(upd.FromClause, sub);
					TType t;
					string x = e.Coerce(a.NewValue, e.Expr(a.NewValue, sub, out t), t, c.Type);
					return Q(c.Name) + " = (SELECT " + x + " FROM " + subFrom + " WHERE " + Q(targetAlias) + ".rowid = \"__u\".rowid"
						+ (upd.WhereClause != null ? " AND (" + e.Bool(upd.WhereClause.SearchCondition, sub) + ")" : "") + " LIMIT 1)";
				})));
				var rows = new Scope();
				string rowsFrom = e.From(upd.FromClause, rows);
				sb.Append(" WHERE \"__u\".rowid IN (SELECT " + Q(targetAlias) + ".rowid FROM " + rowsFrom
					+ (upd.WhereClause != null ? " WHERE " + e.Bool(upd.WhereClause.SearchCondition, rows) : "") + ")");
			}
			else
			{
				if (target.Alias != null)
					sb.Append(" AS " + Q(target.Alias.Value));
				sb.Append(" SET ");
				sb.Append(string.Join(", ", upd.SetClauses.Select(sc =>
				{
					var a = sc as AssignmentSetClause;
					if (a == null || a.Column == null)
						throw Invalid(50000, "This form of SET is not supported by the stand-in.");
					Column c = table.Find(a.Column.MultiPartIdentifier.Identifiers.Last().Value) ?? throw Invalid(207, "Invalid column name '" + a.Column.MultiPartIdentifier.Identifiers.Last().Value + "'.");
					TType t;
					ScalarExpression value = a.NewValue;
					if (a.AssignmentKind != AssignmentKind.Equals)
						value = new BinaryExpression { FirstExpression = a.Column, SecondExpression = a.NewValue, BinaryExpressionType = Compound(a.AssignmentKind) };
					return Q(c.Name) + " = " + e.Coerce(value, e.Expr(value, scope, out t), t, c.Type);
				})));
				if (from != null)
					sb.Append(" FROM " + from);
				if (upd.WhereClause != null)
					sb.Append(" WHERE " + e.Bool(upd.WhereClause.SearchCondition, scope));
			}
			e.result.Sql = sb.ToString();
			return e.result;
		}

		public static Emitted Delete(Session s, Frame f, DeleteSpecification del)
		{
			var e = new Emitter(s, f);
			var target = (TableReferenceWithAlias)del.Target;
			string targetName = RefName(target);
			TableInfo table;
			var sb = new StringBuilder();
			if (del.FromClause != null)
			{
				string alias = FindAlias(del.FromClause, targetName, out table, e);
				var scope = new Scope();
				string from;
				if (alias == null)
				{
					table = e.Table(target);
					scope.Sources.Add(new Source { Alias = table.Name, Columns = table.Columns });
					from = Q(table.Name) + ", " + e.From(del.FromClause, scope);
					alias = table.Name;
				}
				else
					from = e.From(del.FromClause, scope);
				sb.Append("DELETE FROM " + Q(table.Name) + " WHERE rowid IN (SELECT " + Q(alias) + ".rowid FROM " + from);
				if (del.WhereClause != null)
					sb.Append(" WHERE " + e.Bool(del.WhereClause.SearchCondition, scope));
				sb.Append(")");
			}
			else
			{
				table = e.Table(target);
				var scope = new Scope();
				scope.Sources.Add(new Source { Alias = table.Name, Columns = table.Columns });
				sb.Append("DELETE FROM " + Q(table.Name));
				if (del.WhereClause != null)
					sb.Append(" WHERE " + e.Bool(del.WhereClause.SearchCondition, scope));
			}
			e.result.Sql = sb.ToString();
			return e.result;
		}

		/// <summary>The emitted SELECT of a view, with the T-SQL types of its columns.</summary>
		public static Emitted View(Session s, Frame f, QueryExpression q)
		{
			var e = new Emitter(s, f);
			e.result.Sql = e.Query(q, null, out e.result.Columns, null, null);
			if (e.result.Parameters.Count > 0)
				throw Invalid(50000, "A view cannot use variables.");
			return e.result;
		}

		/// <summary>A constant (DEFAULT of a column) as SQLite text.</summary>
		public static string Constant(Session s, Frame f, ScalarExpression x, TType to)
		{
			var e = new Emitter(s, f);
			TType t;
			string sql = e.Coerce(x, e.Expr(x, new Scope(), out t), t, to);
			return "(" + sql + ")";
		}

		static BinaryExpressionType Compound(AssignmentKind k)
		{
			switch (k)
			{
				case AssignmentKind.AddEquals: return BinaryExpressionType.Add;
				case AssignmentKind.SubtractEquals: return BinaryExpressionType.Subtract;
				case AssignmentKind.MultiplyEquals: return BinaryExpressionType.Multiply;
				case AssignmentKind.DivideEquals: return BinaryExpressionType.Divide;
				default: throw Invalid(50000, "This compound assignment is not supported by the stand-in.");
			}
		}

		static TSqlException Invalid(int number, string message)
		{
			return new TSqlException(number, message);
		}

		/// <summary>The alias under which the FROM clause names the target table of an UPDATE/DELETE, or null.</summary>
		static string FindAlias(FromClause from, string target, out TableInfo table, Emitter e)
		{
			table = null;
			foreach (var named in Named(from.TableReferences))
			{
				string alias = named.Alias?.Value ?? RefName(named);
				if (alias.Equals(target, StringComparison.OrdinalIgnoreCase))
				{
					table = e.Table(named);
					return alias;
				}
			}
			return null;
		}

		static IEnumerable<TableReferenceWithAlias> Named(IEnumerable<TableReference> refs)
		{
			foreach (var r in refs)
			{
				if (r is NamedTableReference || r is VariableTableReference)
					yield return (TableReferenceWithAlias)r;
				else if (r is JoinTableReference j)
					foreach (var x in Named(new[] { j.FirstTableReference, j.SecondTableReference }))
						yield return x;
				else if (r is JoinParenthesisTableReference p)
					foreach (var x in Named(new[] { p.Join }))
						yield return x;
			}
		}

		/// <summary>The name a table or table variable is written with.</summary>
		static string RefName(TableReference r)
		{
			if (r is NamedTableReference n)
				return n.SchemaObject.BaseIdentifier.Value;
			if (r is VariableTableReference v)
				return v.Variable.Name;
			throw Invalid(50000, "This kind of table reference is not supported by the stand-in.");
		}

		TableInfo Table(TableReference r)
		{
			string name = RefName(r);
			TableInfo t;
			if (r is VariableTableReference)
				return frame.TableVars.TryGetValue(name, out t) ? t : throw Invalid(1087, "Must declare the table variable \"" + name + "\".");
			return session.FindTable(name) ?? throw Invalid(208, "Invalid object name '" + name + "'.");
		}

		// ---- queries ----

		/// <summary>A query; targets, when given, are the column types an INSERT ... SELECT converts to.</summary>
		string Query(QueryExpression q, Scope outer, out List<Column> cols, TType[] targets, Emitted assigns)
		{
			switch (q)
			{
				case QuerySpecification spec:
					return Spec(spec, outer, out cols, targets, assigns);
				case QueryParenthesisExpression p:
					return Query(p.QueryExpression, outer, out cols, targets, assigns);
				case BinaryQueryExpression b:
				{
					List<Column> second;
					string first = Member(b.FirstQueryExpression, outer, out cols, targets);
					string other = Member(b.SecondQueryExpression, outer, out second, targets);
					for (int i = 0; i < cols.Count && i < second.Count; i++)
						if (cols[i].Type == null || second[i].Type != null && second[i].Type.Rank > cols[i].Type.Rank)
							cols[i] = new Column { Name = cols[i].Name, Type = second[i].Type };
					string op = b.BinaryQueryExpressionType == BinaryQueryExpressionType.Union ? "UNION" :
						b.BinaryQueryExpressionType == BinaryQueryExpressionType.Except ? "EXCEPT" : "INTERSECT";
					string sql = first + " " + op + (b.All ? " ALL " : " ") + other;
					if (b.OrderByClause != null)
					{
						var scope = new Scope { Outer = outer, Output = cols };
						sql += " ORDER BY " + string.Join(", ", b.OrderByClause.OrderByElements.Select(o =>
							(o.Expression is ColumnReferenceExpression c ? Q(c.MultiPartIdentifier.Identifiers.Last().Value) : Expr(o.Expression, scope, out _))
							+ (o.SortOrder == SortOrder.Descending ? " DESC" : "")));
					}
					return sql;
				}
				default:
					throw Invalid(50000, "This query form is not supported by the stand-in.");
			}
		}

		string Member(QueryExpression q, Scope outer, out List<Column> cols, TType[] targets)
		{
			while (q is QueryParenthesisExpression p)
				q = p.QueryExpression;
			string sql = Query(q, outer, out cols, targets, null);
			if (q is QuerySpecification s && (s.TopRowFilter != null || s.OrderByClause != null) || q is BinaryQueryExpression)
				sql = "SELECT * FROM (" + sql + ")";
			return sql;
		}

		string Spec(QuerySpecification q, Scope outer, out List<Column> cols, TType[] targets, Emitted assigns)
		{
			var scope = new Scope { Outer = outer };
			var sb = new StringBuilder("SELECT ");
			if (q.UniqueRowFilter == UniqueRowFilter.Distinct)
				sb.Append("DISTINCT ");
			string from = q.FromClause != null ? From(q.FromClause, scope) : null;
			cols = new List<Column>();
			var items = new List<string>();
			foreach (var el in q.SelectElements)
			{
				switch (el)
				{
					case SelectStarExpression star:
					{
						string qualifier = star.Qualifier?.Identifiers.Last().Value;
						var sources = scope.Sources.Where(s => qualifier == null || s.Alias.Equals(qualifier, StringComparison.OrdinalIgnoreCase)).ToList();
						if (sources.Count == 0)
							throw Invalid(107, "The column prefix '" + qualifier + "' does not match with a table name or alias name used in the query.");
						foreach (var s in sources)
							foreach (var c in s.Columns)
							{
								items.Add(Q(s.Alias) + "." + Q(c.Name));
								cols.Add(new Column { Name = c.Name, Type = c.Type });
							}
						break;
					}
					case SelectScalarExpression sc:
					{
						TType t;
						string x = Expr(sc.Expression, scope, out t);
						string name = sc.ColumnName?.Value ?? (sc.Expression is ColumnReferenceExpression cr && cr.ColumnType == ColumnType.Regular ? cr.MultiPartIdentifier.Identifiers.Last().Value : "");
						items.Add(x + (name.Length > 0 ? " AS " + Q(name) : ""));
						cols.Add(new Column { Name = name, Type = t });
						break;
					}
					case SelectSetVariable sv:
					{
						if (assigns == null)
							throw Invalid(141, "A SELECT statement that assigns a value to a variable must not be combined with data-retrieval operations.");
						TType t;
						ScalarExpression value = sv.Expression;
						if (sv.AssignmentKind != AssignmentKind.Equals)
							value = new BinaryExpression { FirstExpression = sv.Variable, SecondExpression = sv.Expression, BinaryExpressionType = Compound(sv.AssignmentKind) };
						Var v = frame.Get(sv.Variable.Name);
						items.Add(Coerce(value, Expr(value, scope, out t), t, v.Type));
						cols.Add(new Column { Name = "", Type = v.Type });
						assigns.Assigns = assigns.Assigns ?? new List<string>();
						assigns.Assigns.Add(sv.Variable.Name);
						break;
					}
				}
			}
			if (targets != null)
			{
				if (targets.Length != items.Count)
					throw Invalid(120, "The select list for the INSERT statement contains fewer or more items than the insert list.");
				for (int i = 0; i < items.Count; i++)
					items[i] = Coerce(null, items[i], cols[i].Type, targets[i]);
			}
			sb.Append(string.Join(", ", items));
			if (from != null)
				sb.Append(" FROM " + from);
			if (q.WhereClause != null)
				sb.Append(" WHERE " + Bool(q.WhereClause.SearchCondition, scope));
			if (q.GroupByClause != null)
				sb.Append(" GROUP BY " + string.Join(", ", q.GroupByClause.GroupingSpecifications.Select(g =>
					g is ExpressionGroupingSpecification eg ? Expr(eg.Expression, scope, out _) : throw Invalid(50000, "This GROUP BY is not supported by the stand-in."))));
			if (q.HavingClause != null)
				sb.Append(" HAVING " + Bool(q.HavingClause.SearchCondition, scope));
			if (q.OrderByClause != null)
			{
				scope.Output = cols;
				sb.Append(" ORDER BY " + string.Join(", ", q.OrderByClause.OrderByElements.Select(o =>
					OrderItem(o.Expression, scope) + (o.SortOrder == SortOrder.Descending ? " DESC" : ""))));
			}
			// TOP becomes a plain LIMIT of its expression, and the PERCENT and WITH TIES options
			// are never read. SQL Server returns a percentage of the rows for TOP n PERCENT, and
			// also returns the rows that tie with the last one for WITH TIES.
			if (q.TopRowFilter != null)
				sb.Append(" LIMIT " + Expr(q.TopRowFilter.Expression, scope, out _));
			return sb.ToString();
		}

		string OrderItem(ScalarExpression x, Scope scope)
		{
			if (x is ColumnReferenceExpression c && c.MultiPartIdentifier.Identifiers.Count == 1)
			{
				string name = c.MultiPartIdentifier.Identifiers[0].Value;
				if (scope.Output.Any(o => o.Name.Equals(name, StringComparison.OrdinalIgnoreCase)))
					return Q(name);
			}
			return Expr(x, scope, out _);
		}

		string From(FromClause from, Scope scope)
		{
			return string.Join(", ", from.TableReferences.Select(r => TableRef(r, scope)));
		}

		string TableRef(TableReference r, Scope scope)
		{
			switch (r)
			{
				case NamedTableReference _:
				case VariableTableReference _:
				{
					TableInfo t = Table(r);
					string alias = ((TableReferenceWithAlias)r).Alias?.Value ?? (r is VariableTableReference ? RefName(r) : null);
					scope.Sources.Add(new Source { Alias = alias ?? t.Name, Columns = t.Columns });
					return Q(t.Name) + (alias != null ? " AS " + Q(alias) : "");
				}
				case QualifiedJoin j:
				{
					string a = TableRef(j.FirstTableReference, scope);
					string b = TableRef(j.SecondTableReference, scope);
					string kind = j.QualifiedJoinType == QualifiedJoinType.Inner ? " JOIN " :
						j.QualifiedJoinType == QualifiedJoinType.LeftOuter ? " LEFT JOIN " :
						j.QualifiedJoinType == QualifiedJoinType.RightOuter ? " RIGHT JOIN " : " FULL JOIN ";
					return a + kind + b + " ON " + Bool(j.SearchCondition, scope);
				}
				case UnqualifiedJoin u:
				{
					if (u.UnqualifiedJoinType != UnqualifiedJoinType.CrossJoin)
						throw Invalid(50000, "APPLY is not supported by the stand-in.");
					return TableRef(u.FirstTableReference, scope) + " CROSS JOIN " + TableRef(u.SecondTableReference, scope);
				}
				case JoinParenthesisTableReference p:
					return "(" + TableRef(p.Join, scope) + ")";
				case QueryDerivedTable d:
				{
					List<Column> cols;
					string sql = Query(d.QueryExpression, scope.Outer, out cols, null, null);
					if (d.Columns.Count > 0)
						cols = cols.Select((c, i) => new Column { Name = d.Columns[i].Value, Type = c.Type }).ToList();
					scope.Sources.Add(new Source { Alias = d.Alias.Value, Columns = cols });
					return "(" + sql + ") AS " + Q(d.Alias.Value);
				}
				case GlobalFunctionTableReference g when g.Name.Value.Equals("string_split", StringComparison.OrdinalIgnoreCase):
				{
					string s = Expr(g.Parameters[0], scope, out _), sep = Expr(g.Parameters[1], scope, out _);
					string alias = g.Alias?.Value ?? "string_split";
					scope.Sources.Add(new Source { Alias = alias, Columns = new List<Column> { new Column { Name = "value", Type = TType.Parse("nvarchar(4000)") } } });
					return "(WITH RECURSIVE \"__s\"(value, rest) AS (SELECT NULL, " + s + " || " + sep + " UNION ALL SELECT substr(rest, 1, instr(rest, "
						+ sep + ") - 1), substr(rest, instr(rest, " + sep + ") + 1) FROM \"__s\" WHERE rest <> '') SELECT value FROM \"__s\" WHERE value IS NOT NULL) AS " + Q(alias);
				}
				default:
					throw Invalid(50000, "This table source is not supported by the stand-in.");
			}
		}

		// ---- expressions ----

		Column Resolve(IList<Identifier> ids, Scope scope, out string qualifier, out bool ambiguous)
		{
			string name = ids.Last().Value;
			string prefix = ids.Count >= 2 ? ids[ids.Count - 2].Value : null;
			ambiguous = false;
			for (var s = scope; s != null; s = s.Outer)
			{
				Column found = null;
				qualifier = null;
				int count = 0;
				foreach (var src in s.Sources)
				{
					if (prefix != null && !src.Alias.Equals(prefix, StringComparison.OrdinalIgnoreCase))
						continue;
					Column c = src.Columns.FirstOrDefault(x => x.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
					if (c != null)
					{
						if (found == null)
						{
							found = c;
							qualifier = src.Alias;
						}
						count++;
					}
				}
				if (found != null)
				{
					ambiguous = count > 1;
					return found;
				}
			}
			qualifier = null;
			return null;
		}

		string Expr(ScalarExpression x, Scope scope, out TType type)
		{
			type = null;
			switch (x)
			{
				case ColumnReferenceExpression c:
				{
					if (c.ColumnType != ColumnType.Regular)
						throw Invalid(50000, "This column reference is not supported by the stand-in.");
					var ids = c.MultiPartIdentifier.Identifiers;
					string qualifier;
					bool ambiguous;
					Column col = Resolve(ids, scope, out qualifier, out ambiguous);
					if (col == null)
					{
						if (ids.Count == 1 && scope.Output == null)
							throw Invalid(207, "Invalid column name '" + ids[0].Value + "'.");
						return string.Join(".", ids.Skip(Math.Max(0, ids.Count - 2)).Select(i => Q(i.Value)));
					}
					type = col.Type;
					if (ambiguous && ids.Count == 1)
						throw Invalid(209, "Ambiguous column name '" + ids[0].Value + "'.");
					return Q(qualifier) + "." + Q(col.Name);
				}
				case IntegerLiteral i:
				{
					long v = long.Parse(i.Value, CultureInfo.InvariantCulture);
					// An integer literal outside the int range is typed bigint here. SQL Server
					// types such a literal as numeric, so arithmetic and result types built on it
					// can differ.
					type = v >= int.MinValue && v <= int.MaxValue ? TType.Int : TType.BigInt;
					return i.Value;
				}
				case NumericLiteral n:
				{
					int dot = n.Value.IndexOf('.');
					int scale = dot < 0 ? 0 : n.Value.Length - dot - 1;
					type = new TType { Name = "decimal", Precision = (byte)Math.Min(38, Math.Max(n.Value.Length - 1, scale)), Scale = (byte)scale };
					return (dot == 0 ? "0" : "") + n.Value + (dot < 0 ? ".0" : "");
				}
				case RealLiteral r:
					type = TType.Float;
					return r.Value;
				case MoneyLiteral m:
					type = TType.Parse("money");
					return m.Value.TrimStart('$');
				case StringLiteral s:
					type = new TType { Name = s.IsNational ? "nvarchar" : "varchar", Length = Math.Max(1, s.Value.Length) };
					return Lit(s.Value);
				case NullLiteral _:
					return "NULL";
				case BinaryLiteral b:
					type = TType.Parse("varbinary(max)");
					return "X'" + b.Value.Substring(2) + (b.Value.Length % 2 == 1 ? "0" : "") + "'";
				case VariableReference v:
				{
					Var var = frame.Get(v.Name);
					type = var.Type;
					string p = Param(v.Name);
					result.Parameters.Add(p);
					return p;
				}
				case GlobalVariableExpression g:
					return Global(g.Name, out type);
				case ParenthesisExpression p:
					return "(" + Expr(p.Expression, scope, out type) + ")";
				case UnaryExpression u:
				{
					string a = Expr(u.Expression, scope, out type);
					return u.UnaryExpressionType == UnaryExpressionType.Negative ? "(-" + a + ")" : u.UnaryExpressionType == UnaryExpressionType.BitwiseNot ? "(~" + a + ")" : a;
				}
				case BinaryExpression b:
					return Binary(b, scope, out type);
				case CastCall cc:
				{
					type = TType.From(cc.DataType);
					return Convert(Expr(cc.Parameter, scope, out TType from), from, type, null, scope);
				}
				case ConvertCall cv:
				{
					type = TType.From(cv.DataType);
					return Convert(Expr(cv.Parameter, scope, out TType from), from, type, cv.Style, scope);
				}
				case CoalesceExpression co:
				{
					var parts = new List<string>();
					foreach (var e in co.Expressions)
					{
						parts.Add(Expr(e, scope, out TType t));
						type = Wider(type, t);
					}
					return "coalesce(" + string.Join(", ", parts) + ")";
				}
				case NullIfExpression ni:
				{
					string a = Expr(ni.FirstExpression, scope, out type);
					return "nullif(" + a + ", " + Expr(ni.SecondExpression, scope, out _) + ")";
				}
				case IIfCall iif:
				{
					string a = Expr(iif.ThenExpression, scope, out TType ta), b = Expr(iif.ElseExpression, scope, out TType tb);
					type = Wider(ta, tb);
					return "(CASE WHEN " + Bool(iif.Predicate, scope) + " THEN " + a + " ELSE " + b + " END)";
				}
				case SearchedCaseExpression sc:
				{
					var sb = new StringBuilder("(CASE");
					foreach (var w in sc.WhenClauses)
					{
						sb.Append(" WHEN " + Bool(w.WhenExpression, scope) + " THEN " + Expr(w.ThenExpression, scope, out TType t));
						type = Wider(type, t);
					}
					if (sc.ElseExpression != null)
					{
						sb.Append(" ELSE " + Expr(sc.ElseExpression, scope, out TType t));
						type = Wider(type, t);
					}
					return sb.Append(" END)").ToString();
				}
				case SimpleCaseExpression sc:
				{
					string input = Expr(sc.InputExpression, scope, out TType it);
					var sb = new StringBuilder("(CASE " + input + (it != null && it.IsString ? " COLLATE NOCASE" : ""));
					foreach (var w in sc.WhenClauses)
					{
						TType wt;
						string when = Expr(w.WhenExpression, scope, out wt);
						sb.Append(" WHEN " + Match(w.WhenExpression, when, wt, it) + " THEN " + Expr(w.ThenExpression, scope, out TType t));
						type = Wider(type, t);
					}
					if (sc.ElseExpression != null)
					{
						sb.Append(" ELSE " + Expr(sc.ElseExpression, scope, out TType t));
						type = Wider(type, t);
					}
					return sb.Append(" END)").ToString();
				}
				case ScalarSubquery sq:
				{
					List<Column> cols;
					string sql = Query(sq.QueryExpression, scope, out cols, null, null);
					type = cols.Count > 0 ? cols[0].Type : null;
					return "(" + sql + ")";
				}
				case LeftFunctionCall lf:
				{
					string s = Expr(lf.Parameters[0], scope, out type);
					type = StringOf(type);
					return "substr(" + s + ", 1, " + Expr(lf.Parameters[1], scope, out _) + ")";
				}
				case RightFunctionCall rf:
				{
					string s = Expr(rf.Parameters[0], scope, out type);
					type = StringOf(type);
					string n = Expr(rf.Parameters[1], scope, out _);
					return "(CASE WHEN " + n + " <= 0 THEN '' ELSE substr(" + s + ", -(" + n + ")) END)";
				}
				case ParameterlessCall pc:
					if (pc.ParameterlessCallType == ParameterlessCallType.CurrentTimestamp)
					{
						type = TType.DateTime;
						return "tsql_getdate()";
					}
					// Every parameterless call other than CURRENT_TIMESTAMP, such as CURRENT_USER
					// or SYSTEM_USER, gives the fixed text 'dbo' in this stub. SQL Server reports
					// the actual user or login of the connection.
					type = TType.Parse("nvarchar(128)");
					return "'dbo'";
				case FunctionCall f:
					return Function(f, scope, out type);
				default:
					throw Invalid(50000, "This expression is not supported by the stand-in: " + x.GetType().Name);
			}
		}

		static string Lit(string s)
		{
			return "'" + s.Replace("'", "''") + "'";
		}

		static TType StringOf(TType t)
		{
			return t != null && t.IsString ? t : TType.Text;
		}

		static TType Wider(TType a, TType b)
		{
			if (a == null)
				return b;
			if (b == null)
				return a;
			if (a.IsString && b.IsString)
				return a.Length < 0 || b.Length >= 0 && a.Length >= b.Length ? a : b;
			return b.Rank > a.Rank ? b : a;
		}

		string Global(string name, out TType type)
		{
			switch (name.ToLowerInvariant())
			{
				case "@@rowcount": type = TType.Int; result.Parameters.Add("@__rowcount"); return "@__rowcount";
				case "@@identity": type = TType.Identity; result.Parameters.Add("@__identity"); return "@__identity";
				case "@@trancount": type = TType.Int; result.Parameters.Add("@__trancount"); return "@__trancount";
				// @@ERROR is always 0 in this stub, unlike SQL Server, which gives the error
				// number of the previous statement. A failed statement stops the request here
				// anyway, so no later statement sees a nonzero value.
				case "@@error": type = TType.Int; return "0";
				// Any other global, such as @@VERSION, @@SPID or @@SERVERNAME, fails here with
				// error 137, whereas SQL Server defines them.
				default: throw Invalid(137, "Must declare the scalar variable \"" + name + "\".");
			}
		}

		string Binary(BinaryExpression b, Scope scope, out TType type)
		{
			TType ta, tb;
			string a = Expr(b.FirstExpression, scope, out ta);
			string c = Expr(b.SecondExpression, scope, out tb);
			switch (b.BinaryExpressionType)
			{
				case BinaryExpressionType.Add:
					if (ta != null && ta.IsString && (tb == null || tb.IsString) || tb != null && tb.IsString && ta == null && b.FirstExpression is not NullLiteral)
					{
						if (ta != null && ta.IsString && tb != null && tb.IsString)
							type = new TType { Name = ta.Name == "nvarchar" || tb.Name == "nvarchar" ? "nvarchar" : "varchar", Length = ta.Length < 0 || tb.Length < 0 || ta.Length + tb.Length > 8000 ? -1 : ta.Length + tb.Length };
						else
							type = TType.Text;
						if (ta == null || tb == null)
							return "tsql_add(" + a + ", " + c + ")";
						return "(" + a + " || " + c + ")";
					}
					if (ta != null && ta.IsDate && tb != null && tb.IsNumeric)
					{
						type = ta;
						return "tsql_dateadd('day', " + c + ", " + a + ")";
					}
					if (ta == null || tb == null)
					{
						type = ta ?? tb;
						return "tsql_add(" + a + ", " + c + ")";
					}
					type = Arith(ta, tb);
					return "(" + a + " + " + c + ")";
				case BinaryExpressionType.Subtract:
					if (ta != null && ta.IsDate && tb != null && tb.IsNumeric)
					{
						type = ta;
						return "tsql_dateadd('day', -(" + c + "), " + a + ")";
					}
					type = Arith(ta, tb);
					return "(" + a + " - " + c + ")";
				case BinaryExpressionType.Multiply: type = Arith(ta, tb); return "(" + a + " * " + c + ")";
				// SQLite gives NULL when dividing by zero. SQL Server raises a divide-by-zero
				// error (8134) instead, so a T-SQL batch that expects that error gets a NULL
				// result here.
				case BinaryExpressionType.Divide: type = Arith(ta, tb); return "(" + a + " / " + c + ")";
				// Modulo by zero likewise yields NULL in SQLite, where SQL Server raises a
				// divide-by-zero error.
				case BinaryExpressionType.Modulo: type = Arith(ta, tb); return "(" + a + " % " + c + ")";
				case BinaryExpressionType.BitwiseAnd: type = Arith(ta, tb); return "(" + a + " & " + c + ")";
				case BinaryExpressionType.BitwiseOr: type = Arith(ta, tb); return "(" + a + " | " + c + ")";
				default: throw Invalid(50000, "This operator is not supported by the stand-in.");
			}
		}

		static TType Arith(TType a, TType b)
		{
			if (a == null || a.IsString)
				return b != null && !b.IsString ? b : a;
			if (b == null || b.IsString)
				return a;
			TType w = b.Rank > a.Rank ? b : a;
			if (w.Name == "bit")
				return TType.Int;
			if (w.Name == "decimal" || w.Name == "numeric")
				return new TType { Name = "decimal", Precision = 38, Scale = Math.Max(a.Scale, b.Scale) };
			return w;
		}

		/// <summary>CAST/CONVERT: plain SQLite where it has the same meaning, else the registered tsql_convert.</summary>
		string Convert(string x, TType from, TType to, ScalarExpression style, Scope scope)
		{
			if (from != null && from.ToString() == to.ToString() && style == null)
				return x;
			// An integer-to-integer CAST or CONVERT, other than to bit, passes the value through
			// unchanged with no range check. For example, CAST(300 AS tinyint) stays 300 here,
			// where SQL Server raises an arithmetic overflow error.
			if (from != null && from.IsInteger && to.IsInteger && to.Name != "bit")
				return x;
			string s = style == null ? "0" : Expr(style, scope, out _);
			return "tsql_convert('" + to + "', " + x + ", " + s + ", '" + (from?.ToString() ?? "") + "')";
		}

		/// <summary>The implicit conversion of a value stored into a column or variable of type to.</summary>
		string Coerce(ScalarExpression source, string x, TType from, TType to)
		{
			if (to == null || source is NullLiteral)
				return x;
			// Text to text is accepted as is, with no length check and no truncation. SQL Server
			// truncates text assigned to a shorter variable and raises a truncation error when it
			// is stored into a shorter column. Integer-to-integer stores are not range-checked
			// either.
			if (from != null && (from.ToString() == to.ToString() || from.IsString && to.IsString || from.IsInteger && to.IsNumeric && !to.IsInteger
				|| from.IsInteger && to.IsInteger && to.Name != "bit" || from.IsBinary && to.IsBinary || from.IsDate && to.IsDate
				|| from.Name == "bit" && to.Name == "bit"))
				return x;
			if (source is StringLiteral lit && to.IsDate)
				return Lit((string)Values.Convert(lit.Value, to, 0, null));
			if (source is IntegerLiteral il && to.Name == "bit")
				return il.Value == "0" ? "0" : "1";
			return "tsql_convert('" + to + "', " + x + ", 0, '" + (from?.ToString() ?? "") + "')";
		}

		/// <summary>The right operand of a comparison converted as T-SQL would (date text against dates, text
		/// against numbers).</summary>
		string Match(ScalarExpression source, string x, TType t, TType other)
		{
			if (other == null || t != null && t.ToString() == other.ToString())
				return x;
			if (other.IsDate && (t == null || t.IsString))
				return Coerce(source, x, t, TType.DateTime);
			if (other.IsNumeric && t != null && t.IsString)
				return Coerce(source, x, t, other.IsInteger && other.Name != "bit" ? TType.Float : other);
			return x;
		}

		string Function(FunctionCall f, Scope scope, out TType type)
		{
			string name = f.FunctionName.Value.ToLowerInvariant();
			type = null;
			if (f.CallTarget != null)
			{
				TType ret;
				if (!session.IsFunction(name, out ret))
					throw Invalid(4121, "Cannot find either column \"dbo\" or the user-defined function or aggregate \"dbo." + f.FunctionName.Value + "\", or the name is ambiguous.");
				type = ret;
				return "tsql_udf(" + Lit(name) + string.Concat(f.Parameters.Select(p => ", " + Expr(p, scope, out _))) + ")";
			}
			var args = new List<string>();
			var types = new List<TType>();
			int first = name == "dateadd" || name == "datediff" || name == "datepart" ? 1 : 0;
			for (int i = first; i < f.Parameters.Count; i++)
			{
				TType t = null;
				args.Add(f.Parameters[i] is ColumnReferenceExpression star && star.ColumnType == ColumnType.Wildcard ? "*" : Expr(f.Parameters[i], scope, out t));
				types.Add(t);
			}
			string A(int i) => args[i];
			switch (name)
			{
				case "isnull":
					type = types[0] ?? types[1];
					return "ifnull(" + A(0) + ", " + Coerce(f.Parameters[1], A(1), types[1], types[0]) + ")";
				case "len": type = TType.Int; return "length(rtrim(" + A(0) + "))";
				case "ltrim": case "rtrim": case "upper": case "lower": type = StringOf(types[0]); return name + "(" + A(0) + ")";
				case "substring": type = StringOf(types[0]); return "substr(" + A(0) + ", " + A(1) + ", " + A(2) + ")";
				case "charindex": type = TType.Int; return "tsql_charindex(" + A(0) + ", " + A(1) + ", " + (args.Count > 2 ? A(2) : "NULL") + ")";
				case "replace": type = StringOf(types[0]); return "replace(" + A(0) + ", " + A(1) + ", " + A(2) + ")";
				// QUOTENAME always uses square brackets, and any second argument is ignored. SQL
				// Server honours a given quote character and returns NULL for input longer than
				// 128 characters.
				case "quotename": type = TType.Parse("nvarchar(258)"); return "('[' || replace(" + A(0) + ", ']', ']]') || ']')";
				case "concat": type = TType.Text; return "(" + string.Join(" || ", args.Select(a => "ifnull(" + a + ", '')")) + ")";
				// GETUTCDATE and SYSDATETIME compile to the same tsql_getdate() call as GETDATE,
				// all typed datetime. In SQL Server GETUTCDATE gives UTC time and SYSDATETIME
				// returns datetime2.
				case "getdate": case "sysdatetime": case "getutcdate": type = TType.DateTime; return "tsql_getdate()";
				case "dateadd": type = TType.DateTime; return "tsql_dateadd(" + Part(f.Parameters[0]) + ", " + A(0) + ", " + A(1) + ")";
				case "datediff": type = TType.Int; return "tsql_datediff(" + Part(f.Parameters[0]) + ", " + A(0) + ", " + A(1) + ")";
				case "datepart": type = TType.Int; return "tsql_datepart(" + Part(f.Parameters[0]) + ", " + A(0) + ")";
				case "year": case "month": case "day": type = TType.Int; return "tsql_datepart('" + name + "', " + A(0) + ")";
				case "abs": type = types[0]; return "abs(" + A(0) + ")";
				// ROUND uses SQLite's round, which takes a negative length as 0 and never reads a
				// third argument. SQL Server's ROUND(1234, -2) gives 1200, and a nonzero third
				// argument makes it truncate rather than round.
				case "round": type = types[0]; return "round(" + A(0) + ", " + A(1) + ")";
				case "count": type = TType.Int; goto case "aggregate";
				case "count_big": type = TType.BigInt; name = "count"; goto case "aggregate";
				case "sum": case "min": case "max": case "avg":
					type = types.Count > 0 ? types[0] : null;
					if (type != null && type.Name == "bit")
						type = TType.Int;
					goto case "aggregate";
				case "aggregate":
				{
					string distinct = f.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "";
					return name + "(" + distinct + string.Join(", ", args) + ")";
				}
				case "string_agg":
				{
					type = TType.Text;
					string order = f.WithinGroupClause != null
						? " ORDER BY " + string.Join(", ", f.WithinGroupClause.OrderByClause.OrderByElements.Select(o => Expr(o.Expression, scope, out _) + (o.SortOrder == SortOrder.Descending ? " DESC" : "")))
						: "";
					return "group_concat(" + A(0) + ", " + A(1) + order + ")";
				}
				case "scope_identity":
					type = TType.Identity;
					result.Parameters.Add("@__scope_identity");
					return "@__scope_identity";
				case "object_id":
				{
					string obj = (f.Parameters[0] as StringLiteral)?.Value ?? throw Invalid(50000, "OBJECT_ID needs a literal name in the stand-in.");
					type = TType.Int;
					// OBJECT_ID gives 1 for any existing object, not its real id, and the schema
					// part of the name is dropped. It only accepts a literal name, while SQL
					// Server returns the object's actual id and accepts any expression.
					return session.ObjectExists(obj.Split('.').Last().Trim('[', ']')) ? "1" : "NULL";
				}
				// These all give 'dbo' here. DB_NAME() in SQL Server returns the current
				// database's name, and SUSER_SNAME and SYSTEM_USER return the login.
				case "user_name": case "suser_sname": case "system_user": case "db_name":
					type = TType.Parse("nvarchar(128)");
					return "'dbo'";
				default:
					throw Invalid(195, "'" + f.FunctionName.Value + "' is not a recognized built-in function name.");
			}
		}

		static string Part(ScalarExpression x)
		{
			if (x is ColumnReferenceExpression c)
				return Lit(c.MultiPartIdentifier.Identifiers.Last().Value);
			if (x is StringLiteral s)
				return Lit(s.Value);
			if (x is IdentifierLiteral il)
				return Lit(il.Value);
			throw Invalid(155, "Invalid datepart " + x.GetType().Name);
		}

		// ---- conditions ----

		string Bool(BooleanExpression b, Scope scope)
		{
			switch (b)
			{
				case BooleanBinaryExpression bb:
					return "(" + Bool(bb.FirstExpression, scope) + (bb.BinaryExpressionType == BooleanBinaryExpressionType.And ? " AND " : " OR ") + Bool(bb.SecondExpression, scope) + ")";
				case BooleanNotExpression n:
					return "NOT (" + Bool(n.Expression, scope) + ")";
				case BooleanParenthesisExpression p:
					return "(" + Bool(p.Expression, scope) + ")";
				case BooleanIsNullExpression isNull:
					return Expr(isNull.Expression, scope, out _) + (isNull.IsNot ? " IS NOT NULL" : " IS NULL");
				case BooleanComparisonExpression c:
				{
					TType ta, tb;
					string a = Expr(c.FirstExpression, scope, out ta);
					string d = Expr(c.SecondExpression, scope, out tb);
					a = Match(c.FirstExpression, a, ta, tb);
					d = Match(c.SecondExpression, d, tb, ta);
					string op;
					switch (c.ComparisonType)
					{
						case BooleanComparisonType.Equals: op = "="; break;
						case BooleanComparisonType.NotEqualToBrackets: case BooleanComparisonType.NotEqualToExclamation: op = "<>"; break;
						case BooleanComparisonType.GreaterThan: op = ">"; break;
						case BooleanComparisonType.LessThan: op = "<"; break;
						case BooleanComparisonType.GreaterThanOrEqualTo: case BooleanComparisonType.NotLessThan: op = ">="; break;
						case BooleanComparisonType.LessThanOrEqualTo: case BooleanComparisonType.NotGreaterThan: op = "<="; break;
						default: throw Invalid(50000, "This comparison is not supported by the stand-in.");
					}
					// COLLATE NOCASE in SQLite folds only ASCII letters. Text compared here is
					// case-insensitive for A to Z only, while a case-insensitive SQL Server
					// collation also folds accented and other non-ASCII letters.
					return a + (Texty(ta, tb) ? " COLLATE NOCASE " : " ") + op + " " + d;
				}
				case BooleanTernaryExpression t:
				{
					TType ta, tb, tc;
					string a = Expr(t.FirstExpression, scope, out ta);
					string lo = Match(t.SecondExpression, Expr(t.SecondExpression, scope, out tb), tb, ta);
					string hi = Match(t.ThirdExpression, Expr(t.ThirdExpression, scope, out tc), tc, ta);
					return a + (Texty(ta, tb) ? " COLLATE NOCASE" : "") + (t.TernaryExpressionType == BooleanTernaryExpressionType.NotBetween ? " NOT BETWEEN " : " BETWEEN ") + lo + " AND " + hi;
				}
				case InPredicate i:
				{
					TType ta;
					string a = Expr(i.Expression, scope, out ta);
					string list;
					if (i.Subquery != null)
						list = Query(i.Subquery.QueryExpression, scope, out _, null, null);
					else
						list = string.Join(", ", i.Values.Select(v =>
						{
							TType tv;
							return Match(v, Expr(v, scope, out tv), tv, ta);
						}));
					return a + (ta != null && ta.IsString ? " COLLATE NOCASE" : "") + (i.NotDefined ? " NOT IN (" : " IN (") + list + ")";
				}
				case ExistsPredicate ex:
					return "EXISTS (" + Query(ex.Subquery.QueryExpression, scope, out _, null, null) + ")";
				case LikePredicate l:
				{
					string a = Expr(l.FirstExpression, scope, out _);
					string p = Expr(l.SecondExpression, scope, out _);
					// SQLite's LIKE knows only % and _, so T-SQL bracket classes such as [a-c] or
					// [^x] match literally here instead of as character sets. Its case folding is
					// also limited to ASCII.
					return a + (l.NotDefined ? " NOT LIKE " : " LIKE ") + p + (l.EscapeExpression != null ? " ESCAPE " + Expr(l.EscapeExpression, scope, out _) : "");
				}
				default:
					throw Invalid(50000, "This condition is not supported by the stand-in: " + b.GetType().Name);
			}
		}

		static bool Texty(TType a, TType b)
		{
			return (a == null || a.IsString) && (b == null || b.IsString) && (a != null || b != null);
		}
	}
}
