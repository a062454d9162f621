// Stand-in for the game's two web servers (cloudsave.example and promo.example), which are not
// rebuilt: one small HTTP server on loopback that answers the scripts' proxied requests with the
// files in one folder, read at each request, and anything else with 404.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

public class GameServer
{
	readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
	readonly string folder;

	public GameServer(string folder)
	{
		this.folder = folder;
		listener.Start();
		new Thread(serve) { IsBackground = true }.Start();
	}

	public int port
	{
		get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
	}

	void serve()
	{
		while (true)
		{
			using (TcpClient client = listener.AcceptTcpClient())
			{
				try
				{
					answer(client.GetStream());
				}
				catch (IOException e)
				{
					Console.WriteLine("GameServer: " + e.Message);
				}
			}
		}
	}

	void answer(Stream stream)
	{
		StreamReader reader = new StreamReader(stream, Encoding.ASCII);
		// A proxied request line: GET http://host/path?query HTTP/1.1
		string target = reader.ReadLine().Split(' ')[1];
		while (!string.IsNullOrEmpty(reader.ReadLine()))
		{
		}
		string file = fileFor(new Uri(new Uri("http://localhost/"), target));
		byte[] body = file != null && File.Exists(file) ? File.ReadAllBytes(file) : null;
		string status = body == null ? "404 Not Found" : "200 OK";
		byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + (body == null ? 0 : body.Length) + "\r\nConnection: close\r\n\r\n");
		stream.Write(head, 0, head.Length);
		if (body != null)
			stream.Write(body, 0, body.Length);
	}

	string fileFor(Uri uri)
	{
		string page = uri.Host + uri.AbsolutePath;
		if (page == "cloudsave.example/get_interstitials.php")
			return Path.Combine(folder, "interstitials.txt");
		if (page == "promo.example/banner_server.php" && uri.Query.Contains("accion=impresion"))
			return Path.Combine(folder, "banner.json");
		if (Regex.IsMatch(page, @"^promo\.example/images/banners/banner\d+\.png$"))
			return Path.Combine(folder, "banner.png");
		return null;
	}
}
