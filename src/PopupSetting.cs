/*
 * Runs the settings popup, where two buttons flip separate PlayerPrefs flags between 1 and 2 and
 * swap each button's child sprite to match. SoundManager treats a value of 1 as muted, and an
 * absent key reads as 0, so both start unmuted. After each toggle SoundManager.PlayHomeBG is
 * called so the background music follows the new flags at once.
 */
using UnityEngine;
using PriraDor;

public class PopupSetting : MonoBehaviour {
	public GameObject btn_sound, btn_music;

	// Use this for initialization
	void Start () {
		// Start only reads the flags; each button's first child must carry a UISprite, whose
		// sprite name is set to show the current state.
		if (PlayerPrefs.GetInt (EncryptManager.getInstance().decode("JysbXTY+FSgbVg==")) == 1) {
			btn_sound.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance()
				.decode("FjBDQD0dGmkBVTQ=");
		} else {
			btn_sound.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance()
				.decode("FjBDQD0dGmkBXQ==");
		}

		if (PlayerPrefs.GetInt (EncryptManager.getInstance().decode("OTEdWjE+FSgbVg==")) == 1) {
			btn_music.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance()
				.decode("FjBDXicbHSdDXDQO");
		} else {
			btn_music.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance()
				.decode("FjBDXicbHSdDXDw=");
		}
	}

	public void MusicButton(){
		// Any value other than 1 becomes 1: on the first press the key is absent, GetInt gives 0,
		// the flag goes to 1 and music counts as muted; the next press sets 2.
		int i = PlayerPrefs.GetInt (EncryptManager.getInstance().decode("OTEdWjE+FSgbVg=="));
		if (i == 1) {
			PlayerPrefs.SetInt (EncryptManager.getInstance().decode("OTEdWjE+FSgbVg=="), 2);
		} else {
			PlayerPrefs.SetInt (EncryptManager.getInstance().decode("OTEdWjE+FSgbVg=="), 1);
		}
		SoundManager.PlayClickButton ();

		if (PlayerPrefs.GetInt (EncryptManager.getInstance().decode("OTEdWjE+FSgbVg==")) == 1) {
			btn_music.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance()
				.decode("FjBDXicbHSdDXDQO");
		} else {
			btn_music.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance()
				.decode("FjBDXicbHSdDXDw=");
		}
		SoundManager.PlayHomeBG();
	}
		
	public void SoundButton(){
		int i = PlayerPrefs.GetInt (EncryptManager.getInstance().decode("JysbXTY+FSgbVg=="));
		if (i == 1) {
			PlayerPrefs.SetInt (EncryptManager.getInstance().decode("JysbXTY+FSgbVg=="), 2);
		} else {
			PlayerPrefs.SetInt (EncryptManager.getInstance().decode("JysbXTY+FSgbVg=="), 1);
		}
		// The click sound runs after the flag changes, so a press that mutes plays no click,
		// because PlayClickButton stops instead of playing when this flag is 1.
		SoundManager.PlayClickButton ();

		if (PlayerPrefs.GetInt (EncryptManager.getInstance().decode("JysbXTY+FSgbVg==")) == 1) {
			btn_sound.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance()
				.decode("FjBDQD0dGmkBVTQ=");
		} else {
			btn_sound.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance()
				.decode("FjBDQD0dGmkBXQ==");
		}
		SoundManager.PlayHomeBG ();
		// Logs the value read before the toggle, not the new one.
		Debug.Log (EncryptManager.getInstance().decode("HSoaYD0dGiBO") + i);
	}

	public void BackButton(){
		SoundManager.PlayClickButton ();
		this.gameObject.SetActive (false);
	}

	public void MoreGameButton(){
	}

	public void ButtonInvFB(){
		SoundManager.PlayClickButton ();
	}
}
