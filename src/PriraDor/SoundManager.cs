/*
 * Plays the game's sounds through static methods that check PlayerPrefs flags themselves, so
 * callers never read settings. Each effect method plays its AudioSource when the sound flag is not
 * 1 and stops it otherwise; background music needs both the sound flag and the music flag to
 * differ from 1. Every method goes through Instance, which loads the manager from a prefab the
 * first time it is needed, and isSoundHomeBG remembers whether the music was started so repeated
 * calls do not restart it.
 */
using UnityEngine;

namespace PriraDor
{
	public class SoundManager : MonoBehaviour {
		public AudioSource soundBG, soundClickButton, sound1Up, soundPlayerShoot, soundEnemyShoot, soundToSupper, 
		soundJump, soundBigJump, enemyDie, enemyFly_Die, brickBreak, coin, bullet_Trigger_Brick, not_Trigger_Brick,
		player_Die, gameOver, itemShow, keoCo, pause, toSmall, trigger_item;
		/// <summary>
		/// True while soundBG was started by PlayHomeBG and not yet stopped; both the stop branch
		/// of PlayHomeBG and StopHomeBG set it back to false.
		/// </summary>
		public bool isSoundHomeBG;

		private static SoundManager mInstance;

		/// <summary>
		/// When no instance exists yet, UIUtils.LoadPrefab fills mInstance by reference from a
		/// prefab whose name is decoded here; later calls reuse the stored object.
		/// </summary>
		public static SoundManager Instance {
			get {
				if (mInstance == null)
					UIUtils.LoadPrefab(ref mInstance, EncryptManager.getInstance().decode("JysbXTYlFSoPVDca"), true, true);
				return mInstance;
			}
		}

		public static void PlayHomeBG(){
			// Either flag equal to 1 stops the music, so muting sound effects in settings also
			// silences it. With both keys absent, GetInt returns 0 for each and the music plays.
			if (PlayerPrefs.GetInt (EncryptManager.getInstance().decode("JysbXTY+FSgbVg==")) != 1
				&& PlayerPrefs.GetInt (EncryptManager.getInstance().decode("OTEdWjE+FSgbVg==")) != 1) {
				// Without this guard every call would restart the track from its start, since
				// AudioSource.Play restarts a clip that is already playing.
				if (!Instance.isSoundHomeBG) {
					Instance.soundBG.Play ();
					Instance.isSoundHomeBG = true;
				}
			} else {
				Instance.soundBG.Stop ();
				Instance.isSoundHomeBG = false;
			}
		}
		
		/// <summary>
		/// Stops unconditionally and clears the flag, so the next PlayHomeBG starts the track again
		/// from the beginning.
		/// </summary>
		public static void StopHomeBG(){
			Instance.soundBG.Stop ();
			Instance.isSoundHomeBG = false;
		}

		public static void PlayClickButton(){
			// Value 1 means muted; any other value, including 0 for an absent key, plays. The Stop
			// branch also cuts off a click still sounding when the flag was just set to 1.
			if (PlayerPrefs.GetInt (EncryptManager.getInstance().decode("JysbXTY+FSgbVg==")) != 1) {
				Instance.soundClickButton.Play ();
			} else {
				Instance.soundClickButton.Stop ();
			}
		}

		public static void Sound1Up(){
			if (PlayerPrefs.GetInt (EncryptManager.getInstance().decode("JysbXTY+FSgbVg==")) != 1) {
				Instance.sound1Up.Play();
			} else {
				Instance.sound1Up.Stop ();
			}
		}

		public static void PlayerShoot(){
			if (PlayerPrefs.GetInt (EncryptManager.getInstance().decode("JysbXTY+FSgbVg==")) != 1) {
				Instance.soundPlayerShoot.Play();
			} else {
				Instance.soundPlayerShoot.Stop ();
			}
		}

		public static void EnemyShoot(){
			if (PlayerPrefs.GetInt (EncryptManager.getInstance().decode("JysbXTY+FSgbVg==")) != 1) {
				Instance.soundEnemyShoot.Play();
			} else {
				Instance.soundEnemyShoot.Stop ();
			}
		}

		public static void ToSupper(){
			if (PlayerPrefs.GetInt (EncryptManager.getInstance().decode("JysbXTY+FSgbVg==")) != 1) {
				Instance.soundToSupper.Play();
			} else {
				Instance.soundToSupper.Stop ();
			}
		}

		public static void Jump(){
			if (PlayerPrefs.GetInt (EncryptManager.getInstance().decode("JysbXTY+FSgbVg==")) != 1) {
				Instance.soundJump.Play();
			} else {
				Instance.soundJump.Stop ();
			}
		}
		/// <summary>
		/// Same pattern as every effect method: one AudioSource per event, gated only by the sound
		/// flag and never by the music flag.
		/// </summary>
		public static void BigJump(){
			if (PlayerPrefs.GetInt (EncryptManager.getInstance().decode("JysbXTY+FSgbVg==")) != 1) {
				Instance.soundBigJump.Play();
			} else {
				Instance.soundBigJump.Stop ();
			}
		}

		public static void EnemyDie(){
			if (PlayerPrefs.GetInt (EncryptManager.getInstance().decode("JysbXTY+FSgbVg==")) != 1) {
				Instance.enemyDie.Play();
			} else {
				Instance.enemyDie.Stop ();
			}
		}

		public static void EnemyFly_Die(){
			if (PlayerPrefs.GetInt (EncryptManager.getInstance().decode("JysbXTY+FSgbVg==")) != 1) {
				Instance.enemyFly_Die.Play();
			} else {
				Instance.enemyFly_Die.Stop ();
			}
		}

		public static void Brick_Break(){
			if (PlayerPrefs.GetInt (EncryptManager.getInstance().decode("JysbXTY+FSgbVg==")) != 1) {
				Instance.brickBreak.Play();
			} else {
				Instance.brickBreak.Stop ();
			}
		}

		public static void Coin(){
			if (PlayerPrefs.GetInt (EncryptManager.getInstance().decode("JysbXTY+FSgbVg==")) != 1) {
				Instance.coin.Play();
			} else {
				Instance.coin.Stop ();
			}
		}

		public static void Bullet_Trigger_Brick(){
			if (PlayerPrefs.GetInt (EncryptManager.getInstance().decode("JysbXTY+FSgbVg==")) != 1) {
				Instance.bullet_Trigger_Brick.Play ();
			} else {
				Instance.bullet_Trigger_Brick.Stop ();
			}
		}

		public static void Not_Trigger_Brick(){
			if (PlayerPrefs.GetInt (EncryptManager.getInstance().decode("JysbXTY+FSgbVg==")) != 1) {
				Instance.not_Trigger_Brick.Play();
			} else {
				Instance.not_Trigger_Brick.Stop ();
			}
		}

		public static void PlayerDie(){
			if (PlayerPrefs.GetInt (EncryptManager.getInstance().decode("JysbXTY+FSgbVg==")) != 1) {
				Instance.player_Die.Play();
			} else {
				Instance.player_Die.Stop ();
			}
		}

		public static void GameOver(){
			if (PlayerPrefs.GetInt (EncryptManager.getInstance().decode("JysbXTY+FSgbVg==")) != 1) {
				Instance.gameOver.Play();
			} else {
				Instance.gameOver.Stop ();
			}
		}

		public static void ItemShow(){
			if (PlayerPrefs.GetInt (EncryptManager.getInstance().decode("JysbXTY+FSgbVg==")) != 1) {
				Instance.itemShow.Play();
			} else {
				Instance.itemShow.Stop ();
			}
		}

		/// <summary>
		/// PopupWin's Start calls this when a level is won.
		/// </summary>
		public static void KeoCo(){
			if (PlayerPrefs.GetInt (EncryptManager.getInstance().decode("JysbXTY+FSgbVg==")) != 1) {
				Instance.keoCo.Play();
			} else {
				Instance.keoCo.Stop ();
			}
		}

		public static void Pause(){
			if (PlayerPrefs.GetInt (EncryptManager.getInstance().decode("JysbXTY+FSgbVg==")) != 1) {
				Instance.pause.Play();
			} else {
				Instance.pause.Stop ();
			}
		}

		public static void ToSmall(){
			if (PlayerPrefs.GetInt (EncryptManager.getInstance().decode("JysbXTY+FSgbVg==")) != 1) {
				Instance.toSmall.Play();
			} else {
				Instance.toSmall.Stop ();
			}
		}

		/// <summary>
		/// As with the other effects, calling this while the clip is still playing restarts it
		/// rather than layering a second copy.
		/// </summary>
		public static void Trigger_Item(){
			if (PlayerPrefs.GetInt (EncryptManager.getInstance().decode("JysbXTY+FSgbVg==")) != 1) {
				Instance.trigger_item.Play();
			} else {
				Instance.trigger_item.Stop ();
			}
		}
	}
}
