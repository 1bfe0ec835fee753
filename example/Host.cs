// Does Unity's part for the game and no more: builds the "Main" and "Play" scenes as the editor
// holds them, runs frames, turns typed commands into taps, key presses and button clicks, and
// prints the screen after each command. The art is blank: sprites and textures with a name only.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Printed whenever the first word matches nothing Do knows, including an empty line and a wait
	/// with a number that does not parse.
	/// </summary>
	const string Commands = "commands: wait S, tap N, escape; Main: play, music, setting, leaderboard; Play: bomb, freeze, health, buy 1-4, retry, menu";

	/// <summary>
	/// Reads commands until standard input ends and ReadLine returns null; the first Print shows
	/// Main before anything is typed.
	/// </summary>
	static void Main()
	{
		Start();
		Print();
		string line;
		while ((line = Console.ReadLine()) != null) Do(line);
	}

	/// <summary>Registers the scenes and loads "Main".</summary>
	public static void Start()
	{
		// Registered before the load, since Engine.Frame calls Scenes[name]() for the scene it
		// loads and a missing name would throw.
		Engine.Scenes["Main"] = BuildMain;
		Engine.Scenes["Play"] = BuildPlay;
		// LoadScene only records the name; the Frame after it builds Main and runs its first Start
		// calls.
		SceneManager.LoadScene("Main");
		Engine.Frame();
	}

	/// <summary>
	/// A new GameObject joins the active scene at once; with a parent it counts as active only
	/// while the parent is, and it is killed with it.
	/// </summary>
	static GameObject Obj(string name, string tag = "Untagged", GameObject parent = null)
	{
		var o = new GameObject(name) { tag = tag };
		o.transform.parent = parent?.transform;
		return o;
	}
	static Text Label(string name, string text, string tag = "Untagged", GameObject parent = null) => Obj(name, tag, parent).Add(new Text { text = text });
	static RawImage Image(string name, Texture texture, GameObject parent = null) => Obj(name, "Untagged", parent).Add(new RawImage { texture = texture });
	static Texture Art(string name) => new Texture { name = name };
	/// <summary>
	/// Names count up from name0, so Sprites("hint", 7) gives hint0 to hint6.
	/// </summary>
	static Sprite[] Sprites(string name, int count) => Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();
	/// <summary>
	/// Engine.Prefab takes the object out of the scene, so it gets no Start or Update and is not
	/// printed; Instantiate copies its components, script included, into each clone.
	/// </summary>
	static GameObject Prefab(string name, float size, MonoBehaviour script)
	{
		var o = Engine.Prefab(Obj(name));
		o.Add(new SpriteRenderer { sprite = new Sprite { name = name }, bounds = new Bounds { size = new Vector3(size, size, 0) } });
		o.Add(script);
		return o;
	}

	/// <summary>
	/// Start and Update run in the order objects are made here, after any object kept from an
	/// earlier scene.
	/// </summary>
	static void BuildMain()
	{
		Obj("Main Camera").Add(new Camera());
		Obj("SocialLogin").Add(new SocialLogin());
		Obj("Ads").Add(new Ads());
		Obj("SoundManager").Add(new SoundManager());
		var soundOn = Art("sound on");
		Obj("MainUIManager").Add(new MainUIManager { coin = Label("coins", "0"), musicButton = Image("music button", soundOn), musicTexture = new[] { soundOn, Art("sound off") } });
		Obj("MainBackground").Add(new MainBackground { background = Sprites("background", 5), mainbgparticle = Prefab("particle", 1f, new MainBgParticle()) });
	}

	static void BuildPlay()
	{
		Obj("Main Camera").Add(new Camera());
		var plus = Art("plus");
		var inventory = Obj("inventory");
		inventory.Add(new RawImage { texture = Art("inventory") });
		var lose = Obj("loseui", "loseui");
		var panel = Obj("LosePanel", parent: lose);
		panel.Add(new RawImage { texture = Art("lose panel") });
		Label("losescore", string.Empty, "losescore", panel);
		lose.Add(new LoseUIManager { LosePanel = panel, BigStar = Image("BigStar", Art("big star"), panel).gameObject, SmallStar = Image("SmallStar", Art("small star"), panel).gameObject, bellow_Pannel = Obj("bellow_Pannel", parent: panel), front_Pannel = Obj("front_Pannel", parent: panel) });
		var blasts = Prefab("blast", 1f, new sprites());
		// Seven prefabs: bubble0 to bubble5 of type 0, then the bomb of type 1 at index 6, all
		// sharing one blast prefab.
		var bubbles = Enumerable.Range(0, 6).Select(i => Prefab("bubble" + i, 1.2f, new Blast { type = 0, Blasts = blasts })).Append(Prefab("bomb", 1.2f, new Blast { type = 1, Blasts = blasts }));
		Obj("BubbleGenerate").Add(new BubbleGenerate
		{
			bubbles = bubbles.ToArray(),
			Score = Label("score", "0", "score"),
			bubbleLeft = Label("bubbles left", "10", "bubbleleft"),
			totalCoins = Label("coins", "0"),
			bombTimagel = Image("bomb", plus), bombText = Label("bomb count", string.Empty),
			freezeTimagel = Image("freeze", plus), freezeText = Label("freeze count", string.Empty),
			healthTimagel = Image("health", plus), healthText = Label("health count", string.Empty),
			plussign = plus, bindusign = Art("count"),
			inventory = inventory,
			invBombText = Label("inventory bombs", "0", parent: inventory),
			invHealthText = Label("inventory lives", "0", parent: inventory),
			invFreezeText = Label("inventory freezes", "0", parent: inventory),
			bubbleTap = Obj("tap", "audio").Add(new AudioSource()),
			bombTap = Obj("bomb blast", "bombsound").Add(new AudioSource()),
			gameover = panel,
		});
		var hint = Obj("hint");
		hint.Add(new SpriteRenderer());
		hint.Add(new Help { helpSpriteAR = Sprites("hint", 7) });
		// Its labels, as children, are hidden with it, and the buy button is unavailable until the
		// inventory is shown again.
		inventory.SetActive(false);
	}

	/// <summary>
	/// Same order as Print numbers them, so tap N hits the N-th listed bubble.
	/// </summary>
	static List<GameObject> Bubbles() => Engine.Objects.Where(o => o.GetComponent<Blast>() != null).ToList();

	/// <summary>Runs one typed command, then prints the screen.</summary>
	public static void Do(string line)
	{
		// Extra spaces are dropped, so an empty line gives no words and falls through to the
		// commands list.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string arg = words.ElementAtOrDefault(1);
		// n stays 0 when the second word is missing or not a whole number; tap then rejects it,
		// and buy passes 0 on.
		int.TryParse(arg, out int n);
		// Looked up before the command runs; in the other scene these are null, and the shown
		// flags keep their handlers from running.
		var menu = Engine.Find<MainUIManager>();
		var round = Engine.Find<BubbleGenerate>();
		var lose = Engine.Find<LoseUIManager>();
		var bubbles = Bubbles();
		// Each button: whether it is on screen, and the handler the editor wires to it.
		var buttons = new Dictionary<string, (bool shown, Action click)>
		{
			["play"] = (menu != null, () => menu.MovePlay()),
			["music"] = (menu != null, () => menu.Music()),
			["setting"] = (menu != null, () => menu.Setting()),
			["leaderboard"] = (menu != null, () => menu.ShowLeaderBoard()),
			["bomb"] = (round != null, () => round.Bomb()),
			["freeze"] = (round != null, () => round.Freeze()),
			["health"] = (round != null, () => round.Health()),
			["buy"] = (round != null && round.inventory.activeInHierarchy, () => round.inventoryClicked(n)),
			["retry"] = (lose != null && lose.LosePanel.activeInHierarchy, () => lose.Retry()),
			["menu"] = (lose != null && lose.LosePanel.activeInHierarchy, () => lose.MoveToMain()),
		};
		string word = words.FirstOrDefault() ?? string.Empty;
		// Runs frames of 0.02 s until S is reached: wait 0.5 runs about 25, give or take one from
		// float sums.
		if (word == "wait" && float.TryParse(arg, out float seconds))
			for (float t = 0; t < seconds; t += Engine.Step) Engine.Frame();
		else if (word == "tap" && n >= 1 && n <= bubbles.Count)
			Engine.Tap(bubbles[n - 1]);
		else if (word == "escape")
			Engine.Press(KeyCode.Escape);
		else if (buttons.TryGetValue(word, out var button))
		{
			// A known button that is off screen does nothing, but the frames and Print below still
			// run.
			if (button.shown) button.click();
		}
		else
			Console.WriteLine(Commands);
		// Two frames: one for the input, one for a scene it loads.
		Engine.Frame();
		// These frames also follow a wait, so wait S moves time on by about S plus 0.04 s.
		Engine.Frame();
		Print();
	}

	static void Print()
	{
		Console.WriteLine("== " + SceneManager.GetActiveScene().name);
		int n = 0;
		foreach (var o in Engine.Objects)
		{
			var text = o.GetComponent<Text>();
			var image = o.GetComponent<RawImage>();
			var sprite = o.GetComponent<SpriteRenderer>();
			// Checked in this order, so a bubble prints as a numbered line with its position
			// although it has a SpriteRenderer; objects with none of these components, like the
			// camera and managers, are not printed.
			if (o.GetComponent<Blast>() != null) Console.WriteLine("  " + ++n + ". " + o.name + " " + o.transform.position);
			else if (text != null) Console.WriteLine("  " + o.name + ": " + text.text);
			else if (image != null) Console.WriteLine("  [" + image.texture?.name + "] " + o.name);
			else if (sprite != null) Console.WriteLine("  [" + sprite.sprite?.name + "] " + o.name + " " + o.transform.position);
		}
	}
}
