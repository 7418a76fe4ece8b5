/*
 * Checks the Ready scene: labels built from GameContex values, the interstitial shown once, and
 * the Play, Back and Escape ways out. Each scene change is confirmed by stepping frames and
 * reading Host.scene.
 */
using UnityEngine;
using Xunit;

public class ReadyTests : Play
{
	[Fact]
	public void ReadyShowsStateAndTheInterstitialOnce()
	{
		GameContex.numLifes = 4; GameContex.curLevel = 3; GameContex.numScore = 250; GameContex.numCoin = 7;
		Load(Layout.Ready);
		ReadyScene ready = ReadyScene.Instance;
		Assert.Equal(D("DGQ=") + 4, ready.numLifeCenter.text);
		Assert.Equal(D("RWk=") + 3, ready.numLevelCenter.text);
		Assert.Equal(D("RWk=") + 3, ready.numLevelTop.text);
		Assert.Equal(D("RHRe") + 250, ready.numScoreTop.text);
		Assert.Equal(D("DGRe") + 7, ready.numCoinTop.text);
		// Showing the interstitial clears this flag, so the next Ready visit does not show it
		// again.
		Assert.False(GameContex.admodShowReadyScene);
		Assert.True(Logged(D("PSoaViAbAC0aWjMEVC0dEzwHAGQcVjMMDWQXViZG")));
		ready.ButtonPlay();
		Host.Run(1);
		Assert.Equal(Layout.Main, Host.scene);
	}

	[Fact]
	public void LabelWidthsFollowTheDigits()
	{
		Load(Layout.Ready);
		ReadyScene ready = ReadyScene.Instance;
		int[] scores = { 9, 10, 999, 1000, 99999, 100000 };
		// Each prefix pairs by index with a score, so the label keeps the same width as the digits
		// grow. The last prefix is empty, so 100000 shows with no prefix.
		string[] prefixes = { "RHReA2I=", "RHReAw==", "RHRe", "RHQ=", "RA==", "" };
		for (int i = 0; i < scores.Length; i++)
		{
			ready.SetScore(scores[i]);
			Assert.Equal(D(prefixes[i]) + scores[i], ready.numScoreTop.text);
		}
		GameContex.numCoin = 10;
		ready.ChangeCoin();
		Assert.Equal(D("DGQ=") + 10, ready.numCoinTop.text);
	}

	[Fact]
	public void BackAndEscapeGoHome()
	{
		Load(Layout.Ready);
		ReadyScene.Instance.ButtonBack();
		Host.Run(1);
		Assert.Equal(Layout.Home, Host.scene);
		Load(Layout.Ready);
		Key(KeyCode.Escape, 0.05f);
		Assert.Equal(Layout.Home, Host.scene);
	}
}
