/*
 * Moves an enemy bullet left at a fixed speed each frame. It is removed when a short vertical
 * probe through it touches the default map mask, or when the timed check in DestroyWhenOut finds
 * it behind the camera's left edge.
 */
using System;
using UnityEngine;

public class BulletEnemy_Controller : MonoBehaviour
{
	private Transform tranform_Cache;

	private float pos_BulletEnemyOutX;

	private void Awake()
	{
		tranform_Cache = base.gameObject.transform;
	}

	private void Start()
	{
		StartCoroutine(EncryptManager.getInstance().decode("MCEdRyAHDRMGVjwnATA="));
	}

	private void Update()
	{
		tranform_Cache.Translate(Vector3.left * 1.56f * Time.deltaTime);
		// The probe is a segment 0.056 units tall, centred on the bullet. Any collider on the map
		// mask ends the bullet.
		RaycastHit2D raycastHit2D = Physics2D.Linecast(new Vector2(base.transform.position.x, base.transform.position.y + 0.028f), new Vector2(base.transform.position.x, base.transform.position.y - 0.028f), MainScene.Instance.mask_DefaultMap);
		if (raycastHit2D && raycastHit2D.collider != null)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		Debug.DrawLine(new Vector2(base.transform.position.x, base.transform.position.y + 0.028f), new Vector2(base.transform.position.x, base.transform.position.y - 0.028f), Color.green);
	}

	private System.Collections.IEnumerator DestroyWhenOut()
	{
		while (true)
		{
			yield return new WaitForSeconds(3.6f);
			// The cull line lies 4.38 units left of the camera's left anchor and is rechecked
			// every 3.6 seconds. Only x is compared, so the bullet's height does not matter.
			pos_BulletEnemyOutX = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x - 4.38f;
			if (pos_BulletEnemyOutX >= base.transform.localPosition.x)
			{
				break;
			}
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
