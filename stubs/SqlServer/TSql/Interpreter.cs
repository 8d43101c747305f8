// Stand-in for SQL Server's statement execution: DDL into the SQLite file, DML through the Emitter, and procedure,
// function and batch bodies interpreted statement by statement (DECLARE, SET, IF, WHILE, RETURN, EXEC, transactions).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn.TSql
{
	/// <summary>An argument of a procedure call: by position (Name "") or by name; Value as SQLite stores it.</summary>
	sealed class Arg
	{
		public string Name = "";
		public object Value;
		public TType Type;
		public bool Default;
		public Var Target;      // OUTPUT argument of an EXEC
		public Parameter Rpc;   // argument of an RPC
		public bool Output { get { return Target != null || Rpc != null && Rpc.IsOutput; } }
	}

	internal sealed partial class Session
	{
		enum Flow
		{
			Next,
			Return,
			Break,
			Continue
		}

		Flow Run(IList<TSqlStatement> statements, Frame f)
		{
			foreach (var s in statements)
			{
				Flow flow = Run(s, f);
				if (flow != Flow.Next)
					return flow;
			}
			return Flow.Next;
		}

		Flow Run(TSqlStatement s, Frame f)
		{
			line = s.StartLine;
			switch (s)
			{
				case SelectStatement sel:
					// SQL Server creates a new table from SELECT ... INTO, but this stub refuses
					// it.
					if (sel.Into != null)
						throw new TSqlException(50000, "SELECT ... INTO is not supported by the stand-in.");
					Select(sel.QueryExpression, f);
					break;
				case InsertStatement ins:
					Modify(Emitter.Insert(this, f, ins.InsertSpecification), f);
					break;
				case UpdateStatement upd:
					Modify(Emitter.Update(this, f, upd.UpdateSpecification), f);
					break;
				case DeleteStatement del:
					Modify(Emitter.Delete(this, f, del.DeleteSpecification), f);
					break;
				case DeclareVariableStatement d:
					foreach (var el in d.Declarations)
					{
						var type = TType.From(el.DataType);
						// Declaring a name again replaces the variable here, and without an
						// initializer it starts as null. SQL Server rejects a second declaration
						// in the same batch, and a loop passing its DECLARE again does not reset
						// the variable.
						f.Vars[el.VariableName.Value] = new Var { Type = type, Value = el.Value != null ? Eval(el.Value, f, type) : null };
					}
					break;
				case SetVariableStatement set:
				{
					Var v = f.Get(set.Variable.Name);
					ScalarExpression value = set.Expression;
					// Every compound kind other than += is applied as subtraction here, while SQL
					// Server gives *=, /=, %= and the bitwise forms their own operators.
					if (set.AssignmentKind != AssignmentKind.Equals)
						value = new BinaryExpression
						{
							FirstExpression = set.Variable, SecondExpression = set.Expression,
							BinaryExpressionType = set.AssignmentKind == AssignmentKind.AddEquals ? BinaryExpressionType.Add : BinaryExpressionType.Subtract
						};
					v.Value = Eval(value, f, v.Type);
					rowCount = 1;
					break;
				}
				case PredicateSetStatement ps:
					if ((ps.Options & SetOptions.NoCount) != 0)
						f.NoCount = ps.IsOn;
					break;
				// These statements do nothing in this stub. SQL Server acts on each of them: PRINT
				// sends a message, USE switches the database, CREATE and DROP INDEX change
				// indexes, and SET IDENTITY_INSERT allows explicit identity values.
				case SetTransactionIsolationLevelStatement _:
				case SetIdentityInsertStatement _:
				case SetRowCountStatement _:
				case SetCommandStatement _:
				case PrintStatement _:
				case UseStatement _:
				case GrantStatement _:
				case CreateIndexStatement _:
				case DropIndexStatement _:
				case AlterTableConstraintModificationStatement _:
					break;
				case IfStatement i:
					if (Test(i.Predicate, f))
						return Run(i.ThenStatement, f);
					if (i.ElseStatement != null)
						return Run(i.ElseStatement, f);
					break;
				case WhileStatement w:
					while (Test(w.Predicate, f))
					{
						Flow flow = Run(w.Statement, f);
						if (flow == Flow.Break)
							break;
						if (flow == Flow.Return)
							return flow;
					}
					break;
				case BreakStatement _:
					return Flow.Break;
				case ContinueStatement _:
					return Flow.Continue;
				case BeginEndBlockStatement b:
					return Run(b.StatementList.Statements, f);
				case TryCatchStatement tc:
				{
					var sink = new CatchSink(f.Sink);
					Flow flow = Flow.Next;
					var inner = f.Sink;
					f.Sink = sink;
					try
					{
						Guard(sink, () => flow = Run(tc.TryStatements.Statements, f));
					}
					finally
					{
						f.Sink = inner;
					}
					if (sink.Caught)
						return Run(tc.CatchStatements.Statements, f);
					return flow;
				}
				case ReturnStatement r:
					if (f.ReturnType != null)
						f.ReturnValue = r.Expression != null ? Eval(r.Expression, f, f.ReturnType) : null;
					else
						f.Status = r.Expression != null ? (int)(long)(Eval(r.Expression, f, TType.Int) ?? 0L) : 0;
					return Flow.Return;
				case RaiseErrorStatement re:
				{
					object first = Eval(re.FirstParameter, f, null);
					int severity = (int)(long)Eval(re.SecondParameter, f, TType.Int);
					var args = re.OptionalParameters.Select(p => Eval(p, f, null)).ToList();
					// A message number gives the text "Error n" here, where SQL Server looks the
					// number up among its stored messages. Severity 10 or lower is dropped, while
					// SQL Server sends it as an informational message.
					string message = first is long n ? "Error " + n : Format((string)first, args);
					if (severity > 10)
						f.Sink.Error(50000, severity, message, s.StartLine);
					break;
				}
				case ThrowStatement th:
					if (th.ErrorNumber == null)
						throw new TSqlException(50000, "THROW without arguments is not supported by the stand-in.");
					throw new TSqlException((int)(long)Eval(th.ErrorNumber, f, TType.Int), (string)Eval(th.Message, f, TType.Text));
				case ExecuteStatement ex:
					Execute(ex.ExecuteSpecification, f);
					break;
				case BeginTransactionStatement _:
					// A fixed read committed level is passed, so the session level from SET
					// TRANSACTION ISOLATION LEVEL, which SQL Server would use, has no effect.
					BeginTransaction(System.Data.IsolationLevel.ReadCommitted, null);
					break;
				case CommitTransactionStatement _:
					Commit(null);
					break;
				case RollbackTransactionStatement _:
					// A savepoint name is ignored and SAVE TRANSACTION does nothing, whereas SQL
					// Server can roll back to a named savepoint.
					Rollback(null);
					break;
				case SaveTransactionStatement _:
					break;
				case CreateTableStatement ct:
					CreateTable(ct.SchemaObjectName.BaseIdentifier.Value, ct.Definition, f);
					break;
				case DeclareTableVariableStatement dt:
					CreateTable(dt.Body.VariableName.Value, dt.Body.Definition, f);
					break;
				case CreateViewStatement cv:
					CreateView(cv.SchemaObjectName.BaseIdentifier.Value, cv.Columns, cv.SelectStatement.QueryExpression, f, false);
					break;
				case AlterViewStatement av:
					CreateView(av.SchemaObjectName.BaseIdentifier.Value, av.Columns, av.SelectStatement.QueryExpression, f, true);
					break;
				case CreateOrAlterViewStatement cav:
					CreateView(cav.SchemaObjectName.BaseIdentifier.Value, cav.Columns, cav.SelectStatement.QueryExpression, f, true);
					break;
				case ProcedureStatementBody p:
					SaveObject(p.ProcedureReference.Name.BaseIdentifier.Value, "P", Text(p), null);
					break;
				case FunctionStatementBody fn:
				{
					var ret = fn.ReturnType as ScalarFunctionReturnType ?? throw new TSqlException(50000, "Only scalar functions are supported by the stand-in.");
					SaveObject(fn.Name.BaseIdentifier.Value, "FN", Text(fn), TType.From(ret.DataType).ToString());
					break;
				}
				case AlterTableAddTableElementStatement at:
					foreach (var cd in at.Definition.ColumnDefinitions)
					{
						string table = at.SchemaObjectName.BaseIdentifier.Value;
						var info = FindTable(table) ?? throw new TSqlException(208, "Invalid object name '" + table + "'.");
						var col = new Column { Name = cd.ColumnIdentifier.Value, Type = TType.From(cd.DataType) };
						Exec("ALTER TABLE " + Emitter.Q(table) + " ADD COLUMN " + ColumnSql(cd, col, f, false));
						var cols = new List<Column>(info.Columns) { col };
						Exec("DELETE FROM __tsql_columns WHERE obj = " + Lit(info.Name));
						SaveColumns(info.Name, cols);
						schemaVersion = -1;
					}
					break;
				case DropObjectsStatement drop:
					foreach (var o in drop.Objects)
						Drop(drop, o.BaseIdentifier.Value);
					break;
				default:
					throw new TSqlException(50000, "This statement is not supported by the stand-in: " + s.GetType().Name);
			}
			return Flow.Next;
		}

		static string Format(string message, List<object> args)
		{
			int i = 0;
			// Width, precision, flags and the x, X and o conversions change nothing here; each
			// argument is written with Convert.ToString. SQL Server pads, aligns and writes hex or
			// octal as the format asks.
			return Regex.Replace(message, @"%[-+ 0#]*\d*(\.\d+)?[dsiuoxX]", m => i < args.Count ? Convert.ToString(args[i++]) : m.Value);
		}

		/// <summary>Keeps the first error of a TRY block for its CATCH block.</summary>
		sealed class CatchSink : IResultSink
		{
			readonly IResultSink inner;
			public bool Caught;

			public CatchSink(IResultSink inner)
			{
				this.inner = inner;
			}

			public void Rows(IReadOnlyList<ColumnInfo> columns, IEnumerable<object[]> rows) { inner.Rows(columns, rows); }
			public void Done(long rowCount) { inner.Done(rowCount); }
			public void ReturnStatus(int status) { inner.ReturnStatus(status); }
			public void OutputParameter(Parameter parameter) { inner.OutputParameter(parameter); }
			public void Error(int number, int severity, string message, int line) { Caught = true; }
		}

		static string Text(TSqlFragment fragment)
		{
			var sb = new StringBuilder();
			for (int i = fragment.FirstTokenIndex; i <= fragment.LastTokenIndex; i++)
				sb.Append(fragment.ScriptTokenStream[i].Text);
			return sb.ToString();
		}

		// ---- DDL ----

		string ColumnSql(ColumnDefinition cd, Column col, Frame f, bool rowid)
		{
			var sb = new StringBuilder(Emitter.Q(col.Name) + " ");
			if (rowid)
				return sb.Append("INTEGER PRIMARY KEY AUTOINCREMENT").ToString();
			sb.Append(col.Type.Affinity);
			if (col.Type.IsString)
				sb.Append(" COLLATE NOCASE");
			if (cd.Constraints.OfType<NullableConstraintDefinition>().Any(n => !n.Nullable))
				sb.Append(" NOT NULL");
			var def = cd.DefaultConstraint?.Expression ?? cd.Constraints.OfType<DefaultConstraintDefinition>().FirstOrDefault()?.Expression;
			if (def != null)
				sb.Append(" DEFAULT " + Emitter.Constant(this, f, def, col.Type));
			if (cd.Constraints.OfType<UniqueConstraintDefinition>().Any(u => !u.IsPrimaryKey))
				sb.Append(" UNIQUE");
			return sb.ToString();
		}

		/// <summary>A table, a #table (SQLite's temp schema) or a table variable (a temp table the frame drops).</summary>
		void CreateTable(string name, TableDefinition definition, Frame f)
		{
			bool isVar = name.StartsWith("@"), isTemp = isVar || name.StartsWith("#");
			if (isVar ? f.TableVars.ContainsKey(name) : isTemp ? temp.ContainsKey(name) : ObjectExists(name))
				throw new TSqlException(2714, "There is already an object named '" + name + "' in the database.");
			string declared = name;
			if (isVar)
				name = "__tv" + (++tableVars) + "_" + name.Substring(1);
			var defs = definition.ColumnDefinitions;
			var keys = new List<string>();
			foreach (var cd in defs)
				if (cd.Constraints.OfType<UniqueConstraintDefinition>().Any(u => u.IsPrimaryKey))
					keys.Add(cd.ColumnIdentifier.Value);
			var uniques = new List<List<string>>();
			foreach (var u in definition.TableConstraints.OfType<UniqueConstraintDefinition>())
			{
				var cols = u.Columns.Select(c => c.Column.MultiPartIdentifier.Identifiers.Last().Value).ToList();
				if (u.IsPrimaryKey)
					keys.AddRange(cols);
				else
					uniques.Add(cols);
			}
			var identity = defs.FirstOrDefault(d => d.IdentityOptions != null);
			if (identity != null && !(keys.Count == 1 && keys[0].Equals(identity.ColumnIdentifier.Value, StringComparison.OrdinalIgnoreCase)))
			{
				// SQLite numbers rows only through an INTEGER PRIMARY KEY: the identity becomes it, a declared key stays unique
				if (keys.Count > 0)
					uniques.Add(keys);
				keys = new List<string> { identity.ColumnIdentifier.Value };
			}
			var columns = new List<Column>();
			var parts = new List<string>();
			foreach (var cd in defs)
			{
				if (cd.ComputedColumnExpression != null)
					throw new TSqlException(50000, "Computed columns are not supported by the stand-in.");
				var col = new Column { Name = cd.ColumnIdentifier.Value, Type = TType.From(cd.DataType), Identity = cd == identity };
				columns.Add(col);
				parts.Add(ColumnSql(cd, col, f, cd == identity));
			}
			if (keys.Count > 0 && identity == null)
				parts.Add("PRIMARY KEY (" + string.Join(", ", keys.Select(Emitter.Q)) + ")");
			foreach (var u in uniques)
				parts.Add("UNIQUE (" + string.Join(", ", u.Select(Emitter.Q)) + ")");
			Exec("CREATE " + (isTemp ? "TEMP " : "") + "TABLE " + Emitter.Q(name) + " (" + string.Join(", ", parts) + ")");
			var info = new TableInfo { Name = name, Columns = columns };
			if (isVar)
				f.TableVars[declared] = info;
			else if (isTemp)
			{
				temp[name] = info;
				f.Temps.Add(name);
			}
			else
			{
				SaveObject(name, "U", null, null);
				SaveColumns(name, columns);
			}
			// Only the seed of IDENTITY(seed, increment) is used, so rows are numbered by one even
			// when SQL Server would step by another increment.
			var seed = identity?.IdentityOptions.IdentitySeed;
			if (seed != null)
			{
				long first = (long)Eval(seed, f, TType.BigInt);
				if (first != 1)
					Exec("INSERT INTO sqlite_sequence (name, seq) VALUES (" + Lit(name) + ", " + (first - 1) + ")");
			}
			schemaVersion = -1;
		}

		void CreateView(string name, IList<Identifier> names, QueryExpression q, Frame f, bool replace)
		{
			Emitted e = Emitter.View(this, f, q);
			var columns = e.Columns.Select((c, i) => new Column { Name = names.Count > 0 ? names[i].Value : c.Name, Type = c.Type }).ToList();
			if (replace && ObjectExists(name))
			{
				Exec("DROP VIEW IF EXISTS " + Emitter.Q(name));
				DropObject(name);
			}
			else if (ObjectExists(name))
				throw new TSqlException(2714, "There is already an object named '" + name + "' in the database.");
			Exec("CREATE VIEW " + Emitter.Q(name) + " (" + string.Join(", ", columns.Select(c => Emitter.Q(c.Name))) + ") AS " + e.Sql);
			SaveObject(name, "V", null, null);
			SaveColumns(name, columns);
			schemaVersion = -1;
		}

		void Drop(DropObjectsStatement drop, string name)
		{
			string[] o = name.StartsWith("#") ? (temp.ContainsKey(name) ? new[] { "U" } : null) : FindObject(name);
			string kind = drop is DropTableStatement ? "U" : drop is DropViewStatement ? "V" : drop is DropProcedureStatement ? "P" : drop is DropFunctionStatement ? "FN" : "?";
			if (o == null || o[0] != kind)
			{
				if (drop.IsIfExists)
					return;
				throw new TSqlException(3701, "Cannot drop the object '" + name + "', because it does not exist or you do not have permission.");
			}
			if (kind == "U")
				Exec("DROP TABLE " + Emitter.Q(name));
			else if (kind == "V")
				Exec("DROP VIEW " + Emitter.Q(name));
			if (name.StartsWith("#"))
				temp.Remove(name);
			else
				DropObject(name);
		}

		// ---- EXEC, procedures and functions ----

		void Execute(ExecuteSpecification spec, Frame f)
		{
			if (spec.ExecutableEntity is ExecutableStringList list)
			{
				var sql = new StringBuilder();
				foreach (var part in list.Strings)
					sql.Append((string)Eval(part, f, TType.Text));
				var frame = new Frame { Sink = f.Sink, NoCount = f.NoCount };
				// With proc false, #tables made inside the dynamic batch outlive it here. In SQL
				// Server they are dropped when that EXEC ends.
				foreach (var batch in engine.Parse(sql.ToString(), false).Batches)
					RunFrame(batch.Statements, frame, false);
				return;
			}
			var proc = (ExecutableProcedureReference)spec.ExecutableEntity;
			string name = proc.ProcedureReference.ProcedureReference != null
				? proc.ProcedureReference.ProcedureReference.Name.BaseIdentifier.Value
				: (string)Eval(proc.ProcedureReference.ProcedureVariable, f, TType.Text);
			var args = new List<Arg>();
			foreach (var p in proc.Parameters)
			{
				var a = new Arg { Name = p.Variable?.Name ?? "" };
				if (p.ParameterValue is DefaultLiteral)
					a.Default = true;
				else
				{
					a.Value = Eval(p.ParameterValue, f, null);
					if (p.ParameterValue is VariableReference vr)
					{
						a.Type = f.Get(vr.Name).Type;
						if (p.IsOutput)
							a.Target = f.Get(vr.Name);
					}
				}
				args.Add(a);
			}
			int status = Call(name, args, f);
			if (spec.Variable != null)
				f.Get(spec.Variable.Name).Value = (long)status;
		}

		/// <summary>Runs a stored procedure (or sp_executesql) with its arguments; returns its status.</summary>
		int Call(string name, List<Arg> args, Frame caller)
		{
			// Database and schema parts are dropped, so a three-part name finds the procedure in
			// the current catalog.
			name = name.Split('.').Last().Trim('[', ']');
			var frame = new Frame { Sink = caller.Sink, NoCount = caller.NoCount };
			IList<TSqlStatement> body;
			if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
			{
				if (args.Count == 0)
					throw new TSqlException(201, "Procedure or function 'sp_executesql' expects parameter '@statement', which was not supplied.");
				string declaration = args.Count > 1 ? (string)args[1].Value : null;
				if (!string.IsNullOrWhiteSpace(declaration))
				{
					var declared = (DeclareVariableStatement)engine.Parse("DECLARE " + Regex.Replace(declaration, @"\s+(OUTPUT|OUT)\b", "", RegexOptions.IgnoreCase), true).Batches[0].Statements[0];
					var outputs = new HashSet<string>(Regex.Matches(declaration, @"(@\w+)[^,]*\b(OUTPUT|OUT)\b", RegexOptions.IgnoreCase).Select(m => m.Groups[1].Value), StringComparer.OrdinalIgnoreCase);
					int position = 2;
					foreach (var d in declared.Declarations)
					{
						var type = TType.From(d.DataType);
						string pname = d.VariableName.Value;
						Arg a = args.Skip(2).FirstOrDefault(x => x.Name.Equals(pname, StringComparison.OrdinalIgnoreCase))
							?? (position < args.Count && args[position].Name.Length == 0 ? args[position] : null);
						position++;
						frame.Vars[pname] = new Var { Type = type, Value = a == null || a.Default ? null : Values.Convert(a.Value, type, 0, a.Type) };
					}
					body = engine.Parse((string)args[0].Value, true).Batches.SelectMany(b => b.Statements).ToList();
					RunFrame(body, frame, false);
					foreach (var a in args.Skip(2).Where(x => x.Output && outputs.Contains(x.Name)))
						SetOutput(a, frame.Vars[a.Name]);
					return frame.Status ?? 0;
				}
				body = engine.Parse((string)args[0].Value, true).Batches.SelectMany(b => b.Statements).ToList();
				RunFrame(body, frame, false);
				return frame.Status ?? 0;
			}
			string[] o = FindObject(name);
			if (o == null || o[0] != "P")
				throw new TSqlException(2812, "Could not find stored procedure '" + name + "'.");
			var proc = (ProcedureStatementBody)engine.Parse(o[1], true).Batches[0].Statements[0];
			var parameters = proc.Parameters;
			if (args.Count(a => a.Name.Length == 0) > parameters.Count)
				throw new TSqlException(8144, "Procedure or function " + name + " has too many arguments specified.");
			foreach (var a in args.Where(a => a.Name.Length > 0))
				if (!parameters.Any(p => p.VariableName.Value.Equals(a.Name, StringComparison.OrdinalIgnoreCase)))
					throw new TSqlException(8145, a.Name + " is not a parameter for procedure " + name + ".");
			var bound = new List<(Arg, Var)>();
			for (int i = 0; i < parameters.Count; i++)
			{
				var p = parameters[i];
				var type = TType.From(p.DataType);
				string pname = p.VariableName.Value;
				Arg a = args.FirstOrDefault(x => x.Name.Equals(pname, StringComparison.OrdinalIgnoreCase))
					?? (i < args.Count && args[i].Name.Length == 0 ? args[i] : null);
				object value;
				if (a != null && !a.Default)
					value = Values.Convert(a.Value, type, 0, a.Type);
				else if (p.Value != null)
					value = Eval(p.Value, frame, type);
				else
					throw new TSqlException(201, "Procedure or function '" + name + "' expects parameter '" + pname + "', which was not supplied.");
				var v = frame.Vars[pname] = new Var { Type = type, Value = value };
				if (a != null)
					bound.Add((a, v));
			}
			RunFrame(proc.StatementList?.Statements ?? new List<TSqlStatement>(), frame, true);
			foreach (var (a, v) in bound)
				if (a.Output)
					SetOutput(a, v);
			return frame.Status ?? 0;
		}

		/// <summary>Runs the statements of a batch, procedure or function; then drops its table variables and, for a
		/// procedure, the #tables it made.</summary>
		void RunFrame(IList<TSqlStatement> statements, Frame f, bool proc)
		{
			try
			{
				Run(statements, f);
			}
			finally
			{
				foreach (var t in f.TableVars.Values)
					Exec("DROP TABLE IF EXISTS temp." + Emitter.Q(t.Name));
				f.TableVars.Clear();
				foreach (string t in proc ? f.Temps.Where(temp.ContainsKey).ToList() : new List<string>())
				{
					Exec("DROP TABLE IF EXISTS temp." + Emitter.Q(t));
					temp.Remove(t);
				}
			}
		}

		static void SetOutput(Arg a, Var v)
		{
			if (a.Target != null)
				a.Target.Value = Values.Convert(v.Value, a.Target.Type, 0, v.Type);
			else
			{
				a.Value = Values.Convert(v.Value, a.Type, 0, v.Type);
			}
		}

		/// <summary>A scalar user-defined function, called from SQLite while a statement runs.</summary>
		internal object CallFunction(string name, object[] args)
		{
			string[] o = FindObject(name);
			if (o == null || o[0] != "FN")
				throw new TSqlException(4121, "Cannot find the user-defined function '" + name + "'.");
			// The body runs through the general interpreter, so INSERT, UPDATE, EXEC or
			// transactions inside a function execute here. SQL Server rejects such side effects
			// when the function is created.
			var fn = (FunctionStatementBody)engine.Parse(o[1], true).Batches[0].Statements[0];
			var frame = new Frame { Sink = new NullSink(), NoCount = true, ReturnType = TType.From(((ScalarFunctionReturnType)fn.ReturnType).DataType) };
			for (int i = 0; i < fn.Parameters.Count; i++)
			{
				var p = fn.Parameters[i];
				var type = TType.From(p.DataType);
				object v = i < args.Length && !(args[i] is DBNull) ? args[i] : null;
				frame.Vars[p.VariableName.Value] = new Var { Type = type, Value = Values.Convert(v, type, 0, null) };
			}
			int saved = line;
			RunFrame(fn.StatementList.Statements, frame, true);
			line = saved;
			return frame.ReturnValue ?? DBNull.Value;
		}

		sealed class NullSink : IResultSink
		{
			public void Rows(IReadOnlyList<ColumnInfo> columns, IEnumerable<object[]> rows) { throw new TSqlException(444, "Select statements included within a function cannot return data to a client."); }
			public void Done(long rowCount) { }
			public void ReturnStatus(int status) { }
			public void OutputParameter(Parameter parameter) { }
			public void Error(int number, int severity, string message, int line) { throw new TSqlException(number, message); }
		}
	}
}
