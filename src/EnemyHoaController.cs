/*
 * Bobs an object between its start height and 1.011 units above it. After a random delay, Start
 * may begin the cycle. Each rise or fall runs as a coroutine started by a decoded name and starts
 * another when it finishes, so the motion repeats until EnemyHoa_Die scores 300 and removes the
 * object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnemyHoaController : MonoBehaviour
{
	private bool isRun;

	private float posDown;

	private float posUp;

	private void Start()
	{
		posDown = base.transform.localPosition.y;
		posUp = posDown + 1.011f;
		// Range(1, 16) gives 1 to 15, so value <= 1 holds for 1 to 10, a 10 in 15 chance of
		// starting the cycle here.
		float value = UnityEngine.Random.Range(1, 16) / 10f;
		// Integer Range(1, 36) gives 1 to 35, so the first delay is 0.1 to 3.5 seconds.
		float time = UnityEngine.Random.Range(1, 36) / 10f;
		if (value <= 1f)
		{
			StartCoroutine(Start_MoveUp_First(time));
		}
	}

	private void Update()
	{
	}

	private System.Collections.IEnumerator Start_MoveUp_First(float time)
	{
		yield return new WaitForSeconds(time);
		StartCoroutine(EncryptManager.getInstance().decode("MSoLXis3OSsYVgcY"));
	}

	private System.Collections.IEnumerator Start_MoveUp()
	{
		// The pause before starting a name-started coroutine is 2.68 seconds here, against 2
		// seconds in Start_MoveDown.
		yield return new WaitForSeconds(2.68f);
		StartCoroutine(EncryptManager.getInstance().decode("MSoLXis3OSsYVgcY"));
	}

	private System.Collections.IEnumerator Enemy_MoveUp()
	{
		// At 0.008 per step, 127 steps (1.016) pass posUp, overshooting by 0.005. Each step
		// resumes at most once per frame.
		float posAdd = 0.008f;
		while (true)
		{
			yield return new WaitForSeconds(0.01f);
			base.transform.localPosition = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y + posAdd, 0f);
			if (base.transform.localPosition.y >= posUp)
			{
				StartCoroutine(EncryptManager.getInstance().decode("JzAPQSY3OSsYVhYHAyo="));
				break;
			}
		}
	}

	private System.Collections.IEnumerator Start_MoveDown()
	{
		yield return new WaitForSeconds(2f);
		StartCoroutine(EncryptManager.getInstance().decode("MSoLXis3OSsYVhYHAyo="));
	}

	private System.Collections.IEnumerator Enemy_MoveDown()
	{
		float posAdd = 0.008f;
		while (true)
		{
			yield return new WaitForSeconds(0.01f);
			base.transform.localPosition = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y - posAdd, 0f);
			// The descent ends at or just below the recorded start height, then starts the next
			// name-started coroutine.
			if (base.transform.localPosition.y <= posDown)
			{
				StartCoroutine(EncryptManager.getInstance().decode("JzAPQSY3OSsYVgcY"));
				break;
			}
		}
	}

	public void EnemyHoa_Die()
	{
		MainScene.Instance.InstanceTextScore(300, base.transform.position);
		// Destroy takes effect at the end of the frame, which also ends the running move
		// coroutines with the object.
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
