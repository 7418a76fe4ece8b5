/*
 * Sets up the home screen. Awake initializes the Facebook SDK. Start resets the GameContex
 * power-up flags, registers OneSignal, and on Android makes a Java call. GetNameDevice may then
 * swap the panelFake_Hide and panelFake_Show panels. It reads and writes a PlayerPrefs flag, and
 * MainScene.SetLevel reads the same flag, so one match changes both scenes. HomeButton reaches
 * popupExit through the lazily found singleton Instance.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.MiniJSON;
using Facebook;
public class HomeScene : MonoBehaviour
{

	public GameObject panelFake_Show;
	public GameObject panelFake_Hide;
	string[] nameDeviceSplit;

	public GameObject popupExit;
  	private static HomeScene _instance;
  	public static HomeScene Instance
    {
		get
        {
			if (_instance == null)
			{
				_instance = FindObjectOfType<HomeScene>();
			}
			return _instance;
		}
	}
	/// <summary>
	/// If the SDK is already initialized, the app is activated at once. Otherwise activation waits
	/// in the Init callback, so ActivateApp never runs before Init has finished.
	/// </summary>
	void Awake()
	{
		// Initialize FB SDK
		// Note: FB.Init needs to be called before calls to other FB.X methods.
		if (FB.IsInitialized)
        {
			FB.ActivateApp();
        }
		else
		{
			FB.Init(delegate ()
			{
				FB.ActivateApp();
			}, null, null);
		}
	}
	void Start ()
	{
		PriraDor.SoundManager.PlayHomeBG();
		// A run started from the home screen begins with the super, shooting and shield flags off.
		GameContex.isSupperMario = false;
		GameContex.isShooting = false;
		GameContex.isShield = false;

		// HandleNotification is passed as the notification callback, and its body is empty.
		OneSignal.Init (EncryptManager.getInstance().decode("EiFeUmpRQnFDBWtcFmlaUGBQWXwMBzdFFycNAmIMFicMUWFR"), EncryptManager.getInstance().decode("RXFcBmBQRXBfB2pQ"), HandleNotification);
		if (Application.platform == RuntimePlatform.Android)
		{
			// Android only. The nested using blocks dispose each Java proxy. The code calls a
			// static method on the first class, then calls a method on the returned object,
			// passing a static field read from the second class.
			using (AndroidJavaClass jc = new AndroidJavaClass(EncryptManager.getInstance().decode("AipAUD0FWisdHTcKGC0MHRcqOSUAUjUNBg==")))
			{
				using (AndroidJavaClass jc2 = new AndroidJavaClass(EncryptManager.getInstance().decode("FysDHScGHTAXADZGBCgPSjcaWhEAWiYRJCgPSjca")))
				{
					using (AndroidJavaObject icon = jc2.GetStatic<AndroidJavaObject>(EncryptManager.getInstance().decode("FzEcQTcGAAUNRzseHTAX")))
					{
						jc.CallStatic<AndroidJavaObject>(EncryptManager.getInstance().decode("EyEaejwbACUAUDc=")).Call(EncryptManager.getInstance().decode("HSoHRw=="), icon);
					}
				}
			}
		}
		GetNameDevice();
	}
	/// <summary>
	/// The device model is lowercased before Contains, so the model's letter case does not matter.
	/// A match is saved to PlayerPrefs, and the panel check reads that saved flag rather than the
	/// match. Once set, the panel swap also happens on later launches.
	/// </summary>
	void GetNameDevice()
	{
		string nameDevice = SystemInfo.deviceModel.ToLower();
		if (nameDevice.Contains(EncryptManager.getInstance().decode("GiEWRiE=")))
		{
			PlayerPrefs.SetInt(EncryptManager.getInstance().decode("AiUCRjc3MiUFVhUJGSE="), 1);
		}
		if (PlayerPrefs.GetInt(EncryptManager.getInstance().decode("AiUCRjc3MiUFVhUJGSE=")) == 1)
		{
			panelFake_Hide.SetActive(false);
			panelFake_Show.SetActive(true);
		}
	}
	void Update ()
	{
	    // GetKeyDown fires once per press. It pauses the sound, then plays the click and opens the
	    // exit popup.
	    if (Input.GetKeyDown(KeyCode.Escape))
	    {
			PriraDor.SoundManager.Pause();
			PriraDor.SoundManager.PlayClickButton();
	      this.popupExit.SetActive(true);
	    }
	}

	static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive)
    {
	}
}
