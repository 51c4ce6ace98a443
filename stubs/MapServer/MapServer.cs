// MapServer: a stand-in for the game's level server, which cannot be had here. It keeps maps
// (levels) and their ratings in memory only (every start begins empty, ids from 1) and listens
// on loopback only (127.0.0.1, also named localhost).
// Start it: cd stubs/MapServer && dotnet run -- [port]   (port: first argument, else
// MAP_SERVER_PORT, else 8080). In a test, new Server(0) picks a free port; Url says which.
//   POST /maps               {field: value, ...} -> [newId], or [] when "data" is missing or ""
//   POST /maps/{id}/ratings  {name: int, ...}    -> [id] (ratings merged)
//   PUT  /maps/{id}          {field: value, ...} -> [id] (the given fields replaced)
//   GET  /maps/{id}                              -> [{"id": id, ...fields..., "ratings": {...}}]
// Errors: 404 {"error":"Map <id> not found."}, 400 {"error":"Bad request: ..."}, other paths 404/405.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace MapServer
{
	public class Server : IDisposable
	{
		class Map
		{
			public Dictionary<string, JsonElement> Fields = new Dictionary<string, JsonElement>();
			public Dictionary<string, int> Ratings = new Dictionary<string, int>();
		}

		class Failure(int status, string message) : Exception(message)
		{
			public int Status = status;
		}

		readonly HttpListener listener = new HttpListener();
		readonly Dictionary<int, Map> maps = new Dictionary<int, Map>();
		readonly object gate = new object();
		int nextId = 1;

		public string Url { get; private set; }

		public Server(int port)
		{
			if (port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			Url = "http://127.0.0.1:" + port + "/";
			listener.Prefixes.Add(Url);
			listener.Prefixes.Add("http://localhost:" + port + "/"); // the client's default address names localhost
			listener.Start();
			new Thread(Loop) { IsBackground = true }.Start();
		}

		public void Dispose()
		{
			listener.Close();
		}

		void Loop()
		{
			while (listener.IsListening)
			{
				try
				{
					HttpListenerContext context = listener.GetContext();
					ThreadPool.QueueUserWorkItem(_ => Serve(context));
				}
				catch (Exception)
				{
					return; // the listener was closed
				}
			}
		}

		void Serve(HttpListenerContext context)
		{
			int status = 200;
			string reply;
			try
			{
				reply = Handle(context.Request);
			}
			catch (Exception e)
			{
				status = e is Failure f ? f.Status : 500;
				reply = JsonSerializer.Serialize(new Dictionary<string, string> { { "error", e.Message } });
			}
			try
			{
				context.Response.StatusCode = status;
				context.Response.ContentType = "application/json; charset=utf-8";
				context.Response.Close(Encoding.UTF8.GetBytes(reply), true);
			}
			catch (Exception)
			{
				// the client went away, or the listener already answered (as with 411)
			}
		}

		string Handle(HttpListenerRequest request)
		{
			string path = request.Url.AbsolutePath, method = request.HttpMethod;
			string[] parts = path.Trim('/').Split('/');
			if (parts[0] != "maps" || parts.Length > 3 || (parts.Length == 3 && parts[2] != "ratings"))
				throw new Failure(404, "No such path: " + path);
			string allowed = parts.Length != 2 ? "POST" : method == "GET" ? "GET" : "PUT";
			if (method != allowed)
				throw new Failure(405, "Method " + method + " is not allowed on " + path + ".");
			int id = 0;
			if (parts.Length > 1 && !int.TryParse(parts[1], NumberStyles.None, CultureInfo.InvariantCulture, out id))
				throw new Failure(404, "Map " + parts[1] + " not found.");
			Dictionary<string, JsonElement> fields = new Dictionary<string, JsonElement>();
			Dictionary<string, int> ratings = new Dictionary<string, int>();
			if (method != "GET")
			{
				try
				{
					JsonElement body;
					using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
						body = JsonSerializer.Deserialize<JsonElement>(reader.ReadToEnd());
					if (body.ValueKind != JsonValueKind.Object)
						throw new JsonException("the body must be a JSON object, not " + body.ValueKind + ".");
					if (parts.Length == 3)
						ratings = body.Deserialize<Dictionary<string, int>>();
					else
						fields = body.Deserialize<Dictionary<string, JsonElement>>();
				}
				catch (JsonException e)
				{
					throw new Failure(400, "Bad request: " + e.Message);
				}
			}
			if (parts.Length == 1 && (!fields.TryGetValue("data", out JsonElement data)
				|| data.ValueKind == JsonValueKind.Null || (data.ValueKind == JsonValueKind.String && data.GetString() == "")))
				return "[]"; // the level is not registered
			lock (gate)
			{
				if (parts.Length == 1)
					maps[id = nextId++] = new Map();
				if (!maps.TryGetValue(id, out Map map))
					throw new Failure(404, "Map " + id + " not found.");
				if (method == "GET")
				{
					Dictionary<string, object> reply = new Dictionary<string, object> { { "id", id } };
					foreach (KeyValuePair<string, JsonElement> field in map.Fields)
						reply.TryAdd(field.Key, field.Value);
					reply["ratings"] = map.Ratings;
					return JsonSerializer.Serialize(new object[] { reply });
				}
				foreach (KeyValuePair<string, JsonElement> field in fields)
					map.Fields[field.Key] = field.Value;
				foreach (KeyValuePair<string, int> rating in ratings)
					map.Ratings[rating.Key] = rating.Value;
				return "[" + id + "]";
			}
		}
	}
}
