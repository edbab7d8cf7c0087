// Stand-in for the game's web servers (promo feed, promo images, feedback and contest forms): one
// small HTTP server on 127.0.0.1 that answers by path and records the forms posted to it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

public class GameServer {
	// One received POST: its path and its form fields.
	public class ReceivedPost {
		public readonly string path;
		public readonly Dictionary<string, string> fields;

		public ReceivedPost(string path, Dictionary<string, string> fields) {
			this.path = path;
			this.fields = fields;
		}
	}

	// Served at /yoyo/promo.json with {self} replaced by the base address.
	public string promoJson;

	// Raised on the server's thread for each recorded POST.
	public event Action<ReceivedPost> postReceived;

	readonly int requestedPort;
	readonly List<ReceivedPost> posts = new List<ReceivedPost>();
	HttpListener listener;
	Thread thread;
	byte[] png;

	public string baseAddress { get; private set; }

	public GameServer(int port = 0) {
		requestedPort = port;
		string promoPath = Path.Combine(AppContext.BaseDirectory, "promo.json");
		if(!File.Exists(promoPath)) {
			promoPath = Path.Combine(Path.GetDirectoryName(typeof(GameServer).Assembly.Location), "promo.json");
		}
		promoJson = File.ReadAllText(promoPath);
	}

	// Starts listening; returns the base address, e.g. "http://127.0.0.1:8080".
	public string Start() {
		if(listener != null) {
			throw new InvalidOperationException("The server is already started.");
		}
		png = new Texture2D(8, 8).EncodeToPNG();
		int port = requestedPort != 0 ? requestedPort : freePort();
		baseAddress = "http://127.0.0.1:" + port;
		HttpListener running = new HttpListener();
		running.Prefixes.Add(baseAddress + "/");
		running.Start();
		listener = running;
		thread = new Thread(() => serve(running));
		thread.IsBackground = true;
		thread.Name = "GameServer";
		thread.Start();
		return baseAddress;
	}

	public void Stop() {
		if(listener == null) {
			return;
		}
		listener.Close();
		thread.Join(5000);
		listener = null;
		thread = null;
	}

	// A copy of the POSTs received so far, oldest first.
	public List<ReceivedPost> GetPosts() {
		lock(posts) {
			return new List<ReceivedPost>(posts);
		}
	}

	public void ClearPosts() {
		lock(posts) {
			posts.Clear();
		}
	}

	static int freePort() {
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	void serve(HttpListener running) {
		while(true) {
			HttpListenerContext context;
			try {
				context = running.GetContext();
			}
			catch(Exception) {
				// Stop closed the listener.
				return;
			}
			try {
				handle(context);
			}
			catch(Exception e) {
				Console.Error.WriteLine("GameServer: " + context.Request.Url + ": " + e.Message);
				try {
					context.Response.Abort();
				}
				catch(Exception) {
				}
			}
		}
	}

	void handle(HttpListenerContext context) {
		HttpListenerRequest request = context.Request;
		string path = request.Url.AbsolutePath;
		if(request.HttpMethod == "GET" && path == "/yoyo/promo.json" && promoJson != null) {
			answer(context, 200, "application/json", Encoding.UTF8.GetBytes(promoJson.Replace("{self}", baseAddress)));
		}
		else if(request.HttpMethod == "GET" && path.StartsWith("/images/") && path.EndsWith(".png")) {
			answer(context, 200, "image/png", png);
		}
		else if(request.HttpMethod == "POST" && (path == "/feedback/submit" || path == "/submit")) {
			string body;
			using(StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8)) {
				body = reader.ReadToEnd();
			}
			ReceivedPost post = new ReceivedPost(path, parseForm(body));
			lock(posts) {
				posts.Add(post);
			}
			Action<ReceivedPost> handler = postReceived;
			if(handler != null) {
				handler(post);
			}
			answer(context, 200, "text/plain", Encoding.UTF8.GetBytes("ok"));
		}
		else {
			answer(context, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
		}
	}

	static Dictionary<string, string> parseForm(string body) {
		Dictionary<string, string> fields = new Dictionary<string, string>();
		foreach(string pair in body.Split('&')) {
			if(pair.Length == 0) {
				continue;
			}
			int equals = pair.IndexOf('=');
			string name = equals < 0 ? pair : pair.Substring(0, equals);
			string value = equals < 0 ? "" : pair.Substring(equals + 1);
			fields[WebUtility.UrlDecode(name)] = WebUtility.UrlDecode(value);
		}
		return fields;
	}

	static void answer(HttpListenerContext context, int status, string contentType, byte[] body) {
		HttpListenerResponse response = context.Response;
		response.StatusCode = status;
		response.ContentType = contentType;
		response.ContentLength64 = body.Length;
		response.OutputStream.Write(body, 0, body.Length);
		response.Close();
	}
}
