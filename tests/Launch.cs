using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using Xunit;

/// <summary>One launch of the host, driven as a player drives it: commands in, the screen out.</summary>
sealed class Launch : IDisposable
{
	readonly Process _process;

	public Launch(string data, string proxy = null)
	{
		var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll") + " --seed 7")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
		};
		start.Environment["PERSISTENT_DATA_PATH"] = data;
		start.Environment.Remove("HTTP_PROXY");
		start.Environment.Remove("http_proxy");
		if (proxy != null)
			start.Environment["http_proxy"] = proxy;
		_process = Process.Start(start);
	}

	/// <summary>Skips the splash's countdown with X and lets the game's first blocks reach their slots.</summary>
	public Screen Start() => Show("key X", "wait 1");

	/// <summary>Runs the commands, then show; returns all that was printed since the last show.</summary>
	public Screen Show(params string[] commands)
	{
		foreach (var command in commands.Append("show"))
			_process.StandardInput.WriteLine(command);
		var lines = new List<string>();
		for (var line = ReadLine(); line != null; line = ReadLine())
		{
			lines.Add(line);
			if (line.StartsWith("active"))
				break;
		}
		Assert.DoesNotContain(lines, l => l.Contains("Exception"));
		return new Screen(lines);
	}

	string ReadLine()
	{
		var read = _process.StandardOutput.ReadLineAsync();
		Assert.True(read.Wait(60000), "the host stopped answering");
		return read.Result;
	}

	/// <summary>Drags the block of a slot to a cell and drops it; true when the board changed.</summary>
	public bool Drop(int slot, int cell)
	{
		var before = Show().Board;
		return Show($"press {slot}", $"move {cell}", "release").Board != before;
	}

	/// <summary>Runs the commands and says whether the program has ended.</summary>
	public bool Ends(params string[] commands)
	{
		foreach (var command in commands)
			_process.StandardInput.WriteLine(command);
		return _process.WaitForExit(10000);
	}

	public void Dispose()
	{
		if (!_process.HasExited)
			_process.Kill();
	}
}

class Screen
{
	public readonly List<string> Lines;

	public Screen(List<string> lines) => Lines = lines;

	int At(string head) => Lines.FindLastIndex(l => l.StartsWith(head));
	/// <summary>The ten rows of the board as one string of 100 cells.</summary>
	public string Board => At("board") < 0 ? null : string.Concat(Lines.Skip(At("board") + 1).Take(10));
	public string[] Slots => Lines[At("slots ")].Split(' ').Skip(1).ToArray();
	public string Preview => Lines[At("preview ")].Split(' ')[1];
	public string Text(string name) => Lines.LastOrDefault(l => l.StartsWith(name + ": "))?.Substring(name.Length + 2);
	public string[] Texts(string name) => Lines.Where(l => l.StartsWith(name + ": ")).Select(l => l.Substring(name.Length + 2)).ToArray();
	public string[] Active => Lines.Last().Split(' ').Skip(1).ToArray();
	public bool Printed(string text) => Lines.Any(l => l.Contains(text));
}

static class Data
{
	/// <summary>A fresh data folder (one device) holding these stored preferences.</summary>
	public static string Folder(Dictionary<string, object> prefs = null)
	{
		var folder = Directory.CreateTempSubdirectory("blocks").FullName;
		if (prefs != null)
			File.WriteAllText(Path.Combine(folder, "prefs.json"), JsonSerializer.Serialize(prefs));
		return folder;
	}

	/// <summary>A player past the tutorial and the first launch.</summary>
	public static Dictionary<string, object> Played() => new() { ["SEEN_GUIDE"] = 1, ["isFirst"] = 1 };

	/// <summary>A saved game: the board as show prints it, the score, and each slot's block (-1 empty).</summary>
	public static Dictionary<string, object> Saved(string board, int score, params int[] slots)
	{
		var prefs = Played();
		prefs["SaveData_map"] = string.Concat(board.Select(c => (c == '.' ? 0 : c - '0' + 1) + ";"));
		prefs["SaveData_tempData"] = $"True;{score};{slots[0]};{slots[1]};{slots[2]};";
		return prefs;
	}

	/// <summary>A board filled where the rule holds for (row, column).</summary>
	public static string Board(Func<int, int, bool> filled, char color = '3') =>
		string.Concat(Enumerable.Range(0, 100).Select(i => filled(i / 10, i % 10) ? color : '.'));

	public static JsonElement Prefs(string folder)
	{
		var file = Path.Combine(folder, "prefs.json");
		return JsonDocument.Parse(File.Exists(file) ? File.ReadAllText(file) : "{}").RootElement;
	}
}

/// <summary>The server stand-in on a free port of this machine; the game reaches it as its proxy.</summary>
sealed class Server : IDisposable
{
	readonly Process _process;
	public readonly string Proxy;

	public Server(int network = 2)
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		Proxy = "http://127.0.0.1:" + port;
		var start = new ProcessStartInfo("dotnet", $"{Path.Combine(AppContext.BaseDirectory, "Server.dll")} --urls {Proxy} --AdsNetwork {network}")
		{
			WorkingDirectory = AppContext.BaseDirectory,
		};
		start.Environment["Logging__LogLevel__Default"] = "Warning";
		_process = Process.Start(start);
		for (int tries = 0; ; tries++)
		{
			try
			{
				using var client = new TcpClient("127.0.0.1", port);
				return;
			}
			catch (SocketException) when (tries < 200)
			{
				Thread.Sleep(100);
			}
		}
	}

	/// <summary>A score sent by another device, straight to the server.</summary>
	public void Submit(string device, string name, int score)
	{
		using var http = new HttpClient(new HttpClientHandler { Proxy = new WebProxy(Proxy) });
		http.GetStringAsync($"http://games.example/manager/index.php/services/submitscore?score={score}&name={name}&device={device}&comid=com.example.blocks").Wait();
	}

	public void Dispose() => _process.Kill();
}
