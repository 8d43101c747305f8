using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using RALTEZA;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Starts the SQL Server stand-in (stubs/SqlServer) on a free port with a fresh data folder, so
	/// its catalogs are made from 002_RALTEZA/db, and points every connection string of 002 at it.
	/// Stops the server and removes the folder at dispose.
	/// </summary>
	public class SqlServerFixture : IDisposable
	{
		private readonly Process server;
		private readonly string dataFolder;
		private readonly StringBuilder output = new StringBuilder();

		/// <summary>
		/// The connection string of the catalog 002 works on in the tests (CCPMTEST).
		/// </summary>
		public string ConnectionString { get; private set; }

		public SqlServerFixture()
		{
			string root = RepositoryRoot();
			string program = Path.Combine(root, "stubs", "SqlServer", "bin", "Debug", "net10.0", "SqlServer.dll");
			dataFolder = Path.Combine(Path.GetTempPath(), "ralteza-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dataFolder);

			ProcessStartInfo start = new ProcessStartInfo("dotnet", string.Format("\"{0}\" --port 0 --data \"{1}\" --schema \"{2}\"", program, dataFolder, Path.Combine(root, "002_RALTEZA", "db")));
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			start.RedirectStandardError = true;
			int port = 0;
			using (ManualResetEvent ready = new ManualResetEvent(false))
			{
				server = new Process();
				server.StartInfo = start;
				server.OutputDataReceived += delegate (object sender, DataReceivedEventArgs e)
				{
					if (e.Data == null)
					{
						return;
					}
					lock (output)
					{
						output.AppendLine(e.Data);
					}
					Match listening = Regex.Match(e.Data, @"listening on 127\.0\.0\.1:(\d+)");
					if (listening.Success)
					{
						port = int.Parse(listening.Groups[1].Value);
						ready.Set();
					}
				};
				server.ErrorDataReceived += delegate (object sender, DataReceivedEventArgs e)
				{
					if (e.Data != null)
					{
						lock (output)
						{
							output.AppendLine(e.Data);
						}
					}
				};
				server.Start();
				server.BeginOutputReadLine();
				server.BeginErrorReadLine();
				if (!ready.WaitOne(TimeSpan.FromSeconds(60)))
				{
					Dispose();
					throw new InvalidOperationException("The SQL Server stand-in did not start: " + Output);
				}
			}

			ConnectionString = CatalogConnectionString(port, "CCPMTEST");
			GlobalSettings.TestConnectionString = ConnectionString;
			GlobalSettings.DevConnectionString = ConnectionString;
			GlobalSettings.ConnectionStringRALTEZA3 = CatalogConnectionString(port, "RALTEZA3");
			GlobalSettings.IsTestDB = true;
			GlobalSettings.ConnectionString = ConnectionString;
		}

		/// <summary>
		/// What the server printed so far.
		/// </summary>
		public string Output
		{
			get
			{
				lock (output)
				{
					return output.ToString();
				}
			}
		}

		private static string CatalogConnectionString(int port, string catalog)
		{
			// A catalog's first connection waits while the server runs the schema scripts.
			return string.Format("Data Source=127.0.0.1,{0};Initial Catalog={1};User ID=ralteza;Password=ralteza;Connect Timeout=120;", port, catalog);
		}

		/// <summary>
		/// The folder holding Solution.sln, above the test assembly.
		/// </summary>
		private static string RepositoryRoot()
		{
			for (DirectoryInfo folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); folder != null; folder = folder.Parent)
			{
				if (File.Exists(Path.Combine(folder.FullName, "Solution.sln")))
				{
					return folder.FullName;
				}
			}
			throw new DirectoryNotFoundException("Solution.sln not found above " + AppDomain.CurrentDomain.BaseDirectory);
		}

		public void Dispose()
		{
			try
			{
				if (!server.HasExited)
				{
					server.Kill();
					server.WaitForExit(10000);
				}
			}
			catch (InvalidOperationException)
			{
				// The process never started or is gone already.
			}
			server.Dispose();
			try
			{
				Directory.Delete(dataFolder, true);
			}
			catch (IOException)
			{
			}
		}
	}

	/// <summary>
	/// Every test class of 002 that needs the database joins this collection, so they share one
	/// server and run one after the other.
	/// </summary>
	[CollectionDefinition("SqlServer")]
	public class SqlServerCollection : ICollectionFixture<SqlServerFixture>
	{
	}
}
