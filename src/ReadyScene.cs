/*
 * Shows the screen before a level: Start fills the labels with lives, level, score and coins from
 * GameContex, shows a pending interstitial once, and may swap two panels based on a PlayerPrefs
 * flag. Play loads the level scene, while Back or holding Escape loads another scene.
 */
using UnityEngine;
using PriraDor;

public class ReadyScene : MonoBehaviour {
	public UILabel numLifeCenter, numLevelCenter, numLevelTop, numScoreTop, numCoinTop;
	public GameObject panelFake_Show, panelFake_Hide;
	private static ReadyScene _instance;
	/// <summary>
	/// Found lazily with FindObjectOfType and cached; stays null if no ReadyScene exists in the
	/// loaded scene.
	/// </summary>
	public static ReadyScene Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<ReadyScene>();
			}
			return _instance;
		}
	}

	// Use this for initialization
	void Start () {
		numLifeCenter.text = EncryptManager.getInstance().decode("DGQ=") + GameContex.numLifes ;
		numLevelCenter.text = EncryptManager.getInstance().decode("RWk=") + GameContex.curLevel;
		numLevelTop.text = EncryptManager.getInstance().decode("RWk=") + GameContex.curLevel;
		ChangeCoin ();
		SetScore (GameContex.numScore);

		// The flag is cleared right after showing, so the ad appears only on the first ready
		// screen after other code sets it.
		if (GameContex.admodShowReadyScene) {
			ShowAdmob.Instance.ShowBigBanner ();
			GameContex.admodShowReadyScene = false;
		}

		if (PlayerPrefs.GetInt (EncryptManager.getInstance().decode("AiUCRjc3MiUFVhUJGSE=")) == 1) {
			panelFake_Hide.SetActive (false);
			panelFake_Show.SetActive (true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKey (KeyCode.Escape)) {
			Application.LoadLevel (EncryptManager.getInstance ().decode ("PCsDVg=="));
		}
	}

	public void ButtonPlay(){
		SoundManager.PlayClickButton ();
		Application.LoadLevel(EncryptManager.getInstance().decode("OSUHXQ=="));
	}

	public void ButtonBack(){
		SoundManager.PlayClickButton ();
		Application.LoadLevel(EncryptManager.getInstance().decode("PCsDVg=="));
	}

	public void SetScore(int Score){
		// Each branch pairs a different decoded prefix with the number, chosen by digit count: 7
		// takes the first branch, 42 the second, 123456 the last. Negative scores also land in the
		// first branch.
		if (Score < 10) {
			numScoreTop.text = EncryptManager.getInstance().decode("RHReA2I=") + Score;
		} else if (Score < 100) {
			numScoreTop.text = EncryptManager.getInstance().decode("RHReAw==") + Score;
		} else if (Score < 1000) {
			numScoreTop.text = EncryptManager.getInstance().decode("RHRe") + Score;
		} else if (Score < 10000) {
			numScoreTop.text = EncryptManager.getInstance().decode("RHQ=") + Score;
		} else if (Score < 100000) {
			numScoreTop.text = EncryptManager.getInstance().decode("RA==") + Score;
		} else {
			numScoreTop.text = EncryptManager.getInstance().decode(string.Empty) + Score;
		}
	}

	public void ChangeCoin(){
		// Coin counts below 10, negatives included, get one prefix; every other count gets
		// another.
		if (GameContex.numCoin < 10) {
			numCoinTop.text = EncryptManager.getInstance().decode("DGRe") + GameContex.numCoin;
		} else {
			numCoinTop.text = EncryptManager.getInstance().decode("DGQ=") + GameContex.numCoin;
		}
	}
}
