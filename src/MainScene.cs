/*
 * Controls one play session of a level. Start reloads the HUD from GameContex and starts the
 * 200-second countdown. SetLevel enables one level object. Other objects reach this class through
 * the lazily found Instance to read camera transforms and LayerMasks. They also call ChangeScore,
 * ChangeCoin and InstanceTextScore, which update both GameContex and the labels. isStopClick is
 * the shared stop flag: pausing and timer expiry set it, and while it is true the countdown and
 * new pauses are held back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;
public class MainScene : MonoBehaviour
{
	public Transform cameraObj;
	public Transform postLeftCamera;
	public Transform postRightCamera;
	public GameObject textCoinAdd_obj;
	public GameObject spriteCoinAdd_obj;
	public UILabel textScore;
	public UILabel textCoin;
	public UILabel TextMap;
	public UILabel textTime;
	public int numTime;
	public bool readyHead = true;
	public bool isStopClick;
	public GameObject bulletEnemy4;
	public LayerMask mask_HeadTrigger;
	public LayerMask mask_DefaultMap;
	public LayerMask layerEnemy;

	public GameObject popupPause;
	public GameObject popupWin;
	public GameObject popupLose;
	public GameObject moveButton_Parent;

	public ETCButton btn_PlayerLeft;
	public ETCButton btn_PlayerRight;
	public ETCButton btn_PlayerJump;
	public ETCButton btn_PlayerDown;
	public ETCButton btn_PlayerShoot;

	public GameObject level1;
	public GameObject level2;
	public GameObject level3;
	public GameObject level4;
	public GameObject level5;
	public GameObject level6;
	public GameObject level7;
	public GameObject level8;
	public GameObject level9;
	public GameObject level10;
	public GameObject level11;
	public GameObject levelFake;


	public int numCoinStartLV;
	public int numScoreStartLV;
	public bool isPlayerLeft;
	public bool isPlayerRight;
	public bool isPlayerJump;
	public bool isPlayerShoot;

	public GameObject Ins_Obj_Parent;
	public GameObject effectWinObj;
	public GameObject effectAnItem;
	public GameObject s1Up;

	//Singleton
  	private static MainScene _instance;
  	public static MainScene Instance
    {
		get
        {
			if (_instance == null)
			{
				_instance = FindObjectOfType<MainScene>();
			}
			return _instance;
		}
	}
	void Start ()
	{
		// Records the coin and score totals at level start before anything changes them.
		numCoinStartLV = GameContex.numCoin;
		numScoreStartLV = GameContex.numScore;
		// timeScale is global and stays at 0 after a pause, so it is reset on entering the scene.
		Time.timeScale = 1.0f;
		// Adding 0 only redraws the score and coin labels.
		ChangeScore(0);
		ChangeCoin(0);
		TextMap.text = EncryptManager.getInstance().decode("RWk=")+GameContex.curLevel;
		StartCoroutine(ChangeTime());
		SetLevel();
		ShowAdmob.Instance.RequestShowBigBanner();
	}
	void SetLevel()
	{
		// Reads the same PlayerPrefs flag HomeScene sets. When it is 1, levelFake is shown instead
		// of the current level. A curLevel outside 1 to 11 enables no level.
		if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("AiUCRjc3MiUFVhUJGSE=")) == 1)
		{
			levelFake.SetActive(true);
		}
		else if (GameContex.curLevel == 1)
		{
			level1.SetActive(true);
		}
		else if (GameContex.curLevel == 2)
		{
			level2.SetActive(true);
		}
		else if (GameContex.curLevel == 3)
		{
			level3.SetActive(true);
		}
		else if (GameContex.curLevel == 4)
		{
			level4.SetActive(true);
		}
		else if (GameContex.curLevel == 5)
		{
			level5.SetActive(true);
		}
		else if (GameContex.curLevel == 6)
		{
			level6.SetActive(true);
		}
		else if (GameContex.curLevel == 7)
		{
			level7.SetActive(true);
		}
		else if (GameContex.curLevel == 8)
		{
			level8.SetActive(true);
		}
		else if (GameContex.curLevel == 9)
		{
			level9.SetActive(true);
		}
		else if (GameContex.curLevel == 10)
		{
			level10.SetActive(true);
		}
		else if (GameContex.curLevel == 11)
		{
			level11.SetActive(true);
		}
	}
  	void Update ()
	{
	    // GetKey is true while the key is held. Setting isStopClick makes the pause fire once.
	    if (Input.GetKey(KeyCode.Escape) && !isStopClick)
	    {
			PriraDor.SoundManager.Pause();
	      popupPause.SetActive(true);
			moveButton_Parent.SetActive(false);
			isStopClick = true;
			Time.timeScale = 0.0f;
	    }
	}
	/// <summary>
	/// The copy has no parent when posIns is applied, so posIns acts as a world position. Setting
	/// parent afterwards keeps that world position.
	/// </summary>
	public void InstanceTextScore(int numScoreAdd, Vector3 posIns)
	{
		GameObject textIns = (GameObject) Instantiate(textCoinAdd_obj, Vector3.zero, Quaternion.identity);
  		textIns.GetComponent<tk2dTextMesh>().text = "" + numScoreAdd;
		Transform textIns_trans = textIns.transform;
		textIns_trans.localPosition = posIns;
		textIns_trans.parent = Ins_Obj_Parent.transform;
		ChangeScore(numScoreAdd);
	}
	/// <summary>
	/// Zero-pads the total to six digits, so 42 shows as "000042". Totals of 100000 or more are
	/// shown unpadded.
	/// </summary>
	public void ChangeScore(int scoreAdd)
	{
		GameContex.numScore += scoreAdd;
		if (GameContex.numScore < 10)
		{
			textScore.text = "00000"+GameContex.numScore;	
		}
		else if (GameContex.numScore < 100)
		{
			textScore.text = "0000"+GameContex.numScore;	
		}
		else if (GameContex.numScore < 1000)
		{
			textScore.text = "000"+GameContex.numScore;	
		}
		else if (GameContex.numScore < 10000)
		{
			textScore.text = "00"+GameContex.numScore;	
		}
		else if (GameContex.numScore < 100000)
		{
			textScore.text = "0"+GameContex.numScore;	
		}
		else
		{
			textScore.text = ""+GameContex.numScore;	
		}
	}
	/// <summary>
	/// Chooses between two decoded prefixes depending on whether the total is below 10. Only a
	/// total of exactly 30 converts to a life: a 1-up popup appears under the label and is removed
	/// after 1.2 seconds, and the coins reset to 0. An addition that jumps past 30 does not trigger
	/// it.
	/// </summary>
	public void ChangeCoin(int coinAdd)
	{
		GameContex.numCoin += coinAdd;
		textCoin.text = ""+ GameContex.numCoin;
		if (GameContex.numCoin < 10)
		{
			textCoin.text = EncryptManager.getInstance().decode("DGRe")+GameContex.numCoin;	
		}
		else
		{
			textCoin.text = EncryptManager.getInstance().decode("DGQ=")+GameContex.numCoin;	
		}
		if (GameContex.numCoin == 30)
		{
			PriraDor.SoundManager.Sound1Up();
			GameObject s1Up_ins = (GameObject) Instantiate(s1Up, Vector3.zero, Quaternion.identity);
			Transform s1Up_ins_trans = s1Up_ins.transform;
			s1Up_ins_trans.parent = textCoin.transform;
			s1Up_ins_trans.localPosition = Vector3.zero;
			StartCoroutine(Destroy_hOneUp(s1Up_ins));
			GameContex.numCoin = 0;
			GameContex.numLifes ++;
			textCoin.text = EncryptManager.getInstance().decode("DGRe")+GameContex.numCoin;	
		}
	}
	IEnumerator Destroy_hOneUp(GameObject obj)
	{
		yield return new WaitForSeconds(1.2f);
		Destroy(obj);
	}
	/// <summary>
	/// Starts at 200 and counts down once per second of scaled time, so a paused game (timeScale 0)
	/// does not tick. The count also holds while isStopClick is set, though the label is still
	/// redrawn. Below 10 the label turns red and grows to 1.56 scale. At 0 a life is lost and the
	/// power-ups are cleared. If lives drop below 0, an ad is shown and progress resets to level 1
	/// with 0 coins, 0 score and 6 lives. The decoded scene then loads in either case.
	/// </summary>
	IEnumerator ChangeTime()
	{
		numTime = 200;
		while (true)
		{
			yield return new WaitForSeconds(1.0f);
			if (!isStopClick)
			{
				numTime --;
			}
			textTime.text = "" + numTime;
			if (numTime < 10)
			{
				textTime.color = Color.red;
				textTime.transform.localScale = new Vector3(1.56f, 1.56f);
			}
			if (numTime <= 0)
			{
				isStopClick = true;
					GameContex.numLifes --;
					GameContex.isSupperMario = false;
					GameContex.isShooting = false;
					GameContex.isShield = false;
				if (GameContex.numLifes < 0)
				{
					ShowAdmob.Instance.ShowBigBanner();
					GameContex.curLevel = 1;
					GameContex.numCoin = 0;
					GameContex.numScore = 0;
					GameContex.numLifes = 6;
				}

				Application.LoadLevel(EncryptManager.getInstance().decode("JiEPVys="));
				break;
			}
		}
	}
	/// <summary>
	/// One effect appears at the centre at once. AddEffectWin then adds ten more, one every 0.5
	/// seconds, for 11 in total.
	/// </summary>
	public void StartEffectWin()
	{	
		StartCoroutine(AddEffectWin());
		GameObject effectWin_ins = (GameObject) Instantiate(effectWinObj,Vector3.zero,Quaternion.identity);
		Transform effectWin_ins_trans = effectWin_ins.transform;
		effectWin_ins_trans.parent = transform;
		effectWin_ins_trans.localPosition = Vector3.zero;
	}
	IEnumerator AddEffectWin()
	{
		int numeffect = 0;
		while (true)
		{
		yield return new WaitForSeconds(0.5f);
		numeffect ++;
		GameObject effectWin_ins = (GameObject) Instantiate(effectWinObj, Vector3.zero, Quaternion.identity);
		Transform effectWin_ins_trans = effectWin_ins.transform;
		effectWin_ins_trans.parent = transform;
		// Integer Random.Range excludes its maximum, so x falls in -3.0 to 2.9 and y in 1.2 to
		// 2.7, in steps of 0.1.
		effectWin_ins_trans.localPosition = new Vector3(Random.Range(-30,30)/10.0f,Random.Range(12,28)/10.0f,0);
			if (numeffect >= 10)
			{
				break;
			}
		}
	}
}
