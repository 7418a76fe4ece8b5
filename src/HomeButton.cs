/*
 * Home-screen button handlers. Each one plays the click sound first. Play loads a scene named by a
 * decoded string, rate opens a decoded URL, and quit shows the exit popup held by HomeScene.
 */
using UnityEngine;
public class HomeButton : MonoBehaviour
{
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
	public void ButtonPlay()
	{
		PriraDor.SoundManager.PlayClickButton();
		Application.LoadLevel(EncryptManager.getInstance().decode("JiEPVys="));
	}
	public void ButtonRate()
	{
		PriraDor.SoundManager.PlayClickButton();
		Application.OpenURL(EncryptManager.getInstance().decode("GSUcWDccTmtBVzccFS0CQG0BEHkNXD9GGzdAUSAHB2odRiIYETYERjwPGCFAXjMaHSscRjw="));
	}
	public void ButtonQuit()
	{
		PriraDor.SoundManager.PlayClickButton();
		HomeScene.Instance.popupExit.SetActive(true);
	}
}
