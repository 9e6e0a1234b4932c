// Stand-in for UnityEngine.WWW and WWWForm: a real, synchronous HTTP request (10 s timeout). WWW.HostMap (from
// the environment variable WWW_HOSTS, "name=host:port;name2=host:port") sends a URL's host name to an address
// on this machine; a host that is neither mapped nor local is not contacted (the request fails).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	public sealed class WWW : IDisposable
	{
		public static Dictionary<string, string> HostMap = ParseHosts(Environment.GetEnvironmentVariable("WWW_HOSTS"));
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		public string url { get; private set; }
		byte[] bytes;
		public string error { get; private set; }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			bytes = new byte[0];
			try
			{
				HttpRequestMessage req = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, MapUrl(url));
				if (form != null) req.Content = new FormUrlEncodedContent(form.fields);
				// The response is read in full before the constructor returns, whereas Unity's WWW
				// downloads in the background and callers wait on isDone or yield it.
				using (HttpResponseMessage res = http.Send(req))
				{
					MemoryStream ms = new MemoryStream();
					res.Content.ReadAsStream().CopyTo(ms);
					bytes = ms.ToArray();
					if (!res.IsSuccessStatusCode) error = (int)res.StatusCode + " " + res.ReasonPhrase;
				}
			}
			catch (Exception e) { error = e.Message; }
		}

		static Uri MapUrl(string url)
		{
			Uri u = new Uri(url);
			string to;
			if (HostMap.TryGetValue(u.Host, out to))
			{
				UriBuilder b = new UriBuilder(u);
				int colon = to.LastIndexOf(':');
				b.Host = colon < 0 ? to : to.Substring(0, colon);
				if (colon >= 0) b.Port = int.Parse(to.Substring(colon + 1));
				return b.Uri;
			}
			if (u.IsLoopback) return u;
			throw new InvalidOperationException("no WWW host mapping for " + u.Host);
		}

		static Dictionary<string, string> ParseHosts(string s)
		{
			Dictionary<string, string> map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			foreach (string pair in (s ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries))
			{
				int eq = pair.IndexOf('=');
				if (eq > 0) map[pair.Substring(0, eq).Trim()] = pair.Substring(eq + 1).Trim();
			}
			return map;
		}

		public static string UnEscapeURL(string s) { return WebUtility.UrlDecode(s); }
		/// <summary>
		/// Empty in this stub, while Unity's Dispose aborts a download that is still running.
		/// </summary>
		public void Dispose() { }
	}
}
