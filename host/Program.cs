// The start: does the engine's part. Builds the splash (scene 0), the game (scene 1) and the prefabs in
// code, hands FenvoRoManage the platform stand-in, loads scene 0, then runs frames as the player's
// commands on standard input ask. The commands and what show prints are in the README.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	// Each block's cells as steps (row × 10 + column) from its first cell, in the order that
	// GameController.isAvailablePickDown fills them.
	static readonly int[][] _shapes =
	{
		new[] { 0 }, new[] { 0, 10 }, new[] { 0, 1 }, new[] { 0, -1, 9 }, new[] { 0, -1, 10 }, new[] { 0, 10, 9 },
		new[] { 0, 10, 11 }, new[] { 0, -1, -2 }, new[] { 0, 10, 20 }, new[] { 0, 1, 10, 11 }, new[] { 0, -1, -10, 1 },
		new[] { 0, -1, 10, 1 }, new[] { 0, -10, 10, -1 }, new[] { 0, -10, 10, 1 }, new[] { 0, 10, 20, 30 },
		new[] { 0, 1, 2, 3 }, new[] { 0, 1, -1, -11 }, new[] { 0, -1, 1, -9 }, new[] { 0, -1, 1, 11 }, new[] { 0, 1, -1, 9 },
		new[] { 0, 1, 2, 3, 4 }, new[] { 0, 10, 20, 30, 40 }, new[] { 0, -1, -2, 10, 20 }, new[] { 0, 1, 2, 10, 20 },
		new[] { 0, -1, -2, -10, -20 }, new[] { 0, 1, 2, -10, -20 }, new[] { 0, 1, 11, 12 }, new[] { 0, -1, 9, 8 },
		new[] { 0, 10, 11, 21 }, new[] { 0, 10, 9, 19 }, new[] { 0, 1, 2, 10, 11, 12, 20, 21, 22 },
	};
	/// <summary>
	/// Names that Show lists on its last line when an active object bears one, in this order.
	/// </summary>
	static readonly string[] _shown = { "panelOver", "panelSetting", "panelRanking", "_changename", "panelAsk", "adsAbbudiz", "_applovinObject", "_chartbootObject", "_mostRewardObject", "_myhand", "MagicBlock" };
	/// <summary>
	/// Sprites named 0 to 9; Show prints a board cell as the first character of its sprite's name.
	/// </summary>
	static Sprite[] _colors;
	/// <summary>
	/// The block from the last press; move and release act on it until release clears it.
	/// </summary>
	static BlockScript _held;

	static void Main(string[] args)
	{
		// A --seed with no number after it throws here, outside the command loop's catch.
		int seedAt = Array.IndexOf(args, "--seed");
		if (seedAt >= 0)
			UnityEngine.Random.InitState(int.Parse(args[seedAt + 1]));
		// HTTPControllerScript sends this as comid.
		Application.bundleIdentifier = "com.example.blocks";
		_colors = Enumerable.Range(0, 10).Select(i => new Sprite { name = i.ToString() }).ToArray();
		for (int id = 0; id < _shapes.Length; id++)
		{
			// A copy for each pass, since the lambdas would otherwise all capture the one loop
			// variable and see 31.
			int blockId = id;
			Engine.Prefab("Prefabs/Blocks/Block" + id, () => Block(blockId));
		}
		Engine.Prefab("Prefabs/Cell", () => { GameObject cell = new GameObject("Cell"); cell.AddComponent<CellScript>(); cell.AddComponent<Image>(); return cell; });
		Engine.Prefab("Prefabs/ItemLeaderBoard", Item);
		for (int i = 0; i < 3; i++)
			Engine.assets["Image/ranking/" + i] = new Sprite { name = "ranking" + i };
		FenvoRoManage.myPlatform = new PhonePlatform();
		Engine.scenes = new Action[] { BuildSplash, BuildGame };
		// Start waits for the first Engine.Frame, which only a command runs.
		Engine.LoadScene(0);

		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			// At most three words, so the last keeps its spaces: type _inputName Ann Lee sets the
			// text Ann Lee.
			string[] words = line.Trim().Split(' ', 3);
			if (words[0].Length == 0 || words[0].StartsWith("#")) continue;
			try
			{
				Run(words);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is NullReferenceException)
			{
				// Bad numbers, missing words, unknown key names and absent components land here
				// and the loop goes on; other exceptions end the program.
				Console.WriteLine("cannot run: " + line);
			}
		}
	}

	/// <summary>
	/// Acting commands end with one Engine.Frame below; wait and move run their own frames, and
	/// show, quit and early returns run none.
	/// </summary>
	static void Run(string[] words)
	{
		switch (words[0])
		{
			case "wait":
				// At 1/30 s a frame, wait 0.5 runs 15 frames; wait 0.01 rounds to 0 and runs none.
				for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Time.deltaTime); i > 0 && !Engine.quit; i--)
					Engine.Frame();
				return;
			case "press":
				// An empty slot or a destroyed block fails the test below through Object's bool
				// conversion.
				_held = GenerateTemplateBlocks.blocksInBottoms[int.Parse(words[1])];
				if (!_held)
				{
					Console.WriteLine("no block in slot " + words[1]);
					return;
				}
				Input.mousePosition = _held.transform.localPosition;
				_held.gameObject.SendMessage("OnMouseDown");
				break;
			case "move":
				if (!_held) return;
				int cell = int.Parse(words[1]);
				// Cell c centres at (-305 + 68 × (c % 10), 417 - 68 × (c / 10)), so cell 23 gives
				// (-101, 281); taking away the first cell's offset, scaled as the held block is,
				// puts that cell there instead of the block's centre.
				Vector3 target = new Vector3(-305 + 68 * (cell % 10), 417 - 68 * (cell / 10)) - _held.transform.GetChild(0).localPosition * BlockScript.ClickScale;
				// OnMouseDrag copies the mouse onto the block, and the press put the mouse on the
				// block, so to lands on target.
				Vector3 from = Input.mousePosition, to = from + (target - _held.transform.localPosition);
				// Ten drags, each followed by a frame, so the preview tracks the block; step 10
				// lands exactly on to.
				for (int step = 1; step <= 10 && !Engine.quit; step++)
				{
					Input.mousePosition = from + (to - from) * (step / 10f);
					_held.gameObject.SendMessage("OnMouseDrag");
					Engine.Frame();
				}
				return;
			case "release":
				if (!_held) return;
				_held.gameObject.SendMessage("OnMouseUp");
				_held = null;
				break;
			case "key":
				// GetKeyDown sees the key in the frame below; the frame's end clears it.
				Engine.keys.Add(Enum.Parse<KeyCode>(words[1]));
				break;
			case "click":
				// The third word names the method; a method that no script on the object has makes
				// SendMessage log an error.
				Find(words[1])?.SendMessage(words[2]);
				break;
			case "type":
				// With no third word the field is emptied.
				Find(words[1])?.GetComponent<InputField>().text = words.Length > 2 ? words[2] : string.Empty;
				break;
			case "toggle":
				Toggle toggle = Find(words[1])?.GetComponent<Toggle>();
				if (toggle) toggle.isOn = !toggle.isOn;
				break;
			case "show":
				Show();
				return;
			case "quit":
				Engine.quit = true;
				return;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				return;
		}
		Engine.Frame();
	}

	/// <summary>
	/// Depth first, parents before children; an inactive object hides everything below it.
	/// </summary>
	static IEnumerable<GameObject> Active(IEnumerable<GameObject> objects)
	{
		return objects.Where(o => o.activeSelf).SelectMany(o => new[] { o }.Concat(Active(o.transform.Cast<Transform>().Select(t => t.gameObject))));
	}

	static GameObject Find(string name)
	{
		GameObject found = Active(Engine.roots.ToList()).FirstOrDefault(o => o.name == name);
		if (!found)
			Console.WriteLine("no active object " + name);
		return found;
	}

	static void Show()
	{
		if (CellsManager._instance)
		{
			// A dot where no active cell lies; each active CellsManager child writes its sprite's
			// first character at the index getIndexOfBlock gives its position.
			char[] board = Enumerable.Repeat('.', 100).ToArray();
			foreach (Transform cell in CellsManager._instance.transform)
				if (cell.gameObject.activeSelf)
					board[GameController.instance.getIndexOfBlock(cell.localPosition, Vector3.zero)] = cell.GetComponent<Image>().sprite.name[0];
			Console.WriteLine("board");
			for (int row = 0; row < 10; row++)
				Console.WriteLine(new string(board, row * 10, 10));
			Console.WriteLine("slots " + string.Join(" ", GenerateTemplateBlocks.blocksInBottoms.Select(b => b ? b.idBlock.ToString() : "-")));
			GameObject magic = GameController.instance.MagicBlock;
			Console.WriteLine("preview " + (magic.activeSelf ? GameController.instance.getIndexOfBlock(magic.transform.localPosition, Vector3.zero).ToString() : "-"));
		}
		List<GameObject> active = Active(Engine.roots.ToList()).ToList();
		foreach (GameObject o in active)
		{
			Text text = o.GetComponent<Text>();
			if (text) Console.WriteLine(o.name + ": " + text.text);
			InputField input = o.GetComponent<InputField>();
			if (input) Console.WriteLine(o.name + ": " + input.text);
		}
		Console.WriteLine(string.Join(" ", new[] { "active" }.Concat(_shown.Where(n => active.Any(o => o.name == n)))));
	}

	/// <summary>
	/// SetParent and SetActive call Engine.Refresh, which does nothing while a scene or prefab is
	/// being built.
	/// </summary>
	static GameObject Child(GameObject parent, string name, bool active = true)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform);
		child.SetActive(active);
		return child;
	}

	static Text Label(GameObject parent, string name)
	{
		return Child(parent, name).AddComponent<Text>();
	}

	static T Panel<T>(GameObject parent, string name) where T : MonoBehaviour, new()
	{
		return Child(parent, name, false).AddComponent<T>();
	}

	static AudioSource Sound(GameObject owner, string clip)
	{
		AudioSource source = owner.AddComponent<AudioSource>();
		source.clip = new AudioClip { name = clip };
		return source;
	}

	/// <summary>A block prefab: one Image a cell, 80 units apart, centred on the block.</summary>
	static GameObject Block(int id)
	{
		GameObject block = new GameObject("Block" + id);
		BlockScript script = block.AddComponent<BlockScript>();
		script.idBlock = id;
		// Block 13 gets indexColor 4 and so the sprite named 3.
		script.indexColor = id % 10 + 1;
		block.AddComponent<BoxCollider2D>();
		// A step splits into a row rounded from step / 10 and the column left over: 9 gives row 1,
		// column -1; -11 gives row -1, column -1.
		int[] rows = _shapes[id].Select(step => (int)Math.Round(step / 10.0)).ToArray();
		int[] columns = _shapes[id].Select((step, i) => step - 10 * rows[i]).ToArray();
		for (int i = 0; i < rows.Length; i++)
		{
			Image cell = Child(block, "cell").AddComponent<Image>();
			cell.sprite = _colors[script.indexColor - 1];
			// Centred on the mean row and column, y upward: {0, 10} puts its cells at y 40 and
			// -40. Child 0 stays the first cell, which BlockScript's FirstCell reads.
			cell.transform.localPosition = new Vector3((float)(columns[i] - columns.Average()) * 80, (float)(rows.Average() - rows[i]) * 80);
		}
		return block;
	}

	static GameObject Item()
	{
		GameObject item = new GameObject("ItemLeaderBoard");
		LeaderBoardItem script = item.AddComponent<LeaderBoardItem>();
		script._mySTT = Label(item, "_mySTT");
		script._myName = Label(item, "_myName");
		script._myScore = Label(item, "_myScore");
		script._imgRank = Child(item, "_imgRank").AddComponent<Image>();
		return item;
	}

	static void BuildSplash()
	{
		GameObject canvas = new GameObject("Canvas");
		FirstAdsScript splash = canvas.AddComponent<FirstAdsScript>();
		splash.adsAbbudiz = Child(canvas, "adsAbbudiz", false);
		splash._applovinObject = Child(canvas, "_applovinObject", false);
		splash._chartbootObject = Child(canvas, "_chartbootObject", false);
		splash._mostRewardObject = Child(canvas, "_mostRewardObject", false);
		splash.mynumber = Label(canvas, "mynumber");
		splash._main = Child(canvas, "_main").AddComponent<Image>();
	}

	/// <summary>
	/// This runs inside Engine.Build, so no script here gets Awake or OnEnable until the whole
	/// scene is wired.
	/// </summary>
	static void BuildGame()
	{
		SoundController sound = new GameObject("SoundController").AddComponent<SoundController>();
		sound.audios = new[] { "click", "button", "gameover", "lines" }.Select(clip => Sound(sound.gameObject, clip)).ToArray();
		GameObject canvas = new GameObject("Canvas");
		CellsManager cells = Child(canvas, "CellsManager").AddComponent<CellsManager>();
		cells._myaudio = Sound(cells.gameObject, "music");
		cells._defaultSprite = _colors[0];
		GenerateTemplateBlocks generates = Child(canvas, "GenerateTemplateBlocks").AddComponent<GenerateTemplateBlocks>();

		GameController game = Child(canvas, "GameController").AddComponent<GameController>();
		game._generates = generates;
		game._myColorBlocks = _colors;
		game.MagicBlock = Child(canvas, "MagicBlock", false);
		game._txtYOUR = Label(canvas, "_txtYOUR");
		game._txtBEST = Label(canvas, "_txtBEST");

		GameOverController over = Panel<GameOverController>(canvas, "panelOver");
		over._txtScore = Label(over.gameObject, "_txtScore");
		over._txtBest = Label(over.gameObject, "_txtBest");
		game.panelOver = over.gameObject;

		SettingController setting = Panel<SettingController>(canvas, "panelSetting");
		setting._btnMusic = Child(setting.gameObject, "_btnMusic").AddComponent<Toggle>();
		setting._btnMusic.onValueChanged = isOn => setting.BtnMusic();
		game.panelSetting = setting.gameObject;

		LeaderBoardController ranking = Panel<LeaderBoardController>(canvas, "panelRanking");
		ranking._myRank = Label(ranking.gameObject, "_myRank");
		ranking._myName = Label(ranking.gameObject, "_myName");
		ranking._myScore = Label(ranking.gameObject, "_myScore");
		ranking._changename = Child(ranking.gameObject, "_changename");
		// The name form lies inside the ranking panel, so Find reaches _inputName only while that
		// panel is active.
		ranking._changename.AddComponent<ChangeNameScript>()._inputName = Child(ranking._changename, "_inputName").AddComponent<InputField>();
		game.panelRanking = ranking.gameObject;

		game.panelAsk = Panel<PopupAskScript>(canvas, "panelAsk").gameObject;

		GuideController guide = Child(canvas, "GuideController").AddComponent<GuideController>();
		guide._myhand = Child(guide.gameObject, "_myhand", false);
		guide._myhand.AddComponent<Image>();
	}
}
