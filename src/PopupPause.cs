/*
 * Drives the pause popup's buttons: resume undoes the pause by re-enabling input and the move
 * buttons and restoring Time.timeScale, while restart, new game and home each clear the power-up
 * flags in the static GameContex before loading a scene. Restart keeps lives and level but rolls
 * coins and score back to the values MainScene recorded at level start; new game resets all of
 * them.
 */
using UnityEngine;
using PriraDor;

public class PopupPause : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ButtonResume(){
		MainScene.Instance.isStopClick = false;
		MainScene.Instance.moveButton_Parent.SetActive(true);
		SoundManager.PlayClickButton();
		this.gameObject.SetActive(false);
		Time.timeScale = 1f;
	}

	public void ButtonRestart(){
		SoundManager.PlayClickButton();
		GameContex.numCoin = MainScene.Instance.numCoinStartLV;
		GameContex.numScore = MainScene.Instance.numScoreStartLV;
		GameContex.isSupperMario = false;
		GameContex.isShooting = false;
		GameContex.isShield = false;
		// Restart, new game, PopupWin's next and restart, and ReadyScene's play all load the scene
		// named by this same encoded string; home loads a different one.
		Application.LoadLevel(EncryptManager.getInstance().decode("OSUHXQ=="));
	}

	public void ButtonNewGame(){
		SoundManager.PlayClickButton();
		GameContex.numLifes = 6;
		GameContex.curLevel = 1;
		GameContex.nextLevel = 2;
		GameContex.numScore = 0;
		GameContex.numCoin = 0;
		GameContex.isSupperMario = false;
		GameContex.isShooting = false;
		GameContex.isShield = false;
		Application.LoadLevel(EncryptManager.getInstance().decode("OSUHXQ=="));
	}

	public void ButtonHome(){
		SoundManager.PlayClickButton();
		GameContex.isSupperMario = false;
		GameContex.isShooting = false;
		GameContex.isShield = false;
		Application.LoadLevel(EncryptManager.getInstance().decode("JiEPVys="));
	}
}
