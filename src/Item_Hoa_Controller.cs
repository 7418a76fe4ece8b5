/*
 * Raises the object 0.35 local units above its starting height, 0.01 per step (about 35 steps),
 * then stops and leaves it there.
 */
using UnityEngine;
using System.Collections;

public class Item_Hoa_Controller : MonoBehaviour
{
	private float posY_Idle;

	void Awake ()
	{
		
	}
	
	void Start ()
	{
		posY_Idle = transform.localPosition.y + 0.35f;
		StartCoroutine(Hoa_MoveUp());

	}
	void Update ()
	{

	}
	IEnumerator Hoa_MoveUp()
	{
		float posAdd = 0.01f;
		while (true)
		{
			yield return new WaitForSeconds(0.005f);
			transform.localPosition = new Vector3(transform.localPosition.x,
													  transform.localPosition.y + posAdd, 0);
			if (transform.localPosition.y >= posY_Idle)
			{
				break;
			}
		}
	}
}
