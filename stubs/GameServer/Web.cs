// Server stand-in (not the game's servers): the web side, a plain HTTP/1.1 server on 127.0.0.1. The client's
// http_proxy setting points here, so requests come with absolute URLs (GET http://cdn.game.example/... HTTP/1.1)
// and are answered from the path alone: CDN files from data/cdn, the center's check_session.php and api.php.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
	class Web
	{
		readonly StandInServer server;
		TcpListener listener;
		volatile bool running;
		readonly List<Socket> clients = new List<Socket>();

		public Web(StandInServer server)
		{
			this.server = server;
		}

		public int Start(int port)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			running = true;
			Thread t = new Thread(() =>
			{
				while (running)
				{
					Socket s;
					try
					{
						s = listener.AcceptSocket();
					}
					catch (Exception)
					{
						return;
					}
					lock (clients) clients.Add(s);
					Thread c = new Thread(() => Serve(s));
					c.IsBackground = true;
					c.Start();
				}
			});
			t.IsBackground = true;
			t.Start();
			return ((IPEndPoint)listener.LocalEndpoint).Port;
		}

		public void Stop()
		{
			running = false;
			if (listener != null) listener.Stop();
			lock (clients)
			{
				foreach (Socket s in clients) s.Close();
				clients.Clear();
			}
		}

		void Serve(Socket s)
		{
			try
			{
				using (NetworkStream ns = new NetworkStream(s, true))
				{
					while (running)
					{
						string requestLine = ReadLine(ns);
						if (requestLine == null) return;
						if (requestLine.Length == 0) continue;
						Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
						string line;
						while ((line = ReadLine(ns)) != null && line.Length > 0)
						{
							int colon = line.IndexOf(':');
							if (colon > 0) headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
						}
						string len;
						if (headers.TryGetValue("Content-Length", out len))
						{
							byte[] skip = new byte[int.Parse(len)];
							int got = 0;
							while (got < skip.Length)
							{
								int n = ns.Read(skip, got, skip.Length - got);
								if (n <= 0) return;
								got += n;
							}
						}
						string[] parts = requestLine.Split(' ');
						string target = parts.Length > 1 ? parts[1] : "/";
						Uri uri = target.StartsWith("http://", StringComparison.OrdinalIgnoreCase) ? new Uri(target) : new Uri("http://localhost" + target);
						int status;
						string type;
						byte[] content = Answer(Uri.UnescapeDataString(uri.AbsolutePath), Query(uri.Query), out status, out type);
						// A resumed download (HttpHelper2 sends "Range: bytes=N-") gets the rest from N.
						string range, contentRange = "";
						if (status == 200 && headers.TryGetValue("Range", out range) && range.StartsWith("bytes=") && range.EndsWith("-"))
						{
							int from = int.Parse(range.Substring(6, range.Length - 7));
							if (from > 0 && from < content.Length)
							{
								contentRange = "Content-Range: bytes " + from + "-" + (content.Length - 1) + "/" + content.Length + "\r\n";
								content = content.AsSpan(from).ToArray();
								status = 206;
							}
						}
						server.Report("web " + parts[0] + " " + target + " -> " + status);
						string conn;
						bool close = (headers.TryGetValue("Connection", out conn) || headers.TryGetValue("Proxy-Connection", out conn))
							? conn.Equals("close", StringComparison.OrdinalIgnoreCase)
							: requestLine.EndsWith("HTTP/1.0");
						string head = "HTTP/1.1 " + status + (status == 200 ? " OK" : status == 206 ? " Partial Content" : " Not Found") + "\r\n"
							+ "Content-Type: " + type + "\r\nContent-Length: " + content.Length + "\r\n" + contentRange
							+ "Connection: " + (close ? "close" : "keep-alive") + "\r\n\r\n";
						byte[] h = Encoding.ASCII.GetBytes(head);
						ns.Write(h, 0, h.Length);
						if (parts[0] != "HEAD") ns.Write(content, 0, content.Length);
						if (close) return;
					}
				}
			}
			catch (IOException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("GameServer: web: " + e);
			}
			finally
			{
				lock (clients) clients.Remove(s);
			}
		}

		static string ReadLine(Stream st)
		{
			StringBuilder sb = new StringBuilder();
			while (true)
			{
				int b = st.ReadByte();
				if (b < 0) return sb.Length > 0 ? sb.ToString() : null;
				if (b == '\n') return sb.ToString().TrimEnd('\r');
				sb.Append((char)b);
			}
		}

		static Dictionary<string, string> Query(string query)
		{
			Dictionary<string, string> q = new Dictionary<string, string>();
			foreach (string pair in query.TrimStart('?').Split('&'))
			{
				if (pair.Length == 0) continue;
				int eq = pair.IndexOf('=');
				string key = Uri.UnescapeDataString(eq < 0 ? pair : pair.Substring(0, eq));
				q[key] = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
			}
			return q;
		}

		byte[] Answer(string path, Dictionary<string, string> query, out int status, out string type)
		{
			status = 200;
			type = "text/plain; charset=utf-8";
			if (path.EndsWith("/check_session.php"))
			{
				type = "application/json";
				return Encoding.UTF8.GetBytes(ServerList(query));
			}
			if (path.EndsWith("/api.php"))
			{
				string r;
				query.TryGetValue("r", out r);
				type = "application/json";
				if (r == "notice")
				{
					string file = Path.Combine(server.DataDir, "center", "notice.txt");
					JsonObject notice = new JsonObject();
					notice["content"] = File.Exists(file) ? File.ReadAllText(file) : "";
					return Encoding.UTF8.GetBytes(notice.ToJsonString());
				}
				if (r == "Rolecreatetime")
				{
					JsonObject time = new JsonObject();
					time["create_time"] = server.RoleCreateTime;
					return Encoding.UTF8.GetBytes(time.ToJsonString());
				}
				// Statistics (regstat ...): nothing to give back.
				return new byte[0];
			}
			string root = Path.Combine(server.DataDir, "cdn");
			string full = Path.GetFullPath(Path.Combine(root, path.TrimStart('/')));
			if (full.StartsWith(root + Path.DirectorySeparatorChar))
			{
				type = path.EndsWith(".txt") ? "text/plain; charset=utf-8" : "application/octet-stream";
				if (File.Exists(full))
				{
					return File.ReadAllBytes(full);
				}
				string name = Path.GetFileName(full);
				if (name == "all_android.data" || name == "all_ios.data")
				{
					return GZip(FileList(Path.GetDirectoryName(full)));
				}
				if (name == "modulePackResource_android.data" || name == "modulePackResource_ios.data")
				{
					// First line: the order of the background download types; none.
					return GZip("\n");
				}
				// Art the data folder does not hold (atlases, images, models, effects, sounds) is a blank placeholder.
				string ext = Path.GetExtension(name);
				if (ext == ".ab" || ext == ".os" || ext == ".jpg" || ext == ".png")
				{
					return Encoding.ASCII.GetBytes("blank " + name);
				}
			}
			status = 404;
			return new byte[0];
		}

		/// <summary>
		/// check_session.php: the template data/center/server_list.json with every server pointed at the
		/// stand-in's gateway (127.0.0.1, its port, no domain) and user.openId set to the account asked for.
		/// </summary>
		string ServerList(Dictionary<string, string> query)
		{
			JsonObject list = JsonNode.Parse(File.ReadAllText(Path.Combine(server.DataDir, "center", "server_list.json"))).AsObject();
			foreach (JsonNode entry in list["server"].AsArray())
			{
				entry["server_addr"] = "127.0.0.1";
				entry["server_port"] = server.GatewayPort;
				entry["domain"] = "";
			}
			string account;
			if (query.TryGetValue("sid", out account) || query.TryGetValue("openid", out account))
			{
				if (list["user"] == null) list["user"] = new JsonObject();
				list["user"]["openId"] = account;
			}
			return list.ToJsonString();
		}

		/// <summary>
		/// all_*.data when the data folder has none: one line "/path,md5,size,0" for each file under the
		/// resource folder but its own top-level files (version and index files).
		/// </summary>
		static string FileList(string dir)
		{
			StringBuilder sb = new StringBuilder();
			List<string> files = new List<string>(Directory.GetFiles(dir, "*", SearchOption.AllDirectories));
			files.Sort(StringComparer.Ordinal);
			foreach (string f in files)
			{
				if (Path.GetDirectoryName(f) == dir) continue;
				byte[] bytes = File.ReadAllBytes(f);
				string md5 = Convert.ToHexString(MD5.HashData(bytes)).ToLowerInvariant();
				sb.Append("/" + Path.GetRelativePath(dir, f).Replace('\\', '/') + "," + md5 + "," + bytes.Length + ",0\n");
			}
			return sb.ToString();
		}

		static byte[] GZip(string text)
		{
			MemoryStream ms = new MemoryStream();
			using (GZipStream gz = new GZipStream(ms, CompressionLevel.Optimal, true))
			{
				byte[] b = Encoding.UTF8.GetBytes(text);
				gz.Write(b, 0, b.Length);
			}
			return ms.ToArray();
		}
	}
}
