/*
 * Drives a bouncing player projectile through a CharacterController2D. Each frame it relaunches
 * upward when grounded, eases toward a rightward speed, and casts lines that kill enemies it lands
 * on or end it against walls. Trigger contacts with some tags end it at once. Re-entering
 * brick-tagged objects ends it on the second re-entry. Awake subscribes to the controller's
 * events, so the CharacterController2D must be on the same object.
 */
using System;
using System.Collections.Generic;
using Prime31;
using UnityEngine;

public class BulletPlayer_Controller : MonoBehaviour
{
	[HideInInspector]
	public float normalizedHorizontalSpeed;

	private CharacterController2D _controller;

	private RaycastHit2D _lastControllerColliderHit;

	private Vector3 _velocity;

	public float gravity = -36f;

	public float runSpeed = 8.8f;

	public float groundDamping = 20f;

	public float inAirDamping = 5f;

	private float postCamera_EnemyOutX;

	private float postCamera_EnemyOutY;

	private float posY_StartRun;

	public LayerMask bulletMask;

	public LayerMask bulletDoiHuong;

	private int numTrigger;

	private List<string> listNameBrickTrigger = new List<string>();

	private void Awake()
	{
		// This height is captured once, here. The vertical cull bound used by DestroyWhenOut
		// therefore stays at the camera height from spawn time.
		postCamera_EnemyOutY = MainScene.Instance.postLeftCamera.localPosition.y + MainScene.Instance.cameraObj.localPosition.y;
		// The point 0.2 above the spawn height where Nam_MoveUp stops.
		posY_StartRun = base.transform.localPosition.y + 0.2f;
		_controller = GetComponent<CharacterController2D>();
		_controller.onControllerCollidedEvent += onControllerCollider;
		_controller.onTriggerEnterEvent += onTriggerEnterEvent;
		_controller.onTriggerExitEvent += onTriggerExitEvent;
		// The target horizontal speed is 0.45 × runSpeed 8.8 = 3.96 units per second toward +x.
		normalizedHorizontalSpeed = 0.45f;
		StartCoroutine(EncryptManager.getInstance().decode("MCEdRyAHDRMGVjwnATA="));
	}

	private void start()
	{
	}

	private void onControllerCollider(RaycastHit2D hit)
	{
		if (!(hit.normal.y == 1f))
		{
		}
	}

	private void onTriggerEnterEvent(Collider2D col)
	{
	}

	private void onTriggerExitEvent(Collider2D col)
	{
	}

	private void OnTriggerEnter2D(Collider2D col)
	{
		if (col.CompareTag(EncryptManager.getInstance().decode("MCsHeycHGiMxezsMERs8Vj8HAiE=")) || col.CompareTag(EncryptManager.getInstance().decode("MCsHeycHGiM=")) || col.CompareTag(EncryptManager.getInstance().decode("JiEDXCQNNjECXzcc")))
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else if (col.CompareTag(EncryptManager.getInstance().decode("NjYHUDk=")))
		{
			// Bricks are matched by GameObject name, so two bricks with the same name count as
			// one.
			bool reentered = false;
			for (int i = 0; i < listNameBrickTrigger.Count; i++)
			{
				if (listNameBrickTrigger[i] == col.gameObject.name)
				{
					reentered = true;
				}
			}
			if (reentered)
			{
				// One counter is shared by all recorded bricks. Entering A, entering B,
				// re-entering A (count 1), then re-entering B (count 2) destroys the bullet.
				numTrigger++;
				if (numTrigger > 1)
				{
					UnityEngine.Object.Destroy(base.gameObject);
				}
			}
			else
			{
				listNameBrickTrigger.Add(col.gameObject.name);
			}
		}
	}

	private void Update()
	{
		ItemStartRun();
		// The vertical segment runs from 0.1 above to 0.18 below the centre. Destroy is deferred
		// to the end of the frame, so the loop still handles every remaining hit and can kill
		// several enemies in one frame. GetComponent must find the matching controller on a tagged
		// hit.
		RaycastHit2D[] hits = Physics2D.LinecastAll(new Vector2(base.transform.position.x, base.transform.position.y + 0.1f), new Vector2(base.transform.position.x, base.transform.position.y - 0.18f), bulletMask);
		foreach (RaycastHit2D raycastHit2D in hits)
		{
			if (raycastHit2D && raycastHit2D.collider != null && raycastHit2D.transform.gameObject.tag == EncryptManager.getInstance().decode("MSoLXis="))
			{
				raycastHit2D.transform.GetComponent<EnemyController>().EnemyDie_TriggerHead();
				UnityEngine.Object.Destroy(base.gameObject);
			}
			else if (raycastHit2D && raycastHit2D.collider != null && raycastHit2D.transform.gameObject.tag == EncryptManager.getInstance().decode("MSoLXita"))
			{
				raycastHit2D.transform.GetComponent<EnemyController>().EnemyDie_TriggerHead();
				UnityEngine.Object.Destroy(base.gameObject);
			}
			else if (raycastHit2D && raycastHit2D.collider != null && raycastHit2D.transform.gameObject.tag == EncryptManager.getInstance().decode("PCsPcjw8HC0a"))
			{
				raycastHit2D.transform.GetComponent<EnemyHoaController>().EnemyHoa_Die();
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
		// A horizontal segment 0.302 wide, 0.1 below the centre, on the bulletDoiHuong mask. Any
		// hit ends the bullet.
		RaycastHit2D raycastHit2D2 = Physics2D.Linecast(new Vector2(base.transform.position.x - 0.151f, base.transform.position.y - 0.1f), new Vector2(base.transform.position.x + 0.151f, base.transform.position.y - 0.1f), bulletDoiHuong);
		Debug.DrawLine(new Vector2(base.transform.position.x - 0.151f, base.transform.position.y - 0.1f), new Vector2(base.transform.position.x + 0.151f, base.transform.position.y - 0.1f), Color.yellow);
		if (raycastHit2D2 && raycastHit2D2.collider != null)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private System.Collections.IEnumerator DestroyWhenOut()
	{
		while (true)
		{
			yield return new WaitForSeconds(3.6f);
			postCamera_EnemyOutX = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x - 3.98f;
			if (postCamera_EnemyOutX >= base.transform.localPosition.x && postCamera_EnemyOutY >= base.transform.localPosition.y)
			{
				break;
			}
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void ItemStartRun()
	{
		if (_controller.isGrounded)
		{
			// With gravity -36 this gives sqrt(0.398 × 36) ≈ 3.785 up. By v² = 2gh the apex is
			// 14.328 / 72 ≈ 0.199 units above the ground.
			_velocity.y = Mathf.Sqrt(0.398f * -gravity);
		}
		float smoothedMovementFactor = (_controller.isGrounded ? groundDamping : inAirDamping);
		// Each frame closes a deltaTime × damping share of the gap. At 60 fps on the ground that
		// is 20/60 ≈ one third of the remaining difference.
		_velocity.x = Mathf.Lerp(_velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor);
		_velocity.y += gravity * Time.deltaTime;
		_controller.move(_velocity * Time.deltaTime);
		// Reading back the controller's velocity keeps only the motion that collisions allowed, so
		// a blocked axis does not build up speed.
		_velocity = _controller.velocity;
	}

	private System.Collections.IEnumerator Nam_MoveUp()
	{
		// The rise is 0.001 per wait, so reaching 0.2 above spawn takes 200 steps. A wait shorter
		// than a frame resumes at most once per frame, so at 60 fps the rise takes about 3.3
		// seconds.
		float posAdd = 0.001f;
		while (true)
		{
			yield return new WaitForSeconds(0.005f);
			base.transform.localPosition = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y + posAdd, 0f);
			if (base.transform.localPosition.y >= posY_StartRun)
			{
				break;
			}
		}
	}
}
