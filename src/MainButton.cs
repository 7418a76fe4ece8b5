/*
 * In-game button handlers. Reset reloads a scene named by a decoded string. Pause freezes play
 * through shared MainScene state.
 */
using UnityEngine;
using Prime31;
public class MainButton : MonoBehaviour
{
	void Start ()
	{
	
	}
	public void Btn_Reset(tk2dButton button_)
	{
		PriraDor.SoundManager.PlayClickButton();
		Application.LoadLevel(EncryptManager.getInstance().decode("OSUHXQ=="));
	}
 	 public void ButtonPause()
	{
		PriraDor.SoundManager.Pause();
		// The isStopClick guard keeps pause from reopening while play is already stopped. A
		// timeScale of 0 also halts MainScene's countdown, which waits in scaled time.
		if (!MainScene.Instance.isStopClick)
		{
			MainScene.Instance.popupPause.SetActive(true);
			MainScene.Instance.moveButton_Parent.SetActive(false);
			MainScene.Instance.isStopClick = true;
			Time.timeScale = 0.0f;
		}
	}
}
