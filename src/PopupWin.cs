/*
 * Runs when a level is won: it locks input, plays the win sound and effect, clears the shield, and
 * hides the next button in favour of lLevelMax on level 11. Next advances curLevel to nextLevel
 * before reloading, while restart reloads with GameContex untouched, so coins and score earned
 * this level carry over.
 */
using UnityEngine;
using PriraDor;

public class PopupWin : MonoBehaviour {
	public GameObject btn_Next, lLevelMax, effectWin;

	// Use this for initialization
	void Start () {
		if (GameContex.curLevel == 11) {
			btn_Next.SetActive(false);
			lLevelMax.SetActive(true);
		}

		GameContex.isShield = false;
		SoundManager.KeoCo();
		MainScene.Instance.isStopClick = true;
		MainScene.Instance.StartEffectWin();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
		
	public void ButtonNext(){
		SoundManager.PlayClickButton ();
		GameContex.curLevel = GameContex.nextLevel;
		Application.LoadLevel(EncryptManager.getInstance().decode("OSUHXQ=="));
		// ShowAdmob keeps itself across scene loads, so this interstitial call still reaches the
		// same instance.
		ShowAdmob.Instance.ShowBigBanner();
	}

	public void ButtonRestart(){
		SoundManager.PlayClickButton ();
		Application.LoadLevel(EncryptManager.getInstance().decode("OSUHXQ=="));
	}

	public void ButtonHome(){
		SoundManager.PlayClickButton ();
		GameContex.isSupperMario = false;
		GameContex.isShooting = false;
		GameContex.isShield = false;
		Application.LoadLevel(EncryptManager.getInstance().decode("JiEPVys="));
	}
}
