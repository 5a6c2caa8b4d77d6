// Stand-in for Google Drive (REST v3, app data folder) and its OAuth token endpoint: an HTTP server on 127.0.0.1, files in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace Drive
{
	public class DriveServer : IDisposable
	{
		class Entry { public string Id, Name; public byte[] Data = new byte[0]; public DateTime Modified = DateTime.UtcNow; }

		/// <summary>Address the driver's base address is set to.</summary>
		public readonly string BaseUrl;
		/// <summary>Client ids the token endpoint refuses.</summary>
		public readonly HashSet<string> RefusedClients = new HashSet<string>();
		readonly HttpListener m_listener = new HttpListener();
		readonly HashSet<string> m_tokens = new HashSet<string>();
		readonly Dictionary<string, Entry> m_files = new Dictionary<string, Entry>();
		int m_nextId;

		public DriveServer()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			BaseUrl = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
			probe.Stop();
			m_listener.Prefixes.Add(BaseUrl);
			m_listener.Start();
			m_listener.BeginGetContext(Next, null);
		}

		void Next(IAsyncResult ar)
		{
			HttpListenerContext c;
			try { c = m_listener.EndGetContext(ar); } catch (Exception) { return; }
			m_listener.BeginGetContext(Next, null);
			Handle(c);
		}

		public void Dispose() { m_listener.Close(); }

		void Handle(HttpListenerContext c)
		{
			HttpListenerRequest q = c.Request;
			MemoryStream ms = new MemoryStream();
			q.InputStream.CopyTo(ms);
			string text = Encoding.UTF8.GetString(ms.ToArray()), path = q.Url.AbsolutePath, method = q.HttpMethod, json = null;
			byte[] data = null;
			int status = 200;
			Match m;
			Entry e;
			lock (m_files) {
				if (path == "/oauth2/v4/token") {
					// Any non-empty client id that is not in RefusedClients gets a token. Unlike
					// Google's endpoint, this one checks no secret, refresh token or grant type,
					// and its tokens never expire, whatever expires_in says.
					string id = Uri.UnescapeDataString(Regex.Match(text, "client_id=([^&]*)").Groups[1].Value);
					if (id == "" || RefusedClients.Contains(id)) {
						status = 401;
						json = "{\"error\":\"unauthorized_client\",\"error_description\":\"Unauthorized client: " + id + "\"}";
					} else {
						string token = Guid.NewGuid().ToString("N");
						m_tokens.Add(token);
						json = "{\"access_token\":\"" + token + "\",\"token_type\":\"Bearer\",\"expires_in\":3600}";
					}
				} else if (!m_tokens.Contains((q.Headers["Authorization"] ?? "").Replace("Bearer ", ""))) {
					status = 401;
					json = Error(401, "Invalid Credentials");
				} else if (path == "/drive/v3/files" && method == "GET") {
					// Only the name='…' term of q is used and the others are ignored, unlike
					// Drive, which applies the whole query.
					string name = Regex.Match(q.QueryString["q"] ?? "", "name='([^']*)'").Groups[1].Value;
					json = "{\"files\":[" + string.Join(",", m_files.Values.Where(f => f.Name == name).Select(Json)) + "]}";
				} else if (path == "/drive/v3/files" && method == "POST") {
					e = new Entry { Id = "f" + ++m_nextId, Name = Regex.Match(text, "\"name\":\"([^\"]*)\"").Groups[1].Value };
					m_files[e.Id] = e;
					json = Json(e);
				} else if (!(m = Regex.Match(path, "^/(upload/)?drive/v3/files/([^/]+)$")).Success || !m_files.TryGetValue(m.Groups[2].Value, out e)) {
					status = 404;
					json = Error(404, "File not found: " + path.Substring(path.LastIndexOf('/') + 1) + ".");
				} else if (method == "PATCH") {
					e.Data = ms.ToArray();
					e.Modified = DateTime.UtcNow;
					json = Json(e);
				} else if (method == "DELETE") {
					m_files.Remove(e.Id);
					status = 204;
				} else
					data = e.Data;
			}
			c.Response.StatusCode = status;
			if (json != null) {
				c.Response.ContentType = "application/json; charset=UTF-8";
				data = Encoding.UTF8.GetBytes(json);
			}
			if (data != null) c.Response.OutputStream.Write(data, 0, data.Length);
			c.Response.Close();
		}

		static string Json(Entry e)
		{
			return "{\"id\":\"" + e.Id + "\",\"name\":\"" + e.Name + "\",\"modifiedTime\":\"" + e.Modified.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'", CultureInfo.InvariantCulture) + "\"}";
		}

		static string Error(int code, string message)
		{
			return "{\"error\":{\"code\":" + code + ",\"message\":\"" + message + "\"}}";
		}
	}
}
