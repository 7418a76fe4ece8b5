/*
 * Checks shared services: SoundManager effects and their mute setting, the ShowAdmob request and
 * show paths, EncryptManager round trips, and ShieldRotate under pause. The sound checks use
 * reflection over SoundManager, so every AudioSource field and every public parameterless static
 * void method is covered without naming each one.
 */
using System.Linq;
using System.Reflection;
using GoogleMobileAds;
using PriraDor;
using UnityEngine;
using Xunit;

public class ServiceTests : Play
{
	static readonly string[] Music = { "PlayHomeBG", "StopHomeBG" };

	/// <summary>
	/// soundBG is left out here, as the Music names are left out of the calls, so only effect
	/// sources are checked.
	/// </summary>
	static AudioSource[] Effects() => typeof(SoundManager).GetFields()
		.Where(f => f.FieldType == typeof(AudioSource) && f.Name != "soundBG")
		.Select(f => (AudioSource)f.GetValue(SoundManager.Instance)).ToArray();

	static void PlayEveryEffect()
	{
		foreach (MethodInfo m in typeof(SoundManager).GetMethods(BindingFlags.Public | BindingFlags.Static))
			if (m.ReturnType == typeof(void) && m.GetParameters().Length == 0 && !Music.Contains(m.Name))
				m.Invoke(null, null);
	}

	[Fact]
	public void EveryEffectPlaysUnlessSoundIsOff()
	{
		Silence();
		PlayEveryEffect();
		Assert.All(Effects(), a => Assert.True(a.isPlaying));
		// Sets the encoded preference key to 1. After that the same calls must leave every effect
		// stopped.
		PlayerPrefs.SetInt(D("JysbXTY+FSgbVg=="), 1);
		PlayEveryEffect();
		Assert.All(Effects(), a => Assert.False(a.isPlaying));
		// Exactly one live object carries SoundManager after all of this.
		Assert.Single(Host.Live(), go => go.GetComponent<SoundManager>() != null);
	}

	[Fact]
	public void AdsAreRequestedWithTheirIdsAndShownOnlyWhenLoaded()
	{
		ShowAdmob ads = ShowAdmob.Instance;
		Host.log.Clear();
		ads.RequestShowSmallBanner();
		ads.RequestShowBigBanner();
		ads.RequestRewardBasedVideo();
		Assert.True(Logged(MobileAds.NoNetwork));
		Assert.False(Logged(MobileAds.NoAdUnit));
		ads.ShowBigBanner();
		Assert.True(Logged(D("PSoaViAbAC0aWjMEVC0dEzwHAGQcVjMMDWQXViZG")));
		ads.ShowRewardBasedVideo();
		Assert.True(Logged(D("JiEZUiAMVCYPQDcMVDIHVzcHVCUKEzsbVCoBR3IaESUKSnIRETBA")));
		ads.ShowSmallBanner();
		Load(Layout.Ready);
		Load(Layout.Home);
		Assert.Single(Host.Live(), go => go.GetComponent<ShowAdmob>() != null);
	}

	[Fact]
	public void EncodeAndDecodeAreInverses()
	{
		EncryptManager crypt = EncryptManager.getInstance();
		Assert.Equal("Level 1-11, ok?", crypt.decode(crypt.encode("Level 1-11, ok?")));
		// Checks both directions: decoding an encoding, and encoding a decoding of an encoded
		// sample.
		Assert.Equal("OSUHXQ==", crypt.encode(crypt.decode("OSUHXQ==")));
	}

	[Fact]
	public void ShieldSpinsByItsTypeWhileTimeRuns()
	{
		ToMain();
		Player.shieldObj.SetActive(true);
		Run(1f);
		// After one second the shield stands at -86 degrees, compared to 0 decimals. It should
		// still be there after a second of pause.
		Assert.Equal(-86f, Player.shieldObj.transform.angle, 0);
		Main.GetComponent<MainButton>().ButtonPause();
		Run(1f);
		Assert.Equal(-86f, Player.shieldObj.transform.angle, 0);
		ShieldRotate fast = Object.Instantiate(Player.shieldObj, Vector3.zero, Quaternion.identity) is GameObject go ? go.GetComponent<ShieldRotate>() : null;
		fast.typeRotate = TypeRotate.RotateR;
		Main.popupPause.GetComponent<PopupPause>().ButtonResume();
		Run(1f);
		// The copy set to RotateR is expected at 8600 degrees, written as 8686 - 86, after one
		// second of resumed time.
		Assert.Equal(8686f - 86f, fast.transform.angle, 0);
	}
}
