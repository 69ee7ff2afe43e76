// Stand-in for the game's two web servers, the highscore board and the shop's app list, on
// 127.0.0.1. It takes requests in proxy form (the game reaches it through http_proxy):
//   POST /SimpleHighscore/request/user/badmintonhighscore and .../badmintonyiquhighscore
//   POST /GalvevikShop/request/game/getGameListIOS
// Scores are kept while it runs. Start: dotnet run --project stubs/Server -- [apps.json] [port]
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

public class Server
{
	const string HighscorePath = "/SimpleHighscore/request/user/";
	const string AppListPath = "/GalvevikShop/request/game/getGameListIOS";

	readonly TcpListener listener;
	readonly string appListFile;
	readonly Dictionary<string, Dictionary<string, int>> boards = new Dictionary<string, Dictionary<string, int>>();

	public Server(int port, string appListFile)
	{
		listener = new TcpListener(IPAddress.Loopback, port);
		this.appListFile = appListFile;
	}

	public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

	public static void Main(string[] args)
	{
		string apps = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "apps.json");
		Server server = new Server(args.Length > 1 ? int.Parse(args[1]) : 8080, apps);
		server.Start();
		Console.WriteLine("Server on 127.0.0.1:" + server.Port + ", app list " + apps);
		Thread.Sleep(Timeout.Infinite);
	}

	public void Start()
	{
		listener.Start();
		new Thread(() =>
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				try
				{
					using (client)
						Serve(client.GetStream());
				}
				catch (IOException)
				{
				}
			}
		}) { IsBackground = true }.Start();
	}

	public void Stop()
	{
		listener.Stop();
	}

	void Serve(NetworkStream stream)
	{
		string head = string.Empty;
		List<byte> bytes = new List<byte>();
		while (!head.EndsWith("\r\n\r\n"))
		{
			int b = stream.ReadByte();
			if (b < 0)
				return;
			bytes.Add((byte)b);
			if (b == '\n')
				head = Encoding.UTF8.GetString(bytes.ToArray());
		}
		string[] lines = head.Split("\r\n");
		string target = lines[0].Split(' ')[1];
		int length = lines.Where(l => l.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
			.Select(l => int.Parse(l.Substring(15).Trim())).FirstOrDefault();
		byte[] body = new byte[length];
		for (int read = 0; read < length; )
			read += stream.Read(body, read, length - read);

		string path = target.StartsWith("/") ? target.Split('?')[0] : new Uri(target).AbsolutePath;
		Dictionary<string, string> form = Form(Encoding.UTF8.GetString(body));
		int status = 200;
		string answer;
		if (path == HighscorePath + "badmintonhighscore" || path == HighscorePath + "badmintonyiquhighscore")
			answer = Highscore(path.Substring(HighscorePath.Length), form);
		else if (path == AppListPath)
			answer = AppList();
		else
		{
			status = 404;
			answer = "Not Found";
		}
		byte[] content = Encoding.UTF8.GetBytes(answer);
		string reply = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") + "\r\nContent-Type: application/json; charset=utf-8\r\n"
			+ "Content-Length: " + content.Length + "\r\nConnection: close\r\n\r\n";
		stream.Write(Encoding.ASCII.GetBytes(reply));
		stream.Write(content);
	}

	static Dictionary<string, string> Form(string body)
	{
		Dictionary<string, string> form = new Dictionary<string, string>();
		foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			string[] kv = pair.Split('=', 2);
			form[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : string.Empty;
		}
		return form;
	}

	/// <summary>Keeps each user's best on the board and answers the board, best first, 100 at most.</summary>
	string Highscore(string board, Dictionary<string, string> form)
	{
		string user = form.GetValueOrDefault("username", string.Empty);
		if (user == string.Empty)
			return "{\"status\":\"-1\"}";
		int.TryParse(form.GetValueOrDefault("highscore", "0"), out int score);
		if (!boards.TryGetValue(board, out Dictionary<string, int> scores))
			boards[board] = scores = new Dictionary<string, int>();
		scores[user] = Math.Max(score, scores.GetValueOrDefault(user, 0));
		var list = scores.OrderByDescending(s => s.Value).Take(100)
			.Select(s => new Dictionary<string, string> { ["username"] = s.Key, ["highscore"] = s.Value.ToString() });
		return JsonSerializer.Serialize(new Dictionary<string, object> { ["status"] = "1", ["HighscoreList"] = list });
	}

	string AppList()
	{
		JsonNode apps = JsonNode.Parse(File.ReadAllText(appListFile));
		apps["dayOfYear"] = DateTime.Now.DayOfYear;
		return apps.ToJsonString();
	}
}
