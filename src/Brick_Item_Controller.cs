using UnityEngine;
using System.Collections;
using PriraDor;

/// <summary>
/// Brick hit from below by the player's head: a brick holding a coin or an item gives it once and is
/// then spent; a spent or empty brick bumps, and an empty one breaks under a big player.
/// </summary>
public class Brick_Item_Controller : MonoBehaviour
{
	public bool isCoin;
	public GameObject itemObj;
	public bool het_item;
	public GameObject enemyOnBrick;
	public GameObject namOnBrick;

	public void TriggerHead()
	{
		if (!het_item && isCoin)
		{
			het_item = true;
			SoundManager.Coin();
			GameObject coin_ins = (GameObject) Instantiate(MainScene.Instance.spriteCoinAdd_obj, transform.position, Quaternion.identity);
			coin_ins.transform.parent = MainScene.Instance.Ins_Obj_Parent.transform;
			MainScene.Instance.ChangeCoin(1);
		}
		else if (!het_item && itemObj != null)
		{
			het_item = true;
			SoundManager.ItemShow();
			GameObject item_ins = (GameObject) Instantiate(itemObj, transform.position, Quaternion.identity);
			item_ins.transform.parent = MainScene.Instance.Ins_Obj_Parent.transform;
		}
		else if (!het_item && GameContex.isSupperMario)
		{
			SoundManager.Brick_Break();
			Destroy(gameObject);
		}
		else
		{
			SoundManager.Not_Trigger_Brick();
			StartCoroutine(Brick_Bump());
		}
	}

	IEnumerator Brick_Bump()
	{
		float posY = transform.localPosition.y;
		transform.localPosition = new Vector3(transform.localPosition.x, posY + 0.1f, transform.localPosition.z);
		yield return new WaitForSeconds(0.1f);
		transform.localPosition = new Vector3(transform.localPosition.x, posY, transform.localPosition.z);
	}
}
