/*
 * Runs enemies by typeEnemy through a CharacterController2D. An enemy waits until the camera's
 * right edge comes near, then moves each frame, turning at ledges and at brick-mask walls. A turn
 * flips the speed sign, the sprite scale and both probe offsets together. Deaths come from
 * EnemyDie_TriggerHead, which hands the body to Rigidbody2D physics, or from EnemyDie, which
 * branches by type. Enemy2 instead switches between a stopped state and a fast sliding state that
 * kills enemies it touches. enemyDie gates Update and ends the shooting loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using PriraDor;
using UnityEngine;

public class EnemyController : MonoBehaviour
{
	public TypeEnemy typeEnemy;

	/// <summary>
	/// Gates only the ledge probe; the brick-wall probe turns the enemy regardless.
	/// </summary>
	public bool enemyCanDoiHuong;

	[HideInInspector]
	public float normalizedHorizontalSpeed;

	private CharacterController2D _controller;

	private tk2dSpriteAnimator _animator;

	private RaycastHit2D _lastControllerColliderHit;

	private Vector3 _velocity;

	public float gravity = -25f;

	public float runSpeed = 6.8f;

	public float groundDamping = 20f;

	public float inAirDamping = 5f;

	private float postCamera_StartRun;

	private float postCamera_EnemyOutX;

	private float postCamera_EnemyOutY;

	private bool startRun;

	public bool enemyDie;

	public float numScoreEnemyDie;

	/// <summary>
	/// Debounce for Enemy2Die. It is cleared there and set back only by EnemyRuaReady after 0.18
	/// seconds.
	/// </summary>
	public bool enemyRuaReady = true;

	/// <summary>
	/// True while Enemy2 slides. In that state OnTriggerEnter2D kills the enemies it touches.
	/// </summary>
	private bool enemyRuaRunning;

	private bool enemyRuaIsVer2;

	/// <summary>
	/// Exclusive upper bound of Enemy3's random jump height; the lowest height is 2.
	/// </summary>
	public int posEnemy3FlyMax;

	public float posEnemy4Max;

	public float posEnemy4Min;

	/// <summary>
	/// Set by Enemy4_MoveUp and Enemy4_MoveDown; read in Enemy4_Shoot.
	/// </summary>
	private bool enemy4Up = true;

	/// <summary>
	/// Enemy4 fires only while its local y lies within posEnemyShootMin to posEnemyShootMax.
	/// </summary>
	public float posEnemyShootMin;

	public float posEnemyShootMax;

	public LayerMask groundMask;

	/// <summary>
	/// Fraction of box width that places the ledge probe in front. A positive value puts the probe
	/// on the -x side, the starting heading. Every turn negates it.
	/// </summary>
	private float revert = 0.38f;

	/// <summary>
	/// Same idea for the wall probe, placed further out at 0.56 of the width.
	/// </summary>
	private float revertBrick = 0.56f;

	private BoxCollider2D box2d;

	public LayerMask groundMaskBrick;

	private void Awake()
	{
		box2d = GetComponent<BoxCollider2D>();
		postCamera_StartRun = MainScene.Instance.postRightCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x + 0.58f;
		_animator = GetComponent<tk2dSpriteAnimator>();
		_controller = GetComponent<CharacterController2D>();
		_controller.onControllerCollidedEvent += onControllerCollider;
		_controller.onTriggerEnterEvent += onTriggerEnterEvent;
		_controller.onTriggerExitEvent += onTriggerExitEvent;
		normalizedHorizontalSpeed = -0.12f;
		// Coroutines are started by name strings. StartCoroutine(string) needs the method on this
		// MonoBehaviour, and only such starts can later be ended by StopCoroutine with the same
		// name.
		StartCoroutine(EncryptManager.getInstance().decode("MCEdRyAHDRMGVjwnATA="));
		if (typeEnemy == TypeEnemy.Enemy4)
		{
			StartCoroutine(EncryptManager.getInstance().decode("MSoLXitcKwkBRTc9BA=="));
			StartCoroutine(EncryptManager.getInstance().decode("MSoLXitcKxcaUiAcJywBXCY="));
		}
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
		// Marks this enemy as standing on the brick. OnTriggerExit2D clears the mark only if it
		// still points here, so leaving one brick never wipes another enemy's mark.
		if (col.CompareTag(EncryptManager.getInstance().decode("NjYHUDk=")))
		{
			col.gameObject.GetComponent<Brick_Item_Controller>().enemyOnBrick = base.gameObject;
		}
		else if (col.CompareTag(EncryptManager.getInstance().decode("MSoLXis=")) || col.CompareTag(EncryptManager.getInstance().decode("MSoLXita")))
		{
			// Only a sliding Enemy2 kills. The victim's EnemyDie_TriggerHead plays its own sound
			// as well.
			if (typeEnemy == TypeEnemy.Enemy2 && enemyRuaRunning)
			{
				SoundManager.EnemyDie();
				col.GetComponent<EnemyController>().EnemyDie_TriggerHead();
			}
		}
	}

	private void OnTriggerExit2D(Collider2D col)
	{
		if (col.CompareTag(EncryptManager.getInstance().decode("NjYHUDk=")) && col.gameObject.GetComponent<Brick_Item_Controller>().enemyOnBrick == base.gameObject)
		{
			col.gameObject.GetComponent<Brick_Item_Controller>().enemyOnBrick = null;
		}
	}

	private void Update()
	{
		// Covers dead enemies and Enemy2's stopped state, since Enemy2Die sets enemyDie there;
		// neither moves.
		if (enemyDie)
		{
			return;
		}
		if (!startRun)
		{
			// The start line is 1.88 units right of the camera's right anchor. With the camera
			// edge at 10, an enemy at 11.5 starts (11.88 ≥ 11.5). After that startRun stays true.
			postCamera_StartRun = MainScene.Instance.postRightCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x + 1.88f;
			if (postCamera_StartRun >= base.transform.localPosition.x)
			{
				EnemyStartRun();
				startRun = true;
			}
			return;
		}
		EnemyStartRun();
		if (enemyCanDoiHuong)
		{
			// Cast from the centre height down 0.28 at the front offset. Finding no ground means a
			// ledge lies ahead.
			RaycastHit2D raycastHit2D = Physics2D.Linecast(new Vector3(base.transform.position.x - box2d.size.x * revert, base.transform.position.y), new Vector3(base.transform.position.x - box2d.size.x * revert, base.transform.position.y - 0.28f), groundMask);
			if (raycastHit2D.collider == null)
			{
				// All four values flip together. If one is left out, the probes end up behind the
				// enemy, or the sprite faces away from its motion.
				normalizedHorizontalSpeed = 0f - normalizedHorizontalSpeed;
				base.transform.localScale = new Vector3(0f - base.transform.localScale.x, base.transform.localScale.y, base.transform.localScale.z);
				revertBrick *= -1f;
				revert *= -1f;
			}
		}
		// Cast from 0.28 below to 0.1 above the centre at 0.56 of the width on groundMaskBrick. A
		// hit means a wall ahead.
		RaycastHit2D raycastHit2D2 = Physics2D.Linecast(new Vector3(base.transform.position.x - box2d.size.x * revertBrick, base.transform.position.y - 0.28f), new Vector3(base.transform.position.x - box2d.size.x * revertBrick, base.transform.position.y + 0.1f), groundMaskBrick);
		if (raycastHit2D2.collider != null)
		{
			normalizedHorizontalSpeed = 0f - normalizedHorizontalSpeed;
			base.transform.localScale = new Vector3(0f - base.transform.localScale.x, base.transform.localScale.y, base.transform.localScale.z);
			revertBrick *= -1f;
			revert *= -1f;
		}
	}

	private System.Collections.IEnumerator DestroyWhenOut()
	{
		while (true)
		{
			yield return new WaitForSeconds(3.6f);
			postCamera_EnemyOutX = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x - 4.38f;
			postCamera_EnemyOutY = MainScene.Instance.postLeftCamera.localPosition.y + MainScene.Instance.cameraObj.localPosition.y;
			if (postCamera_EnemyOutX >= base.transform.localPosition.x || postCamera_EnemyOutY >= base.transform.localPosition.y)
			{
				break;
			}
		}
		enemyDie = true;
	}

	/// <summary>
	/// Only Enemy1, Enemy2 and Enemy3 move here. Enemy4's vertical motion comes from its move
	/// coroutines, and other types are not moved.
	/// </summary>
	private void EnemyStartRun()
	{
		if (typeEnemy == TypeEnemy.Enemy3)
		{
			if (_controller.isGrounded)
			{
				int jumpHeight = UnityEngine.Random.Range(2, posEnemy3FlyMax);
				// With gravity -25 and a height of 3, this gives sqrt(75) ≈ 8.66 up. The apex is
				// 75 / 50 = 1.5 units, half the chosen number.
				_velocity.y = Mathf.Sqrt(jumpHeight * 1f * -gravity);
			}
			float smoothedMovementFactor = (_controller.isGrounded ? groundDamping : inAirDamping);
			_velocity.x = Mathf.Lerp(_velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor);
			_velocity.y += gravity * Time.deltaTime;
			_controller.move(_velocity * Time.deltaTime);
			_velocity = _controller.velocity;
		}
		else if (typeEnemy == TypeEnemy.Enemy1 || typeEnemy == TypeEnemy.Enemy2)
		{
			if (_controller.isGrounded)
			{
				// Clearing y while grounded stops gravity from building downward speed across
				// frames on the floor.
				_velocity.y = 0f;
			}
			float smoothedMovementFactor = (_controller.isGrounded ? groundDamping : inAirDamping);
			_velocity.x = Mathf.Lerp(_velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor);
			_velocity.y += gravity * Time.deltaTime;
			_controller.move(_velocity * Time.deltaTime);
			_velocity = _controller.velocity;
		}
	}

	private System.Collections.IEnumerator EnemyStartDestroy()
	{
		yield return new WaitForSeconds(1.1f);
		UnityEngine.Object.Destroy(base.gameObject);
	}

	/// <summary>
	/// The score is 100, 200 or 300 by type, with 300 for both Enemy3 and Enemy4. No other type
	/// scores here.
	/// </summary>
	public void EnemyDie_TriggerHead()
	{
		enemyDie = true;
		SoundManager.EnemyFly_Die();
		if (typeEnemy == TypeEnemy.Enemy1)
		{
			MainScene.Instance.InstanceTextScore(100, base.transform.position);
		}
		else if (typeEnemy == TypeEnemy.Enemy2)
		{
			MainScene.Instance.InstanceTextScore(200, base.transform.position);
		}
		else if (typeEnemy == TypeEnemy.Enemy3)
		{
			MainScene.Instance.InstanceTextScore(300, base.transform.position);
			_animator.Play(EncryptManager.getInstance().decode("MSoLXitbKwAHVg=="));
		}
		else if (typeEnemy == TypeEnemy.Enemy4)
		{
			MainScene.Instance.InstanceTextScore(300, base.transform.position);
			_animator.Play(EncryptManager.getInstance().decode("MSoLXitcKwAHVg=="));
			StopCoroutine(EncryptManager.getInstance().decode("MSoLXitcKwkBRTc9BA=="));
			StopCoroutine(EncryptManager.getInstance().decode("MSoLXitcKwkBRTcsGzMA"));
		}
		// int.MinValue sets only bit 31, so the mask holds layer 31 alone.
		_controller.platformMask = int.MinValue;
		base.transform.GetChild(0).gameObject.SetActive(false);
		GetComponent<BoxCollider2D>().enabled = false;
		GetComponent<tk2dSprite>().SortingOrder = 5;
		// Destroy takes effect at the end of the frame. Update already returns early on enemyDie,
		// so the removed controller is not used again.
		UnityEngine.Object.Destroy(_controller);
		// The body becomes dynamic with gravity scale 1, is pushed and spun, and falls with its
		// box collider off until the coroutine started next destroys it.
		GetComponent<Rigidbody2D>().isKinematic = false;
		GetComponent<Rigidbody2D>().gravityScale = 1f;
		GetComponent<Rigidbody2D>().AddForce(new Vector2(15f, 26f));
		GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 1f);
		GetComponent<Rigidbody2D>().AddTorque(-126f);
		StartCoroutine(EncryptManager.getInstance().decode("MSoLXis7ACUcRxYNBzAcXCs="));
	}

	/// <summary>
	/// Dispatches by type; only Enemy2 uses enemy2Left. Other types do nothing.
	/// </summary>
	public void EnemyDie(bool enemy2Left)
	{
		if (typeEnemy == TypeEnemy.Enemy1)
		{
			Enemy1Die();
		}
		else if (typeEnemy == TypeEnemy.Enemy2)
		{
			Enemy2Die(enemy2Left);
		}
		else if (typeEnemy == TypeEnemy.Enemy3)
		{
			Enemy3Die();
		}
		else if (typeEnemy == TypeEnemy.Enemy4)
		{
			Enemy4Die();
		}
	}

	/// <summary>
	/// Unlike EnemyDie_TriggerHead, this keeps the controller and adds no physics. The object plays
	/// its animation in place before removal.
	/// </summary>
	public void Enemy1Die()
	{
		SoundManager.EnemyDie();
		GetComponent<BoxCollider2D>().enabled = false;
		base.transform.GetChild(0).gameObject.SetActive(false);
		enemyDie = true;
		MainScene.Instance.InstanceTextScore(100, base.transform.position);
		_animator.Play(EncryptManager.getInstance().decode("ESoLXitZKykPQ2M3EC0L"));
		StartCoroutine(EncryptManager.getInstance().decode("MSoLXis7ACUcRxYNBzAcXCs="));
	}

	public void Enemy3Die()
	{
		SoundManager.EnemyFly_Die();
		GetComponent<BoxCollider2D>().enabled = false;
		base.transform.GetChild(0).gameObject.SetActive(false);
		enemyDie = true;
		MainScene.Instance.InstanceTextScore(300, base.transform.position);
		_animator.Play(EncryptManager.getInstance().decode("MSoLXitbKwAHVg=="));
		StartCoroutine(EncryptManager.getInstance().decode("MSoLXis7ACUcRxYNBzAcXCs="));
	}

	/// <summary>
	/// The sound and animation play even when the debounce below rejects the call.
	/// </summary>
	public void Enemy2Die(bool enemy2Left)
	{
		SoundManager.EnemyDie();
		_animator.Play(EncryptManager.getInstance().decode("ESoLXitaKykPQ2M3EC0L"));
		if (enemyRuaReady)
		{
			enemyRuaReady = false;
			// First call while walking: the child collider shrinks, and enemyDie makes Update
			// stop, so the enemy halts. No score is given.
			if (!enemyDie)
			{
				base.transform.GetChild(0).GetComponent<BoxCollider2D>().offset = new Vector2(0f, -0.1f);
				base.transform.GetChild(0).GetComponent<BoxCollider2D>().size = new Vector2(0.51f, 0.48f);
				enemyDie = true;
				enemyRuaRunning = false;
				enemyRuaIsVer2 = true;
			}
			else if (enemyDie)
			{
				// Second call while stopped: the enemy slides at runSpeed 32. With the speed
				// magnitude still 0.12, that is 3.84 units per second against 0.816 when walking.
				StartCoroutine(EncryptManager.getInstance().decode("NywPXTUNNisWcD0EGC0KViA="));
				enemyDie = false;
				enemyRuaRunning = true;
				runSpeed = 32f;
				// enemy2Left true forces the heading to -x; false forces +x. It flips only when
				// the current sign is wrong.
				if (enemy2Left)
				{
					if (normalizedHorizontalSpeed > 0f)
					{
						normalizedHorizontalSpeed = 0f - normalizedHorizontalSpeed;
						base.transform.localScale = new Vector3(0f - base.transform.localScale.x, base.transform.localScale.y, base.transform.localScale.z);
						revertBrick *= -1f;
						revert *= -1f;
					}
				}
				else if (normalizedHorizontalSpeed < 0f)
				{
					normalizedHorizontalSpeed = 0f - normalizedHorizontalSpeed;
					base.transform.localScale = new Vector3(0f - base.transform.localScale.x, base.transform.localScale.y, base.transform.localScale.z);
					revertBrick *= -1f;
					revert *= -1f;
				}
			}
			StartCoroutine(EncryptManager.getInstance().decode("MSoLXis6ASU8VjMMDQ=="));
		}
	}

	private System.Collections.IEnumerator EnemyRuaReady()
	{
		yield return new WaitForSeconds(0.18f);
		enemyRuaReady = true;
	}

	/// <summary>
	/// After 0.31 seconds the child collider becomes a flat 0.4 × 0.1 box at y offset 0.128.
	/// </summary>
	private System.Collections.IEnumerator ChangeBoxCollider()
	{
		yield return new WaitForSeconds(0.31f);
		base.transform.GetChild(0).GetComponent<BoxCollider2D>().offset = new Vector2(0f, 0.128f);
		base.transform.GetChild(0).GetComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.1f);
	}

	private System.Collections.IEnumerator Enemy4_MoveUp()
	{
		// Rises 0.012 per wait until posEnemy4Max. It may overshoot by up to one step. A band of
		// 1.2 units takes 100 steps, about 1.7 seconds at 60 fps, since each wait resumes at most
		// once per frame.
		float posAdd = 0.012f;
		enemy4Up = true;
		while (true)
		{
			yield return new WaitForSeconds(0.008f);
			base.transform.localPosition = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y + posAdd, 0f);
			if (base.transform.localPosition.y >= posEnemy4Max)
			{
				StartCoroutine(EncryptManager.getInstance().decode("MSoLXitcKwkBRTcsGzMA"));
				break;
			}
		}
	}

	private System.Collections.IEnumerator Enemy4_MoveDown()
	{
		// Mirror of the rise, stopping at or below posEnemy4Min.
		enemy4Up = false;
		float posAdd = 0.012f;
		while (true)
		{
			yield return new WaitForSeconds(0.008f);
			base.transform.localPosition = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y - posAdd, 0f);
			if (base.transform.localPosition.y <= posEnemy4Min)
			{
				StartCoroutine(EncryptManager.getInstance().decode("MSoLXitcKwkBRTc9BA=="));
				break;
			}
		}
	}

	/// <summary>
	/// Same as Enemy3Die, but first stops the name-started move coroutines so the bobbing ends.
	/// </summary>
	public void Enemy4Die()
	{
		GetComponent<BoxCollider2D>().enabled = false;
		StopCoroutine(EncryptManager.getInstance().decode("MSoLXitcKwkBRTc9BA=="));
		StopCoroutine(EncryptManager.getInstance().decode("MSoLXitcKwkBRTcsGzMA"));
		base.transform.GetChild(0).gameObject.SetActive(false);
		enemyDie = true;
		SoundManager.EnemyFly_Die();
		MainScene.Instance.InstanceTextScore(300, base.transform.position);
		_animator.Play(EncryptManager.getInstance().decode("MSoLXitcKwAHVg=="));
		StartCoroutine(EncryptManager.getInstance().decode("MSoLXis7ACUcRxYNBzAcXCs="));
	}

	private System.Collections.IEnumerator Enemy4_StartShoot()
	{
		while (true)
		{
			yield return new WaitForSeconds(2.2f);
			// A stomped, shot or culled enemy fires no more.
			if (enemyDie)
			{
				break;
			}
			// A shot is skipped, but the loop keeps going, until the enemy has started running and
			// its height lies in the shooting band.
			if (!(base.transform.localPosition.y >= posEnemyShootMin) || !(base.transform.localPosition.y <= posEnemyShootMax) || !startRun)
			{
				continue;
			}
			StartCoroutine(EncryptManager.getInstance().decode("MSoLXitcKxcGXD0c"));
			_animator.Play(EncryptManager.getInstance().decode("MSoLXitcKxcGXD0c"));
			StartCoroutine(EncryptManager.getInstance().decode("MSoLXitcKwUAWj8JAC0BXRQEDQ=="));
		}
	}

	private System.Collections.IEnumerator Enemy4_Shoot()
	{
		yield return new WaitForSeconds(0.26f);
		SoundManager.EnemyShoot();
		// localPosition is set while the bullet has no parent, so these values act as world
		// coordinates. Assigning transform.parent afterwards keeps that world position.
		GameObject newBullet = (GameObject)UnityEngine.Object.Instantiate(MainScene.Instance.bulletEnemy4, Vector3.zero, Quaternion.identity);
		Transform newBullet_Transform = newBullet.transform;
		if (enemy4Up)
		{
			newBullet_Transform.localPosition = new Vector3(base.transform.localPosition.x - 0.6f, base.transform.localPosition.y - 0.18f, 0f);
		}
		else
		{
			newBullet_Transform.localPosition = new Vector3(base.transform.localPosition.x - 0.6f, base.transform.localPosition.y - 0.18f, 0f);
		}
		newBullet_Transform.parent = MainScene.Instance.Ins_Obj_Parent.transform;
	}

	private System.Collections.IEnumerator Enemy4_AnimationFly()
	{
		// Switches the animation 0.526 seconds after being started.
		yield return new WaitForSeconds(0.526f);
		_animator.Play(EncryptManager.getInstance().decode("MSoLXitcKwICSg=="));
	}
}
