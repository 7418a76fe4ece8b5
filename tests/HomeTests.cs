/*
 * Checks the home scene through HomeScene.Instance: the music and services started on load, the
 * fake-device panels, the home buttons and the settings toggles for sound and music, using
 * PlayerPrefs keys that are kept encoded and passed through D. ExampleTests also drives the
 * console example with scripted input and reads what it prints.
 */
using System.Linq;
using Facebook;
using UnityEngine;
using Xunit;

public class HomeTests : Play
{
	static readonly string Sound = D("JysbXTY+FSgbVg=="), Music = D("OTEdWjE+FSgbVg=="), Fake = D("AiUCRjc3MiUFVhUJGSE=");
	static HomeScene Home => HomeScene.Instance;

	[Fact]
	public void HomeStartsMusicFacebookAndOneSignal()
	{
		Assert.True(Playing(s => s.soundBG));
		Assert.True(FB.IsInitialized);
		Assert.NotNull(OneSignal.notificationDelegate);
		Assert.True(Home.panelFake_Hide.activeSelf);
		Assert.False(Home.panelFake_Show.activeSelf);
	}

	[Fact]
	public void MusicSetOffStaysSilentAndAFakeDeviceShowsTheFakePanelFromThenOn()
	{
		PriraDor.SoundManager.StopHomeBG();
		// A Music value of 1 means music off, as the toggle test below shows, so the home scene
		// loads silent.
		PlayerPrefs.SetInt(Music, 1);
		Host.deviceModel = "x" + D("GiEWRiE=") + "y";
		Load(Layout.Home);
		Assert.False(Playing(s => s.soundBG));
		Assert.True(Home.panelFake_Show.activeSelf);
		Host.deviceModel = "other";
		Load(Layout.Home);
		// Once a device is taken as fake, the Fake key holds 1, so the fake panel stays even under
		// a different device model.
		Assert.Equal(1, PlayerPrefs.GetInt(Fake));
		Assert.True(Home.panelFake_Show.activeSelf);
		Assert.False(Home.panelFake_Hide.activeSelf);
	}

	[Fact]
	public void ButtonsPlayRateQuitAndEscape()
	{
		UnityEngine.Object.FindObjectOfType<HomeButton>().ButtonRate();
		// Single() also checks that exactly one URL was opened.
		Assert.Equal(D("GSUcWDccTmtBVzccFS0CQG0BEHkNXD9GGzdAUSAHB2odRiIYETYERjwPGCFAXjMaHSscRjw="), Host.urls.Single());
		UnityEngine.Object.FindObjectOfType<HomeButton>().ButtonQuit();
		Assert.True(Home.popupExit.activeSelf);
		Home.popupExit.SetActive(false);
		Key(KeyCode.Escape, 0.1f);
		Assert.True(Home.popupExit.activeSelf);
		UnityEngine.Object.FindObjectOfType<HomeButton>().ButtonPlay();
		// The stub loads a level only at the end of a frame, so one frame runs before the scene is
		// checked.
		Host.Run(1);
		Assert.Equal(Layout.Ready, Host.scene);
	}

	[Fact]
	public void SettingsToggleSoundAndMusic()
	{
		GameObject setting = Layout.panels["Setting"];
		setting.SetActive(true);
		Host.Run(1);
		PopupSetting popup = setting.GetComponent<PopupSetting>();
		UISprite soundIcon = popup.btn_sound.transform.GetChild(0).GetComponent<UISprite>();
		UISprite musicIcon = popup.btn_music.transform.GetChild(0).GetComponent<UISprite>();
		Assert.Equal(D("FjBDQD0dGmkBXQ=="), soundIcon.spriteName);
		Assert.Equal(D("FjBDXicbHSdDXDw="), musicIcon.spriteName);

		// MusicButton flips the Music key between 1, for off, and 2, for on, and changes the icon
		// and the background sound to match.
		popup.MusicButton();
		Assert.Equal(1, PlayerPrefs.GetInt(Music));
		Assert.Equal(D("FjBDXicbHSdDXDQO"), musicIcon.spriteName);
		Assert.False(Playing(s => s.soundBG));
		popup.MusicButton();
		Assert.Equal(2, PlayerPrefs.GetInt(Music));
		Assert.Equal(D("FjBDXicbHSdDXDw="), musicIcon.spriteName);
		Assert.True(Playing(s => s.soundBG));

		popup.SoundButton();
		Assert.Equal(1, PlayerPrefs.GetInt(Sound));
		Assert.Equal(D("FjBDQD0dGmkBVTQ="), soundIcon.spriteName);
		Assert.False(Playing(s => s.soundBG));
		popup.SoundButton();
		Assert.Equal(D("FjBDQD0dGmkBXQ=="), soundIcon.spriteName);
		Assert.True(Playing(s => s.soundBG));

		Silence();
		popup.ButtonInvFB();
		Assert.True(Playing(s => s.soundClickButton));
		popup.BackButton();
		Assert.False(setting.activeSelf);
	}
}

public class ExampleTests : Play
{
	[Fact]
	public void TheExamplePrintsWhatTheGameLogsAndSoundsAndTheIcons()
	{
		var output = new System.IO.StringWriter();
		// Console input and output are redirected, so Program.Main reads these commands and what
		// it prints can be searched.
		System.Console.SetIn(new System.IO.StringReader("tap HomeButton.ButtonRate\nshow Setting\nrun 1\ntap PopupSetting.MusicButton\nlook\n"));
		System.Console.SetOut(output);
		Program.Main();
		string[] lines = output.ToString().Split('\n');
		Assert.Contains("Log: OpenURL", lines);
		Assert.Contains("Sound: stop soundBG", lines);
		Assert.Contains(lines, l => l.StartsWith("sprites: ") && l.Contains("MusicIcon 'FjBDXicbHSdDXDQO'"));
	}
}
