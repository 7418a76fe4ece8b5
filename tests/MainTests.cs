/*
 * Checks the main gameplay scene through the Main object, with GameContex values set before ToMain
 * loads it: the labels, the level chosen and the ad request at start, the countdown, pausing, the
 * reset and win popups, the flag and the pipes.
 */
using GoogleMobileAds;
using UnityEngine;
using Xunit;

public class MainTests : Play
{
	[Fact]
	public void MainStartsLabelsCountdownLevelAndInterstitial()
	{
		GameContex.curLevel = 2; GameContex.numCoin = 3; GameContex.numScore = 40;
		ToMain();
		Assert.Equal(D("RWk=") + 2, Main.TextMap.text);
		// The score label is padded with zeros to six digits, so a score of 40 shows as 000040.
		Assert.Equal("000040", Main.textScore.text);
		Assert.Equal(D("DGRe") + 3, Main.textCoin.text);
		Assert.True(Main.level2.activeSelf);
		Assert.False(Main.level1.activeSelf);
		Assert.True(Logged(MobileAds.NoNetwork));
		Run(1f);
		// One second after load, the countdown label shows 199.
		Assert.Equal("199", Main.textTime.text);
	}

	[Fact]
	public void AFakeDeviceGetsTheFakeLevel()
	{
		PlayerPrefs.SetInt(D("AiUCRjc3MiUFVhUJGSE="), 1);
		ToMain();
		Assert.True(Main.levelFake.activeSelf);
		Assert.False(Main.level1.activeSelf);
	}

	[Fact]
	public void TimeOutCostsALifeAndPastTheLastStartsANewGame()
	{
		ToMain();
		Main.numTime = 10;
		Run(9.5f);
		// With 10 seconds on the clock, the label is red by 9.5 seconds, and the next second runs
		// out, costing a life and going back to the ready scene.
		Assert.Equal(Color.red, Main.textTime.color);
		Run(1f);
		Assert.Equal(5, GameContex.numLifes);
		Assert.Equal(Layout.Ready, Host.scene);

		GameContex.numLifes = 0; GameContex.curLevel = 4; GameContex.numScore = 900;
		ToMain();
		Main.numTime = 1;
		Run(1.1f);
		// With no lives left, running out of time starts a new game: 6 lives, level 1 and a score
		// of 0.
		Assert.Equal(6, GameContex.numLifes);
		Assert.Equal(1, GameContex.curLevel);
		Assert.Equal(0, GameContex.numScore);
	}

	[Fact]
	public void PauseStopsTimeAndItsButtonsResumeRestartOrLeave()
	{
		ToMain();
		Object.FindObjectOfType<MainButton>().ButtonPause();
		Assert.True(Main.popupPause.activeSelf);
		Assert.False(Main.moveButton_Parent.activeSelf);
		// At timeScale 0 the stub's frame skips FixedUpdate and physics and deltaTime is 0, so no
		// tick of the countdown sets the label.
		Assert.Equal(0f, Time.timeScale);
		Run(2f);
		Assert.Equal("", Main.textTime.text ?? "");
		PopupPause pause = Main.popupPause.GetComponent<PopupPause>();
		pause.ButtonResume();
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Main.isStopClick);

		Main.ChangeCoin(5);
		Main.ChangeScore(300);
		pause.ButtonRestart();
		// LoadLevel takes effect only at the end of a frame in the stub, so one frame runs before
		// the counters and the scene are checked.
		Host.Run(1);
		Assert.Equal(0, GameContex.numCoin);
		Assert.Equal(0, GameContex.numScore);
		Assert.Equal(Layout.Main, Host.scene);

		Key(KeyCode.Escape, 0.05f);
		Assert.True(Main.popupPause.activeSelf);
		GameContex.curLevel = 5; GameContex.numLifes = 2;
		Main.popupPause.GetComponent<PopupPause>().ButtonNewGame();
		Host.Run(1);
		Assert.Equal(1, GameContex.curLevel);
		Assert.Equal(6, GameContex.numLifes);
		Main.popupPause.SetActive(true);
		Main.popupPause.GetComponent<PopupPause>().ButtonHome();
		Host.Run(1);
		Assert.Equal(Layout.Ready, Host.scene);
	}

	[Fact]
	public void ResetButtonReloadsMain()
	{
		ToMain();
		Main.ChangeScore(100);
		Object.FindObjectOfType<MainButton>().Btn_Reset(null);
		Host.Run(2);
		Assert.Equal(Layout.Main, Host.scene);
		// The score at the time of the reset becomes the starting score of the reloaded level.
		Assert.Equal(100, Main.numScoreStartLV);
	}

	[Fact]
	public void FlagLowersAndShowsTheWinPopup()
	{
		GameContex.curLevel = 3;
		ToMain();
		Transform flag = Find(D("OCUtXB4NAiEC") + 3).transform;
		Place(31.5f, -1.75f);
		Key(KeyCode.RightArrow, 0.5f);
		// Touching the flag of level 3 sets the next level to 4 and sets isStopClick before the
		// win popup appears.
		Assert.Equal(4, GameContex.nextLevel);
		Assert.True(Main.isStopClick);
		Run(1f);
		Assert.True(flag.localPosition.y < 1f);
		Assert.False(Main.popupWin.activeSelf);
		Run(0.7f);
		Assert.True(Main.popupWin.activeSelf);
		Run(3f);
		Assert.True(flag.localPosition.y <= -1f);
		Assert.False(Main.moveButton_Parent.activeSelf);
		Assert.True(Playing(s => s.keoCo));
	}

	[Fact]
	public void WinPopupGoesNextRestartsOrHomeAndHidesNextAtTheLastLevel()
	{
		ToMain();
		GameContex.nextLevel = 2;
		Main.popupWin.SetActive(true);
		Run(1.1f);
		// Three WinEffect clones are added under Main's transform while the popup is open.
		Assert.Equal(3, System.Linq.Enumerable.Count(Main.transform.children, c => c.name == "WinEffect(Clone)"));
		Main.popupWin.GetComponent<PopupWin>().ButtonNext();
		Host.Run(2);
		Assert.Equal(2, GameContex.curLevel);
		Assert.True(Main.level2.activeSelf);
		Main.popupWin.SetActive(true);
		Main.popupWin.GetComponent<PopupWin>().ButtonRestart();
		Host.Run(2);
		Assert.True(Main.level2.activeSelf);
		Main.popupWin.SetActive(true);
		Main.popupWin.GetComponent<PopupWin>().ButtonHome();
		Host.Run(1);
		Assert.Equal(Layout.Ready, Host.scene);

		GameContex.curLevel = 11;
		ToMain();
		Main.popupWin.SetActive(true);
		Host.Run(1);
		// At level 11 the Next button is hidden and the max-level label is shown.
		Assert.False(Main.popupWin.GetComponent<PopupWin>().btn_Next.activeSelf);
		Assert.True(Main.popupWin.GetComponent<PopupWin>().lLevelMax.activeSelf);
	}

	[Fact]
	public void DownAPipeWinsTowardsItsNextLevel()
	{
		ToMain();
		Place(27f, -0.7f);
		Assert.True(Main.btn_PlayerDown.gameObject.activeSelf);
		float y = Player.transform.position.y;
		Main.btn_PlayerDown.Press();
		Run(0.5f);
		// On level 1 the pipe at x 27 leads to level 3 rather than level 2; on level 2 it slides
		// sideways instead and leads to level 4.
		Assert.Equal(3, GameContex.nextLevel);
		Assert.True(Player.transform.position.y < y - 0.9f);
		Run(1.5f);
		Assert.True(Main.popupWin.activeSelf);
		Assert.Equal(6, GameContex.numLifes);
		// Host.Call writes exceptions thrown by game messages to the log and does not fail the
		// test, so the log is searched for them.
		Assert.DoesNotContain(Host.log, l => l.StartsWith("Exception"));
	}

	[Fact]
	public void SidewaysPipeSlidesTheOtherWay()
	{
		GameContex.curLevel = 2;
		ToMain();
		Place(27f, -0.7f);
		Main.btn_PlayerDown.Press();
		Run(0.9f);
		Assert.True(Player.transform.position.x > 27.9f);
		Assert.Equal(4, GameContex.nextLevel);
		Place(20f, -1.75f);
		Assert.False(Main.btn_PlayerDown.gameObject.activeSelf);
	}
}
