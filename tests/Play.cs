/*
 * Sets up a fresh game run for each test and gives tests short helpers to drive it as a player
 * would. The constructor resets the host, puts every GameContex counter and flag back to a known
 * start, loads Home and steps one frame. Tests then change scenes, move the player, hold keys,
 * press buttons and advance time in frames of 1/60 second. Parallel test runs are turned off
 * because all of this state is static and shared.
 */
using System;
using System.Linq;
using System.Reflection;
using PriraDor;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game at Home as the example joins it, and drives it as a player would.</summary>
public abstract class Play
{
	protected static string D(string text) => EncryptManager.getInstance().decode(text);
	protected static MainScene Main => MainScene.Instance;
	protected static PlayerController Player => UnityEngine.Object.FindObjectOfType<PlayerController>();
	protected static string Clip => Player.GetComponent<tk2dSpriteAnimator>().playingClip;
	protected static GameObject Find(string name) => Host.Live().FirstOrDefault(go => go.name == name);
	protected static T Find<T>(string name) => Find(name).GetComponent<T>();
	protected static T[] All<T>() where T : Component => Host.Live().Select(go => go.GetComponent<T>()).Where(c => c != null).ToArray();
	/// <summary>
	/// Rounds seconds up to whole frames at 60 per second, so Run(1f) steps 60 frames and any
	/// positive duration steps at least one.
	/// </summary>
	protected static void Run(float seconds) => Host.Run((int)Math.Ceiling(seconds * 60f));
	protected static bool Logged(string end) => Host.log.Any(l => l.EndsWith(end));

	protected Play()
	{
		Layout.Register();
		Host.Reset();
		Host.deviceModel = "test machine";
		// Each counter is set here because a value left by an earlier test would otherwise carry
		// into the next one.
		GameContex.numLifes = 6; GameContex.curLevel = 1; GameContex.nextLevel = 2;
		GameContex.numScore = 0; GameContex.numCoin = 0; GameContex.admodShowReadyScene = true;
		GameContex.isSupperMario = GameContex.isShooting = GameContex.isShield = false;
		Host.LoadScene(Layout.Home);
		Host.Run(1);
	}

	protected static void Load(string scene)
	{
		Application.LoadLevel(scene);
		Host.Run(2);
	}

	protected static void ToMain() => Load(Layout.Main);

	protected static void Place(float x, float y)
	{
		Player.transform.position = new Vector3(x, y);
		Run(0.2f);
	}

	protected static void Key(KeyCode key, float seconds)
	{
		Host.Hold(key);
		Run(seconds);
		// The key stays held for every frame of the run and is released only after it, so the game
		// reads it as a continuous hold.
		Host.Release(key);
	}

	/// <summary>Stops every sound, so that what plays next can be told.</summary>
	protected static void Silence()
	{
		// Goes through every public field of SoundManager and stops only those holding an
		// AudioSource; fields of other types are skipped.
		foreach (FieldInfo f in typeof(SoundManager).GetFields())
			if (f.GetValue(SoundManager.Instance) is AudioSource a)
				a.Stop();
	}

	protected static bool Playing(Func<SoundManager, AudioSource> sound) => sound(SoundManager.Instance).isPlaying;
}
