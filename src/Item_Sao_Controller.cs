/*
 * Drives a spawned item that rises 0.2 units out of its block, then bounces forward and reverses
 * at walls. It is like Item_Nam_Controller but faster and with a bounce, and it does not register
 * itself on bricks. Sao_MoveUp sets startRun. Update then moves the item through
 * CharacterController2D and runs the wall probe. DestroyWhenOut removes it once it is behind and
 * below the camera.
 */
using UnityEngine;
using System.Collections;
using Prime31;
public class Item_Sao_Controller : MonoBehaviour
{
	public LayerMask groundMaskBrick;
	// movement config
	public float gravity = -36f;
	public float runSpeed = 8.8f;
	public float groundDamping = 20f; // how fast do we change direction? higher means faster
	public float inAirDamping = 5f;
	[HideInInspector]
	float normalizedHorizontalSpeed;

	private CharacterController2D _controller;
	private RaycastHit2D _lastControllerColliderHit;
	private Vector3 _velocity;
	private float postCamera_EnemyOutX;
	private float postCamera_EnemyOutY;
	private bool startRun;
	private float posY_StartRun;
	/// <summary>
	/// The probe offset's sign is flipped on each turn, so the probe stays 0.21 in front of the
	/// direction of travel.
	/// </summary>
	private float revertBrick = -0.21f;
	void Awake ()
	{
		// The vertical cull line is taken once at spawn from the camera's position.
		postCamera_EnemyOutY = MainScene.Instance.postLeftCamera.localPosition.y + MainScene.Instance.cameraObj.localPosition.y;
		posY_StartRun = transform.localPosition.y + 0.2f;
		_controller = GetComponent<CharacterController2D>();
		// listen to some events for illustration purposes
		_controller.onControllerCollidedEvent += onControllerCollider;
		_controller.onTriggerEnterEvent += onTriggerEnterEvent;
		_controller.onTriggerExitEvent += onTriggerExitEvent;
		// The target speed is 0.22 × 8.8, about 1.94 units per second to the right.
		normalizedHorizontalSpeed = 0.22f;
		StartCoroutine(Sao_MoveUp());
		StartCoroutine(DestroyWhenOut());
	}
	void start()
	{
	}
	void onControllerCollider( RaycastHit2D hit )
	{
		// bail out on plain old ground hits cause they arent very interesting
		if( hit.normal.y == 1f )
			return;
	}
	void onTriggerEnterEvent( Collider2D col )
	{
	}
	void onTriggerExitEvent( Collider2D col )
	{
		
	}
	/// <summary>
	/// Unlike Item_Nam_Controller, this does not set the brick's namOnBrick.
	/// </summary>
	void OnTriggerEnter2D( Collider2D col )
	{
	}
	void Update()
	{
		if (startRun)
		{
			ItemStartRun();
		}
		// Vertical probe from y-0.21 to y+0.211 in front. Any collider on groundMaskBrick turns
		// the item around in this same frame. This also runs before startRun.
		RaycastHit2D checkOnSpike = Physics2D.Linecast(new Vector3(transform.position.x - revertBrick , transform.position.y - 0.21f),
			new Vector3(transform.position.x - revertBrick , transform.position.y + 0.211f), groundMaskBrick);
		Debug.DrawLine(new Vector3(transform.position.x - revertBrick , transform.position.y - 0.21f), new Vector3(transform.position.x - revertBrick , transform.position.y + 0.211f), Color.blue);
		if (checkOnSpike.collider != null)
		{
			normalizedHorizontalSpeed = -normalizedHorizontalSpeed;
			transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
			revertBrick = revertBrick * -1.0f;
		}
	}

	/// <summary>
	/// Every 3.6 seconds, the item is destroyed only when it is both left of the camera's left edge
	/// minus 3.98 and at or below the stored y.
	/// </summary>
	IEnumerator DestroyWhenOut()
	{	
		while (true)
		{
		yield return new WaitForSeconds(3.6f);
		postCamera_EnemyOutX = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x - 3.98f;
		if (postCamera_EnemyOutX >= transform.localPosition.x)
		{		
			if (postCamera_EnemyOutY >= transform.localPosition.y)
			{
				Destroy(gameObject);
				break;
			}
		}
		}
	}
	/// <summary>
	/// When grounded, the take-off speed is sqrt(1.2 × 36) ≈ 6.57. Gravity is subtracted the same
	/// frame. The bounce peaks about 6.57²/(2 × 36) ≈ 0.6 units high. The horizontal speed is eased
	/// toward the target by deltaTime × damping.
	/// </summary>
	private void ItemStartRun()
	{
		// bounce whenever grounded
		if( _controller.isGrounded )
			_velocity.y = Mathf.Sqrt( 1.2f * -gravity );
		// grab our current _velocity to use as a base for all calculations
		var smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?

		_velocity.x = Mathf.Lerp( _velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor );
		_velocity.y += gravity * Time.deltaTime;
		// apply gravity before moving
		// move the player
		_controller.move( _velocity * Time.deltaTime );

		_velocity = _controller.velocity;
	}

	/// <summary>
	/// Rises 0.001 per step, 200 steps for 0.2, and then starts running.
	/// </summary>
	IEnumerator Sao_MoveUp()
	{
		float posAdd = 0.001f;
		while (true)
		{
			yield return new WaitForSeconds(0.005f);
			transform.localPosition = new Vector3(transform.localPosition.x,
													  transform.localPosition.y + posAdd, 0);
			if (transform.localPosition.y >= posY_StartRun)
			{
				startRun = true;
				break;
			}
		}
	}
}
