using System.Linq;
using PriraDor;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example joins it, and drives it as a player would.</summary>
public abstract class Play
{
	protected static string D(string text) => EncryptManager.getInstance().decode(text);
	protected static MainScene Main => MainScene.Instance;
	protected static PlayerController Player => Object.FindObjectOfType<PlayerController>();
	protected static string Clip => Player.GetComponent<tk2dSpriteAnimator>().playingClip;
	protected static GameObject Find(string name) => Host.Live().FirstOrDefault(go => go.name == name);
	protected static void Run(float seconds) => Host.Run((int)System.Math.Ceiling(seconds * 60f));

	protected Play()
	{
		Layout.Register();
		Host.Reset();
		GameContex.numLifes = 6; GameContex.curLevel = 1; GameContex.nextLevel = 2;
		GameContex.numScore = 0; GameContex.numCoin = 0; GameContex.admodShowReadyScene = true;
		GameContex.isSupperMario = GameContex.isShooting = GameContex.isShield = false;
		Host.LoadScene(Layout.Home);
		Host.Run(1);
	}

	protected static void ToMain()
	{
		Application.LoadLevel(Layout.Main);
		Host.Run(2);
	}

	protected static void Place(float x, float y) => Player.transform.position = new Vector3(x, y);

	protected static AudioSource Sound(System.Func<SoundManager, AudioSource> pick)
	{
		AudioSource a = pick(SoundManager.Instance);
		return a;
	}
}
