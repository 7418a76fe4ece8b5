/*
 * Animates a spawned coin or score text with a short rise-and-fall hop, then destroys it. Start
 * records a peak height above the starting local y, then starts the coroutine that matches
 * typeItem. Any other typeItem value gets no motion and is never destroyed here. Each coroutine
 * also starts ChangeOrderLayer, which raises the sorting order 0.06 seconds later.
 */
using UnityEngine;
using System.Collections;

public class Item_Coin_Controller : MonoBehaviour
{
	public TypeItem typeItem;
	private float posY_CoinMax;
	private float posY_ScoreTextMax;
	private Transform gameObj_trans;
	void Start ()
	{
		gameObj_trans = gameObject.transform;
		// The coin peaks 1.6 units above where it spawned; the text peaks 1.2 units above.
		posY_CoinMax = gameObj_trans.localPosition.y + 1.6f;
		posY_ScoreTextMax = gameObj_trans.localPosition.y + 1.2f;
		if (typeItem == TypeItem.coin)
		{
			StartCoroutine(CoinInsMove());
		}
		else if (typeItem == TypeItem.text)
		{
			StartCoroutine(TextScoreInsMove());
		}
	}
	/// <summary>
	/// The text climbs 0.038 per step, about 32 steps to reach 1.2. After the peak it falls 0.01
	/// per step and is destroyed 0.056 below the peak, about 6 steps later. The posAdd &lt; 0 test
	/// keeps it from being destroyed on the way up, when it is also below that line.
	/// </summary>
	IEnumerator TextScoreInsMove()
	{
		float posAdd = 0.038f;
		StartCoroutine(ChangeOrderLayer());
		while (true)
		{
			yield return new WaitForSeconds(0.01f);
			gameObj_trans.localPosition = new Vector3(gameObj_trans.localPosition.x,
													  gameObj_trans.localPosition.y + posAdd, 0);
			if (gameObj_trans.localPosition.y >= posY_ScoreTextMax)
			{
				posAdd = -0.01f;
			}
			if ((gameObj_trans.localPosition.y <= (posY_ScoreTextMax - 0.056f)) && posAdd < 0.0f)
			{
				Destroy(gameObject);
				break;
			}
		}
	}
	/// <summary>
	/// The coin climbs 0.08 per step, 20 steps for 1.6. It then falls 0.068 per step and is
	/// destroyed 0.66 below the peak, about 10 steps later. Each 0.01-second wait lasts at least
	/// one frame, and z is forced to 0.
	/// </summary>
	IEnumerator CoinInsMove()
	{
		float posAdd = 0.08f;
		StartCoroutine(ChangeOrderLayer());
		while (true)
		{
			yield return new WaitForSeconds(0.01f);
			gameObj_trans.localPosition = new Vector3(gameObj_trans.localPosition.x,
													  gameObj_trans.localPosition.y + posAdd, 0);
			if (gameObj_trans.localPosition.y >= posY_CoinMax)
			{
				posAdd = -0.068f;
			}
			if ((gameObj_trans.localPosition.y <= (posY_CoinMax - 0.66f)) && posAdd < 0.0f)
			{
				Destroy(gameObject);
				break;
			}
		}
	}
	IEnumerator ChangeOrderLayer()
	{
		yield return new WaitForSeconds(0.06f);
		if (typeItem == TypeItem.coin)
		{
			gameObject.GetComponent<tk2dSprite>().SortingOrder = 5;
		}
		else if (typeItem == TypeItem.text)
		{
			gameObject.GetComponent<tk2dTextMesh>().SortingOrder = 5;
		}
	}
}
