using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: lays out the scenes, loads Home and plays the game from commands on standard input,
/// one a line, until the input ends, printing after each what the game logged, as the engine's console
/// would. See README.md for the commands.
/// </summary>
public static class Program
{
	static int printed;

	public static void Main()
	{
		Layout.Register();
		Host.LoadScene(Layout.Home);
		Flush();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] word = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0 || word[0].StartsWith("#"))
				continue;
			try { Do(word); }
			catch (Exception e) { Console.WriteLine("? " + line + ": " + e.Message); }
			Flush();
		}
	}

	/// <summary>Prints what the game logged since the last time; a line repeated at once is counted, as the console's Collapse does.</summary>
	static void Flush()
	{
		while (printed < Host.log.Count)
		{
			int same = 1;
			while (printed + same < Host.log.Count && Host.log[printed + same] == Host.log[printed])
				same++;
			Console.WriteLine(Host.log[printed] + (same > 1 ? " (x" + same + ")" : ""));
			printed += same;
		}
	}

	static void Do(string[] word)
	{
		switch (word[0])
		{
			case "tap": Tap(word[1]); break;
			case "show": Layout.panels[word[1]].SetActive(true); break;
			case "hold": Host.Hold(Enum.Parse<KeyCode>(word[1])); break;
			case "release": Host.Release(Enum.Parse<KeyCode>(word[1])); break;
			case "press": Button(word[1]).Press(); break;
			case "lift": Button(word[1]).Release(); break;
			case "run": Host.Run(word.Length > 1 ? int.Parse(word[1]) : 1); break;
			case "look": Look(); break;
			default: throw new ArgumentException("unknown command");
		}
	}

	/// <summary>Calls a public handler of a component in the scene, as a wired button would.</summary>
	static void Tap(string handler)
	{
		string[] part = handler.Split('.');
		Type type = typeof(MainScene).Assembly.GetType(part[0]) ?? throw new ArgumentException("no such component");
		object target = typeof(UnityEngine.Object).GetMethod("FindObjectOfType").MakeGenericMethod(type).Invoke(null, null)
			?? throw new ArgumentException("not in this scene");
		MethodInfo m = type.GetMethod(part[1]) ?? throw new ArgumentException("no such handler");
		m.Invoke(target, new object[m.GetParameters().Length]);
	}

	static ETCButton Button(string name) =>
		(ETCButton)typeof(MainScene).GetField("btn_Player" + name).GetValue(MainScene.Instance ?? throw new ArgumentException("not in Main"));

	/// <summary>Prints what the screen would show.</summary>
	static void Look()
	{
		Console.WriteLine($"scene {Layout.SceneLabel}, frame {Host.frame}; lives {GameContex.numLifes}, level {GameContex.curLevel}, score {GameContex.numScore}, coins {GameContex.numCoin}");
		var live = Host.Live().ToList();
		Console.WriteLine("labels: " + string.Join(", ", live.Select(go => go.GetComponent<UILabel>()).Where(l => l != null).Select(l => l.gameObject.name + " '" + l.text + "'")));
		Console.WriteLine("sprites: " + string.Join(", ", live.Select(go => go.GetComponent<UISprite>()).Where(s => s != null).Select(s => s.gameObject.name + " '" + Hidden(s.spriteName) + "'")));
		Console.WriteLine("showing: " + string.Join(", ", live.Where(go => go.name.StartsWith("Popup") || go.name.StartsWith("PanelFake") || go.name == "Down").Select(Parts)
			.Concat(live.Where(go => go.name.StartsWith("WinEffect")).GroupBy(go => go.name).Select(g => g.Key + " x" + g.Count()))));
		PlayerController player = UnityEngine.Object.FindObjectOfType<PlayerController>();
		if (player == null)
			return;
		Console.WriteLine($"player {player.transform.position} facing {(player.transform.localScale.x < 0 ? "left" : "right")}, clip '{Hidden(player.GetComponent<tk2dSpriteAnimator>().playingClip)}'"
			+ (GameContex.isSupperMario ? ", big" : "") + (GameContex.isShooting ? ", shooting" : "") + (GameContex.isShield ? ", shield" : "") + (player.playerDie ? ", dead" : ""));
		float camera = MainScene.Instance.cameraObj.position.x;
		Console.WriteLine("in view: " + string.Join(", ", live.Where(go => Math.Abs(go.transform.position.x - camera) < 5.5f && !go.name.StartsWith("Popup"))
			.Select(go => go.GetComponents<MonoBehaviour>().FirstOrDefault(c => c.GetType().Assembly == typeof(MainScene).Assembly))
			.Where(c => c != null && !(c is PlayerController) && !(c is MainScene) && !(c is ShowAdmob) && !(c is PriraDor.SoundManager))
			.Select(c => c.GetType().Name + Detail(c) + " " + c.transform.position)));
	}

	/// <summary>A name the game hides, as the literal that stands for it in the code.</summary>
	static string Hidden(string name) => name == null ? "" : EncryptManager.getInstance().encode(name);

	/// <summary>A shown object with those of its parts that show.</summary>
	static string Parts(GameObject go)
	{
		var parts = Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).gameObject).Where(c => c.activeSelf).Select(c => c.name).ToList();
		return go.name + (parts.Count > 0 ? " (" + string.Join(", ", parts) + ")" : "");
	}

	static string Detail(MonoBehaviour c) => c switch
	{
		EnemyController e => "(" + e.typeEnemy + (e.enemyDie ? ", down" : "") + ")",
		Item_Coin_Controller i => "(" + i.typeItem + (i.GetComponent<tk2dTextMesh>() is tk2dTextMesh t ? " '" + t.text + "'" : "") + ")",
		ShieldRotate r => "(turned " + r.transform.localEulerAngles.z.ToString("0") + ")",
		_ => ""
	};
}
