// Stand-in for the Unity engine (WWW, WWWForm): real HTTP GET and form POST through HttpClient.
// With the UNITY_WWW_ADDRESS setting, the host of every url is replaced by that address (path and
// query kept), so the game's requests reach the stand-in servers on this machine.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty)); }
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
		readonly Task task;
		byte[] body;
		string failure;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				failure = "Could not resolve host: no network";
				task = Task.CompletedTask;
				return;
			}
			HttpContent content = form == null ? null : new FormUrlEncodedContent(form.fields);
			task = Send(Route(url), content);
		}

		public string url { get; private set; }

		static string Route(string url)
		{
			if (string.IsNullOrEmpty(HostSettings.wwwAddress))
				return url;
			var uri = new Uri(url);
			return HostSettings.wwwAddress.TrimEnd('/') + uri.PathAndQuery;
		}

		async Task Send(string target, HttpContent content)
		{
			try
			{
				HttpResponseMessage response = content == null ? await client.GetAsync(target) : await client.PostAsync(target, content);
				body = await response.Content.ReadAsByteArrayAsync();
				if (!response.IsSuccessStatusCode)
					failure = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				failure = e.GetBaseException().Message;
			}
		}

		/// <summary>Engine side: waits (in wall time) for the request to finish.</summary>
		internal bool WaitDone()
		{
			task.Wait(TimeSpan.FromSeconds(30));
			return true;
		}

		public bool isDone { get { return task.IsCompleted; } }

		public string error { get { return isDone ? failure : null; } }

		public byte[] bytes { get { return isDone && body != null ? body : new byte[0]; } }

		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public string data { get { return text; } }

		public Texture2D texture { get { return Texture2D.FromImage(bytes) ?? new Texture2D(8, 8); } }

		public void Dispose() { }
	}
}
