// Stand-in for the game's content servers (upsell promotions and full-screen ads). It answers proxied
// HTTP GETs (absolute-URI request lines, any host) on 127.0.0.1 from the files in its www folder, picked
// by the file name of the URL's path, each with a Last-Modified header (the file's time).
// Usage: dotnet run --project stubs/ContentServer [port] [wwwFolder]
// or the environment variables CONTENT_SERVER_PORT and CONTENT_SERVER_WWW; defaults 8089 and www/.
// The game reaches it by setting http_proxy=http://127.0.0.1:PORT
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace ContentServer
{
	static class Program
	{
		static string s_Root;

		static void Main(string[] args)
		{
			string port = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("CONTENT_SERVER_PORT") ?? "8089";
			s_Root = args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("CONTENT_SERVER_WWW") ?? Path.Combine(AppContext.BaseDirectory, "www");
			var listener = new TcpListener(IPAddress.Loopback, int.Parse(port));
			listener.Start();
			Console.WriteLine("Content server on 127.0.0.1:" + port + " serving " + Path.GetFullPath(s_Root));
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				Task.Run(() => Serve(client));
			}
		}

		static void Serve(TcpClient client)
		{
			using (client)
			using (NetworkStream stream = client.GetStream())
			{
				try
				{
					var reader = new StreamReader(stream, Encoding.ASCII);
					string requestLine = reader.ReadLine();
					while (!string.IsNullOrEmpty(reader.ReadLine())) { }
					if (requestLine == null)
						return;

					// "GET http://any.host/some/path/name.ext HTTP/1.1" (or a plain "/path")
					string[] parts = requestLine.Split(' ');
					string target = parts.Length > 1 ? parts[1] : "/";
					Uri uri;
					string path = Uri.TryCreate(target, UriKind.Absolute, out uri) ? uri.AbsolutePath : target.Split('?')[0];
					string file = Path.Combine(s_Root, Path.GetFileName(Uri.UnescapeDataString(path)));

					string status = "200 OK", type = "text/plain", headers = string.Empty;
					byte[] body;
					if (parts[0] != "GET" && parts[0] != "HEAD")
					{
						status = "405 Method Not Allowed";
						body = Encoding.ASCII.GetBytes(status + "\n");
					}
					else if (!File.Exists(file))
					{
						status = "404 Not Found";
						body = Encoding.ASCII.GetBytes(status + "\n");
					}
					else
					{
						body = File.ReadAllBytes(file);
						type = ContentType(file, body);
						headers = "Last-Modified: " + File.GetLastWriteTimeUtc(file).ToString("R") + "\r\n";
					}
					headers = "HTTP/1.1 " + status + "\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length
						+ "\r\n" + headers + "Connection: close\r\n\r\n";
					Console.WriteLine(status + " " + target);

					byte[] head = Encoding.ASCII.GetBytes(headers);
					stream.Write(head, 0, head.Length);
					if (parts[0] != "HEAD")
						stream.Write(body, 0, body.Length);
				}
				catch (IOException) { }
			}
		}

		static string ContentType(string file, byte[] body)
		{
			if (file.EndsWith(".json"))
				return "application/json";
			if (body.Length > 3 && body[0] == 0x89 && body[1] == 'P' && body[2] == 'N' && body[3] == 'G')
				return "image/png";
			if (body.Length > 2 && body[0] == 0xFF && body[1] == 0xD8)
				return "image/jpeg";
			return "application/octet-stream";
		}
	}
}
