// Stand-in for the game's server (games.example/manager/index.php/services), which can't be had: it
// answers the ad network from its setting AdsNetwork (default 2), keeps each device's best score and
// latest name in memory for each game (comid), and ranks them. The game reaches it through http_proxy.
using System.Text.Json;

var app = WebApplication.Create(args);
var players = new List<Player>();
var services = "/manager/index.php/services/";

app.MapGet(services + "getads", () => "{\"ads\":\"" + (app.Configuration["AdsNetwork"] ?? "2") + "\"}");

app.MapGet(services + "submitscore", (string comid, string device, string name, int score) =>
{
	lock (players)
	{
		var player = players.FirstOrDefault(p => p.Comid == comid && p.Device == device);
		if (player == null)
			players.Add(player = new Player { Comid = comid, Device = device });
		player.Name = name;
		player.Score = Math.Max(player.Score, score);
	}
	return "[{\"data\":\"ok\"}]\n";
});

// The top ten and the asking device's own row, in the form LeaderBoardController.ReceiveData reads.
app.MapGet(services + "gettopscore", (string comid, string device) =>
{
	lock (players)
	{
		var ranked = players.Where(p => p.Comid == comid).OrderByDescending(p => p.Score).ToList();
		var rows = ranked.Select((p, i) => new { stt = i + 1, name = p.Name, score = p.Score, me = p.Device == device })
			.Where(row => row.stt <= 10 || row.me);
		return "[" + JsonSerializer.Serialize(new { data = rows }) + "]\n";
	}
});

app.Run();

class Player
{
	public string Comid = "", Device = "", Name = "";
	public int Score;
}
