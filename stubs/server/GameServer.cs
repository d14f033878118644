// Stand-in for the game's web service (rest.php): a small HTTP service on 127.0.0.1. The program reaches
// it through http_proxy, so every host name the game asks for lands here. methodName=user.add checks its
// parameters and keeps the user; any other GET answers 200.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Server
{
	public sealed class GameServer : IDisposable
	{
		/// <summary>What user.add needs: the key and the three fields (a guest has no e-mail or phone, so these may be empty; the name may not).</summary>
		static readonly string[] UserFields = { "applicationKey", "name", "email", "phoneNumber" };
		readonly WebApplication app;
		readonly TextWriter log;
		/// <summary>The users kept by user.add, each with its fields as received.</summary>
		public readonly List<Dictionary<string, string>> Users = new List<Dictionary<string, string>>();
		public string Url { get; }

		GameServer(int port, TextWriter log)
		{
			this.log = log;
			WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
			builder.Logging.ClearProviders();
			builder.WebHost.UseUrls("http://127.0.0.1:" + port);
			app = builder.Build();
			app.Run(Answer);
			app.StartAsync().GetAwaiter().GetResult();
			Url = app.Urls.First();
		}

		/// <summary>Starts the service on 127.0.0.1 (port 0: any free port; Url tells which).</summary>
		public static GameServer Start(int port = 0, TextWriter log = null) { return new GameServer(port, log ?? Console.Out); }

		Task Answer(HttpContext context)
		{
			HttpRequest request = context.Request;
			string url = "http://" + request.Host + request.Path + request.QueryString;
			if (request.Method != "GET") return Reply(context, 405, url, "");
			if (request.Query["methodName"] != "user.add") return Reply(context, 200, url, "");
			string missing = UserFields.FirstOrDefault(f => !request.Query.ContainsKey(f)) ?? (request.Query["name"] == "" ? "name" : null);
			string info;
			if (missing == null)
			{
				var user = UserFields.Skip(1).ToDictionary(f => f, f => (string)request.Query[f]);
				lock (Users) { Users.Add(user); info = "user " + Users.Count + " saved"; }
			}
			else info = "missing field: " + missing;
			return Reply(context, 200, url, JsonSerializer.Serialize(new Dictionary<string, string> { ["responseCode"] = missing == null ? "1" : "0", ["responseInfo"] = info }));
		}

		Task Reply(HttpContext context, int status, string url, string body)
		{
			lock (log) { log.WriteLine("server: " + context.Request.Method + " " + url + " -> " + status + (body == "" ? "" : " " + body)); log.Flush(); }
			context.Response.StatusCode = status;
			return body == "" ? Task.CompletedTask : context.Response.WriteAsync(body);
		}

		/// <summary>Returns when the process is told to stop (Ctrl+C, SIGTERM).</summary>
		public void WaitForShutdown() { app.WaitForShutdownAsync().GetAwaiter().GetResult(); }

		public void Dispose() { app.StopAsync().GetAwaiter().GetResult(); ((IDisposable)app).Dispose(); }
	}
}
