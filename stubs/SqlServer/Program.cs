// Stand-in for the SQL Server database server: listens for TDS clients on 127.0.0.1 and runs their requests.
// dotnet run --project stubs/SqlServer -- [--port 1433] [--data DIR] [--schema DIR]
// The defaults are data/ (git-ignored) in this project's folder and 002_RALTEZA/db beside stubs/; paths given on the
// command line are taken from the current folder. --port 0 takes a free port. "listening on 127.0.0.1:PORT" tells it is ready.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using SqlServerStandIn.Tds;

namespace SqlServerStandIn
{
	static class Program
	{
		static int Main(string[] args)
		{
			int port = 1433;
			string project = ProjectDirectory();
			string data = Path.Combine(project, "data"), schema = Path.Combine(project, "..", "..", "002_RALTEZA", "db");
			for (int i = 0; i < args.Length; i += 2)
			{
				string value = i + 1 < args.Length ? args[i + 1] : null;
				if (args[i] == "--port" && int.TryParse(value, out port))
					continue;
				if (args[i] == "--data" && value != null)
					data = value;
				else if (args[i] == "--schema" && value != null)
					schema = value;
				else
				{
					Console.Error.WriteLine("usage: SqlServer [--port N] [--data DIR] [--schema DIR]");
					return 2;
				}
			}
			data = Path.GetFullPath(data);
			schema = Path.GetFullPath(schema);
			IEngine engine = new TSql.TSqlEngine(data, schema);
			var listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Console.WriteLine("data {0}, schema {1}", data, schema);
			Console.WriteLine("listening on 127.0.0.1:{0}", ((IPEndPoint)listener.LocalEndpoint).Port);
			for (int connections = 1; ; connections++)
			{
				var connection = new TdsConnection(listener.AcceptTcpClient(), engine, connections);
				new Thread(connection.Run) { IsBackground = true }.Start();
			}
		}

		/// <summary>The folder of SqlServer.csproj, above the built program; else the current folder.</summary>
		static string ProjectDirectory()
		{
			for (var folder = new DirectoryInfo(AppContext.BaseDirectory); folder != null; folder = folder.Parent)
				if (File.Exists(Path.Combine(folder.FullName, "SqlServer.csproj")))
					return folder.FullName;
			return Directory.GetCurrentDirectory();
		}
	}
}
