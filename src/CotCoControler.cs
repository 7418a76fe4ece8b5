/*
 * Lowers the object in fixed steps once LaCo_MoveDown starts the movement, stopping at local y -1
 * or below.
 */
using UnityEngine;

public class CotCoControler : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public void LaCo_MoveDown()
	{
		StartCoroutine(EncryptManager.getInstance().decode("OSsYVhYHAyo="));
	}

	private System.Collections.IEnumerator MoveDown()
	{
		// Each step is 0.01 and resumes at most once per frame, so the descent rate follows the
		// frame rate.
		float posAdd = 0.01f;
		while (true)
		{
			yield return new WaitForSeconds(0.005f);
			base.transform.localPosition = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y - posAdd, 0f);
			if (base.transform.localPosition.y <= -1f)
			{
				break;
			}
		}
	}
}
