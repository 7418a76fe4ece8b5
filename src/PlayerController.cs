/*
 * Drives a 2D side-scrolling player from arrow keys and on-screen buttons. The button handlers set
 * input flags on MainScene.Instance, and Update turns those flags into velocity, facing, animation
 * and a CharacterController2D move each frame. FixedUpdate casts lines below and above the player
 * to resolve stomps, enemy body contact and head hits on bricks. OnTriggerEnter2D handles pickups,
 * the goal object and enemy touches, chosen by tag. Power state lives in static GameContex flags
 * that pick animations and decide whether a hit shrinks or kills the player. Death and pipe entry
 * destroy the controller, after which physics or coroutines move the body.
 */
using UnityEngine;
using System.Collections;
using PriraDor;
public class PlayerController : MonoBehaviour
{

    /// <summary>
    /// Update sets this to 0.66, -0.66 or 0, so with the default runSpeed the target horizontal
    /// speed is at most 0.66 * 6 = 3.96 units per second.
    /// </summary>
    [HideInInspector]
    private float normalizedHorizontalSpeed;
    //1: move, -1: move left, 0: stop
    public float gravity = -25f;
    public float runSpeed = 6f;
    /// <summary>
    /// Update uses groundDamping as the lerp rate while grounded and inAirDamping otherwise, so
    /// with these defaults the player changes direction faster in the air than on the ground.
    /// </summary>
    public float groundDamping = 2f;
    public float inAirDamping = 5f;
    /// <summary>
    /// The ground jump speed is sqrt(1.8 * jumpHeight * -gravity). With the defaults that is
    /// sqrt(90), about 9.49. Every grow and shrink path sets jumpHeight to 1.2, which gives about
    /// 7.35.
    /// </summary>
    public float jumpHeight = 2f;

    //cpmponent
    public Prime31.CharacterController2D _controller;
    private tk2dSpriteAnimator _animator;
    private RaycastHit2D _lastControllerColliderHit;
    /// <summary>
    /// Update builds this from input and gravity and passes it to _controller.move. It then
    /// replaces it with the controller's resulting velocity, so the next frame starts from the
    /// movement that actually happened.
    /// </summary>
    public Vector3 _velocity;
    //var player
    private float postLeftCamera_Cache;
    /// <summary>
    /// This is the local y below which falling counts as death. Awake sets it from the camera
    /// anchors minus 0.5.
    /// </summary>
    private float postPlayer_DieY;
    /// <summary>
    /// This is the protection window after shrinking. While it is true, enemy contact in both the
    /// trigger and line-cast paths is ignored. It is set together with showing shieldObj, and
    /// Finish_BaoVe clears both.
    /// </summary>
    private bool baovePlayer;
    /// <summary>
    /// Once this is true, Update only runs its death branch and FixedUpdate stops casting.
    /// </summary>
    public bool playerDie;
    public GameObject bullet_Obj;
    private float yLineCastChange;
    /// <summary>
    /// This is true while the shoot button is held after a shot. Update then plays the shooting
    /// animation over whatever it chose earlier in the frame.
    /// </summary>
    private bool isShoot;
    /// <summary>
    /// This is set once the held-jump boost or the double jump has been used during the current
    /// press. It is cleared on release.
    /// </summary>
    private bool isPlayerJumpX2;
    /// <summary>
    /// This allows the held-jump boost. A grounded press sets it; release, any boost or a head hit
    /// clears it.
    /// </summary>
    public bool isOkPressX2;
    /// <summary>
    /// This counts onPressed calls during one press. The boost fires only when the count is exactly
    /// 12.
    /// </summary>
    private int timePressJump;
    /// <summary>
    /// Btn_PlayerDownDown does nothing while this is null.
    /// </summary>
    public GameObject matCongTrigger;
    /// <summary>
    /// This is set on pipe entry. From then on Update skips _controller.move and the fall-death
    /// check.
    /// </summary>
    private bool isTriggerMatCong;
    public GameObject shieldObj;
    /// <summary>
    /// This is the shot cooldown. A shot clears it, and ReadyShootAgain restores it 0.268 s after
    /// being started.
    /// </summary>
    private bool readyShootAgain = true;
    /// <summary>
    /// This marks the window in which a second jump press triggers the double jump. A grounded
    /// press opens it. ReadyJumpX2Again, using the double jump, or a head hit closes it.
    /// </summary>
    private bool jumpX2ClickDup;
    void Awake()
    {
        // This is computed once. Update only ever changes the camera's x, so the camera's y offset
        // used here stays valid.
        postPlayer_DieY = MainScene.Instance.postLeftCamera.localPosition.y + MainScene.Instance.cameraObj.localPosition.y -0.5f;
        // listen to some events for illustration purposes
        _animator = GetComponent<tk2dSpriteAnimator>();
        _controller = GetComponent<Prime31.CharacterController2D>();
        _controller.onControllerCollidedEvent += onControllerCollider;
        _controller.onTriggerEnterEvent += onTriggerEnterEvent;
        _controller.onTriggerExitEvent += onTriggerExitEvent;
    }

    // Use this for initialization
    void Start()
    {
        // This is the initial left limit, using a 0.198 margin. Once the camera starts following,
        // Update recomputes it with a 0.1 margin.
        postLeftCamera_Cache = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x +0.198f;

        // The down and up listeners only set or clear MainScene.Instance flags, which Update
        // polls. A direction therefore stays active exactly while its button is held.
        MainScene.Instance.btn_PlayerLeft.onDown.AddListener(Btn_PlayerLeftDown);
        MainScene.Instance.btn_PlayerRight.onDown.AddListener(Btn_PlayerRightDown);

        MainScene.Instance.btn_PlayerJump.onDown.AddListener(Btn_PlayerJumpDown);
        MainScene.Instance.btn_PlayerDown.onDown.AddListener(Btn_PlayerDownDown);

        MainScene.Instance.btn_PlayerShoot.onDown.AddListener(Btn_PlayerShootDown);

        MainScene.Instance.btn_PlayerLeft.onUp.AddListener(Btn_PlayerLeftUp);
        MainScene.Instance.btn_PlayerRight.onUp.AddListener(Btn_PlayerRightUp);

        MainScene.Instance.btn_PlayerJump.onUp.AddListener(Btn_PlayerJumptUp);
        // onPressed feeds Btn_PlayerJumpPress, whose counter turns a long hold into the boosted
        // jump.
        MainScene.Instance.btn_PlayerJump.onPressed.AddListener(Btn_PlayerJumpPress);

        MainScene.Instance.btn_PlayerDown.onUp.AddListener(Btn_PlayerDownUp);

        MainScene.Instance.btn_PlayerShoot.onUp.AddListener(Btn_PlayerShootUp);

    }
    #region controll events

    void onControllerCollider(RaycastHit2D hit)
    {
        if(hit.normal.y == 1 )
            return;
    }

    void onTriggerEnterEvent(Collider2D col)
    {
    	
    }


    void onTriggerExitEvent(Collider2D col)
    {
     
    }

    #endregion

    /// <summary>
    /// The touched collider's tag is compared with decoded strings, and only the first matching
    /// branch runs. Each pickup branch shows a 1000-point popup at the object's position and
    /// destroys the object.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == EncryptManager.getInstance().decode("OiUDbAIAGyoJRz0="))  
        {
            ///super mario mushroom
            SoundManager.ToSupper();

            // Setting the flag changes which animations Update picks from now on. The player is
            // lifted 0.06 before the new animation plays.
            GameContex.isSupperMario = true;
            transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y+0.06f);
            MainScene.Instance.InstanceTextScore(1000,col.transform.position);
            _animator.Play(EncryptManager.getInstance().decode("BCgPSjcaKzcbQyINBhsERj8Y"));
            jumpHeight = 1.2f;

            // The pickup is destroyed before the effect spawns. The effect is parented to the
            // player at local zero so it moves with them.
            Destroy(col.gameObject);
            
            GameObject newItem = (GameObject)GameObject.Instantiate(MainScene.Instance.effectAnItem, Vector3.zero, Quaternion.identity);
            Transform itemTransform = newItem.transform;
			
			itemTransform.parent = transform;
			itemTransform.localPosition = Vector3.zero;
        }
        else if(col.tag == EncryptManager.getInstance().decode("PCsP") )
        {

            // If isSupperMario is already set, this pickup grants shooting. Otherwise it grows the
            // player like the branch above, but with a 0.05 lift.
            if(GameContex.isSupperMario) //bong hoa
            {
                SoundManager.Trigger_Item();
                GameContex.isShooting = true;
                MainScene.Instance.InstanceTextScore(1000,col.transform.position);
                _animator.Play(EncryptManager.getInstance().decode("FjECXzccKy4bXiI="));  
            }
            else //hoa --> supper
            {
                SoundManager.ToSupper();

                GameContex.isSupperMario = true;
                transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y + 0.05f);
                MainScene.Instance.InstanceTextScore(1000,col.transform.position);
                _animator.Play(EncryptManager.getInstance().decode("BCgPSjcaKzcbQyINBhsERj8Y")); 

                jumpHeight = 1.2f;
            }            

            Destroy(col.gameObject);
            GameObject newItem = (GameObject)GameObject.Instantiate(MainScene.Instance.effectAnItem, Vector3.zero, Quaternion.identity);
            Transform itemTransform = newItem.transform;
            
            itemTransform.parent = transform;
            itemTransform.localPosition = Vector3.zero;
        }
        else if(col.tag == EncryptManager.getInstance().decode("JyUB"))
        {
            SoundManager.Trigger_Item();    
            // Setting the shield flag makes both enemy-contact paths kill the enemy instead of
            // hurting the player.
            GameContex.isShield = true;
            MainScene.Instance.InstanceTextScore(1000,col.transform.position);
            _animator.Play(EncryptManager.getInstance().decode("BzAPQQ0CASke"));
            Destroy(col.gameObject);
            transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y + 0.05f);
            StartCoroutine(EncryptManager.getInstance().decode("JiEDXCQNJywHVj4MJzAPQQ=="));

            GameObject newItem = (GameObject)GameObject.Instantiate(MainScene.Instance.effectAnItem, Vector3.zero, Quaternion.identity);
            Transform itemTransform = newItem.transform;
            
            itemTransform.parent = transform;
            itemTransform.localPosition = Vector3.zero;
        }
        else if(col.tag == EncryptManager.getInstance().decode("NysacD0="))
        {
            SoundManager.KeoCo();

            // The object is found by a decoded prefix plus the current level number. For example,
            // with curLevel 3 the name ends in "3" and nextLevel becomes 4.
            GameObject cotCo = GameObject.Find(EncryptManager.getInstance().decode("OCUtXB4NAiEC")+ GameContex.curLevel);

            cotCo.GetComponent<CotCoControler>().LaCo_MoveDown();
            
            StartCoroutine(EncryptManager.getInstance().decode("JCgPSjcaIy0A"));
            GameContex.nextLevel = GameContex.curLevel + 1;
        }
        else if(col.tag == EncryptManager.getInstance().decode("PCsPcjw8HC0a") || col.tag == EncryptManager.getInstance().decode("NjECXzccMSoLXis=") )// play ngcham goomba hoac koopa
        {
            // Touching either of these two enemy tags does nothing while the post-shrink
            // protection is active.
            if(!baovePlayer)
            {
            	if(GameContex.isShield)
            	{
                    // With the shield active, the enemy dies through its EnemyHoaController and
                    // the player is untouched.
                    col.gameObject.GetComponent<EnemyHoaController>().EnemyHoa_Die();    		

            	}
            	else 
            	{
 	                GameContex.isShooting = false;
    	             
    	            // An unshielded hit always removes shooting first. A big player then shrinks
    	            // and gets one second of protection, while a small player dies.
    	            if(GameContex.isSupperMario)
    	            {
                        _animator.Play(EncryptManager.getInstance().decode("BCgPSjcaKykHXTs3HSACVg=="));  
                        GameContex.isSupperMario = false ;
                        transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y + 0.05f); 
                        SoundManager.ToSmall();
                        jumpHeight = 1.2f;
                        baovePlayer = true;
                        shieldObj.SetActive(true);                        
                        StartCoroutine(EncryptManager.getInstance().decode("Mi0AWiEAKwYPXAQN"));
    	            }
    	            else
    	            {
    	                // Death disables the collider and raises the sorting order to 5.
    	                // Destroying the controller leaves only Rigidbody2D to move the body,
    	                // which is then flung up-right with force (5,6), velocity (1,3) and torque
    	                // -26. The playerDie flag switches Update to its death branch.
    	                GetComponent<BoxCollider2D>().enabled = false;
    	                GetComponent<tk2dSprite>().SortingOrder = 5;
    	                playerDie = true;
    	                Destroy(_controller);
    	                GetComponent<Rigidbody2D>().isKinematic = false;
    	                GetComponent<Rigidbody2D>().gravityScale = 1;
    	                GetComponent<Rigidbody2D>().AddForce(new Vector2(5,6));
    	                GetComponent<Rigidbody2D>().velocity = new Vector2(1,3);
    	                GetComponent<Rigidbody2D>().AddTorque(-26); 	
    	            }
            	}        	
            }            
        }                
    }

    /// <summary>
    /// This ends the post-shrink protection one second after it starts, hiding shieldObj and
    /// letting enemy contact hurt again.
    /// </summary>
    IEnumerator Finish_BaoVe()
    {
        yield return new WaitForSeconds(1);
        shieldObj.SetActive(false);
        baovePlayer = false;
    }
    // Update is called once per frame
    void Update()
    {  
        // While alive, each frame runs in this order: zero the vertical speed on ground, read
        // horizontal input, maybe start a jump, lerp the x speed, add gravity, move, then apply
        // the camera and left-limit rules. Reading isGrounded before moving means the checks use
        // the previous move's result.
        if(!playerDie)
        {
             // grab our current _velocity to use as a base for all calculations
            if( _controller.isGrounded )
                _velocity.y = 0;


            //RUN RIGHT
            if (Input.GetKey(KeyCode.RightArrow) || MainScene.Instance.isPlayerRight)
            {
                // The sign of localScale.x is flipped only when it points the other way, so facing
                // right always means a positive x scale. Shooting direction and stomp direction
                // read this sign.
                normalizedHorizontalSpeed = 0.66f;
                if (transform.localScale.x < 0f)
                    transform.localScale = new Vector3(-transform.localScale.x,transform.localScale.y,transform.localScale.z);

                if(_controller.isGrounded )
                {
                    // On the ground the run animation is picked by priority: shield, then
                    // shooting, then big, then small. In the air no run animation is played, so
                    // the jump animation keeps going.
                    if(GameContex.isShield)
                        _animator.Play(EncryptManager.getInstance().decode("BzAPQQ0aASo="));  
                    else if(GameContex.isShooting)
                        _animator.Play(EncryptManager.getInstance().decode("FjECXzccKzYbXQ=="));    
                    else if(GameContex.isSupperMario)
                    {              
                        _animator.Play(EncryptManager.getInstance().decode("BCgPSjcaKzcbQyINBhscRjw=")); 
                    }            				  
                    else
                        _animator.Play(EncryptManager.getInstance().decode("BCgPSjcaKykHXTs3BjEA"));       
                }
            }
            //RUN LEFT
            else if (Input.GetKey(KeyCode.LeftArrow) || MainScene.Instance.isPlayerLeft)
            {
                normalizedHorizontalSpeed = -0.66f;
                if (transform.localScale.x > 0f)
                    transform.localScale = new Vector3(-transform.localScale.x,transform.localScale.y,transform.localScale.z);


                if(_controller.isGrounded )
                {
                    if(GameContex.isShield)
                        _animator.Play(EncryptManager.getInstance().decode("BzAPQQ0aASo=")); 
                    else if(GameContex.isShooting)
                        _animator.Play(EncryptManager.getInstance().decode("FjECXzccKzYbXQ==")); 
                
                    else if(GameContex.isSupperMario )
                    {             
                        _animator.Play(EncryptManager.getInstance().decode("BCgPSjcaKzcbQyINBhscRjw=")); 		 			
                    }
                    else
                        _animator.Play(EncryptManager.getInstance().decode("BCgPSjcaKykHXTs3BjEA"));    

                }             
            }
            //STAND STILL
            else
            {
                // Standing on the ground zeroes x velocity at once instead of letting the lerp
                // below slow the player.
                normalizedHorizontalSpeed = 0f;	
                if( _controller.isGrounded )
                {
                    _velocity.x = 0;

                    if(GameContex.isShield)
                        _animator.Play(EncryptManager.getInstance().decode("BzAPQQ0BECgL"));  
                    else if(GameContex.isShooting)
                        _animator.Play(EncryptManager.getInstance().decode("FjECXzccKy0KXzc=")); 
                    else if(GameContex.isSupperMario  )
                        _animator.Play(EncryptManager.getInstance().decode("BCgPSjcaKzcbQyINBhsHVz4N")); 
                    else
                        _animator.Play(EncryptManager.getInstance().decode("BCgPSjcaKykHXTs3HSACVg==")); 
                }            
            } 
            
            // This overrides the animation chosen above for the current frame.
            if(isShoot)
                _animator.Play(EncryptManager.getInstance().decode("FjECXzccKzcGXD0c"));

            // A jump starts only from the ground, either on the up key's first frame or when the
            // jump button's isPlayerJump flag is set. The flag is cleared below so one press gives
            // one jump.
            if(_controller.isGrounded && Input.GetKeyDown(KeyCode.UpArrow) || _controller.isGrounded && MainScene.Instance.isPlayerJump)
            {

                // Paired with the 0.8 gravity scale, the peak height is about 1.8 / 1.6 = 1.125 *
                // jumpHeight. That is about 2.25 units by default, or 1.35 after a power change.
                _velocity.y = Mathf.Sqrt( 1.8f * jumpHeight * -gravity );  

                if(GameContex.isShield )
                    _animator.Play(EncryptManager.getInstance().decode("BzAPQQ0CASke")); 
                else if(GameContex.isShooting)
                    _animator.Play(EncryptManager.getInstance().decode("FjECXzccKy4bXiI="));
                else if(GameContex.isSupperMario)
                    _animator.Play(EncryptManager.getInstance().decode("BCgPSjcaKzcbQyINBhsERj8Y"));
                else
                    _animator.Play(EncryptManager.getInstance().decode("BCgPSjcaKykHXTs3HjEDQw=="));
                MainScene.Instance.isPlayerJump = false;
            }

            // At 60 fps on the ground the lerp factor is 2/60, about 0.033. Starting from rest
            // toward 3.96, the first frame reaches about 0.13.
            float smoothedMovementFactor = _controller.isGrounded ? groundDamping : inAirDamping; // how fast do we change direction?
            _velocity.x = Mathf.Lerp( _velocity.x, normalizedHorizontalSpeed * runSpeed, Time.deltaTime * smoothedMovementFactor );

            // apply gravity before moving
            _velocity.y += gravity * 0.8f * Time.deltaTime;

            // if holding down bump up our movement amount and turn off one way platform detection for a frame.
            // this lets up jump down through one way platforms
            if( _controller.isGrounded && Input.GetKey( KeyCode.DownArrow ) )
            {
                _velocity.y *= 3f;
                _controller.ignoreOneWayPlatformsThisFrame = true;
            }
            // In a pipe the controller is gone and the coroutines move the player.
            if(!isTriggerMatCong)
                _controller.move( _velocity * Time.deltaTime );

            // The camera follows only when the player is not moving left and has reached or passed
            // the camera's x. It then snaps to the player's x with z held at -10, and the left
            // limit moves with it, so the camera never scrolls back.
            if(normalizedHorizontalSpeed >=0f)
            {
                if(gameObject.transform.localPosition.x >= MainScene.Instance.cameraObj.localPosition.x )
                {
                    MainScene.Instance.cameraObj.localPosition = new Vector3(gameObject.transform.localPosition.x,MainScene.Instance.cameraObj.localPosition.y,-10);
                    postLeftCamera_Cache = MainScene.Instance.postLeftCamera.localPosition.x + MainScene.Instance.cameraObj.localPosition.x + 0.1f;
                }
            }

            // The player is pushed back onto the left limit, and z is reset to 0.
            if(gameObject.transform.localPosition.x < postLeftCamera_Cache)
            {
                gameObject.transform.localPosition = new Vector3(postLeftCamera_Cache, gameObject.transform.localPosition.y,0);
            }
            // grab our current _velocity to use as a base for all calculations
            _velocity = _controller.velocity;

            // Inside a pipe the player is moved down on purpose, so the fall check is skipped
            // there.
            if(transform.localPosition.y < postPlayer_DieY && !isTriggerMatCong)
            {
                playerDie = true;
            }
        }
        else
        {
            // This runs every frame while dead, replaying the death animation and starting a
            // coroutine by decoded name each time.
            _animator.Play(EncryptManager.getInstance().decode("BCgPSjcaKykHXTs3EC0L"));      
            StartCoroutine(EncryptManager.getInstance().decode("JCgPSjcaMC0L"));   
        }


    }


    /// <summary>
    /// The line casts run on the physics step and stop once the player is dead.
    /// </summary>
    void FixedUpdate()
    {
        if(!playerDie)
            Manager_LineCast();
    }
    //Manager LineCast
    void Manager_LineCast()
    {   
        // This casts three vertical lines at x offsets +0.126, 0 and -0.126 (from -0.126 * i for i
        // = -1, 0, 1). Each runs from 0.21 above to 0.438 below the position against the enemy
        // mask. Every hit on every line is handled, so one enemy crossed by two lines is processed
        // twice.
        for(int i = -1 ; i<2;i++)
        {
            RaycastHit2D[] hit =  Physics2D.LinecastAll(new Vector2(transform.position.x - 0.126f * i,transform.position.y + 0.21f), new Vector2(transform.position.x - 0.126f * i,transform.position.y - 0.438f),MainScene.Instance.layerEnemy);                                   
            Debug.DrawLine(new Vector2(transform.position.x - 0.126f * i,transform.position.y + 0.21f),new Vector2(transform.position.x - 0.126f * i,transform.position.y - 0.438f),Color.blue);
            foreach (RaycastHit2D h in hit)
            {
                if (h && h.collider != null)
                {
                    // On layer 14 with this tag, the EnemyController is read from the collider's
                    // parent.
                    if(h.collider.transform.gameObject.layer == 14 && h.collider.transform.gameObject.tag == EncryptManager.getInstance().decode("HCEPVw0NGiEDSg=="))
                    {
                        // This condition reduces to: the player is airborne, or the enemy is
                        // already dead. A grounded player touching a live enemy's collider here
                        // does nothing.
                        if(!_controller.isGrounded && !h.collider.transform.parent.GetComponent<EnemyController>().enemyDie ||
                            h.collider.transform.parent.GetComponent<EnemyController>().enemyDie)
                        {
                            if(!GameContex.isShield && !baovePlayer)
                            {
                                // The stomp bounce is sqrt(0.268 * jumpHeight * 25): about 3.66
                                // with jumpHeight 2, or about 2.84 with 1.2. The move happens
                                // immediately rather than waiting for Update.
                                _velocity.y = Mathf.Sqrt( 0.268f * jumpHeight * -gravity ); 
                                _controller.move( _velocity * Time.deltaTime );  

                                if(!playerDie)
                                {
                                    // EnemyDie receives true when the player faces left, that is,
                                    // when the x scale is negative.
                                    if(transform.localScale.x <0 )
                                        h.collider.transform.parent.GetComponent<EnemyController>().EnemyDie(true);
                                    else
                                        h.collider.transform.parent.GetComponent<EnemyController>().EnemyDie(false);
                                }
                            }  
                            else if(GameContex.isShield)
                            {
                                // With the shield active, head contact kills the enemy via
                                // EnemyDie_TriggerHead with no bounce.
                                h.collider.transform.parent.GetComponent<EnemyController>().EnemyDie_TriggerHead();
                            }
                                                   
                        }
                    }

                    // On layer 11 with either of these tags, the EnemyController sits on the
                    // collider's own object. Contact hurts unless protected or the enemy is
                    // already dead.
                    if(h.collider.transform.gameObject.layer == 11)
                    {
                     	if(h.collider.transform.gameObject.tag == EncryptManager.getInstance().decode("MSoLXis=") || h.collider.transform.gameObject.tag == EncryptManager.getInstance().decode("MSoLXita"))
                     	{
                     		if(GameContex.isShield)
                     		{
                     			h.collider.transform.gameObject.GetComponent<EnemyController>().EnemyDie_TriggerHead();
                     		}

                     		if(!baovePlayer && !h.collider.transform.gameObject.GetComponent<EnemyController>().enemyDie)
                     		{
                     			// This mirrors the enemy branch of OnTriggerEnter2D: remove
                     			// shooting, then shrink with one second of protection if big,
                     			// otherwise die.
                     			GameContex.isShooting = false;

                     			if(GameContex.isSupperMario)
                     			{	
                     				_animator.Play(EncryptManager.getInstance().decode("BCgPSjcaKykHXTs3HSACVg=="));
				                    SoundManager.ToSmall();
				                    GameContex.isSupperMario = false ; 
				                    
				                    jumpHeight = 1.2f;
				                    baovePlayer = true;
				                    shieldObj.SetActive(true);                        
				                    StartCoroutine(EncryptManager.getInstance().decode("Mi0AWiEAKwYPXAQN"));
                     			}
		    	                else if(!h.collider.transform.gameObject.GetComponent<EnemyController>().enemyDie)
		    	                {
		    	                    playerDie = true;
		    	                    GetComponent<BoxCollider2D>().enabled = false;
		    	                    GetComponent<tk2dSprite>().SortingOrder = 5;
		    	                    Destroy(_controller);
		    	                    GetComponent<Rigidbody2D>().isKinematic = false;
		    	                    GetComponent<Rigidbody2D>().gravityScale = 1;
		    	                    GetComponent<Rigidbody2D>().AddForce(new Vector2(5,6));
		    	                    GetComponent<Rigidbody2D>().velocity = new Vector2(1,3);
		    	                    GetComponent<Rigidbody2D>().AddTorque(-26); 	
		    	                }
                     		}
                     		
                     	}
                    }
                }
            }    
        }
            

        // This casts three head lines down to 0.11 above the position against mask_HeadTrigger.
        // For i = -1 the line is centred and starts 0.31 above. For i = 0 and 1 it starts 0.2898
        // above at x +0.155 and -0.155. Only the first hit of each line counts.
        for(int i = -1 ;i < 2; i++)
        {
            float posY;
            if(i == -1) //LineCastOverHead
                posY = 0.31f;
            else
            posY = 0.2898f;

            float xPosRay;
            if(i == -1)
                xPosRay = 0 ;
            else if (i == 0)
                xPosRay = 0.155f;
            else
                xPosRay = -0.155f;                    
            Debug.DrawLine(new Vector3(transform.position.x +xPosRay,transform.position.y +posY),new Vector3(transform.position.x +xPosRay,transform.position.y+ 0.18f),Color.white);         
            RaycastHit2D raycast =Physics2D.Linecast(new Vector3(transform.position.x + xPosRay,transform.position.y + posY),new Vector3(transform.position.x + xPosRay,transform.position.y + 0.11f),MainScene.Instance.mask_HeadTrigger); 

            if(raycast.collider != null && raycast.collider.transform.gameObject.tag ==EncryptManager.getInstance().decode("NjYHUDk=")  )
            {    
                // Any head contact with this tag cancels both the held-jump boost and the
                // double-jump window, even while readyHead is false.
                isOkPressX2 = false;
                jumpX2ClickDup = false;

                // The readyHead flag throttles brick hits. It is cleared below and ReadyHead
                // restores it 0.38 s after being started, so overlapping lines in one step trigger
                // only one hit.
                if(MainScene.Instance.readyHead)
                {
                    // Horizontal velocity is zeroed on a brick hit.
                    _velocity.x = 0;

                    raycast.collider.transform.gameObject.GetComponent<Brick_Item_Controller>().TriggerHead();
                
                    // While het_item is false, the brick also kills an enemy standing on it and
                    // calls Change_normalizedHorizontalSpeed on an item resting on it.
                    if(!raycast.collider.transform.gameObject.GetComponent<Brick_Item_Controller>().het_item)
                    {
                        if(raycast.collider.transform.gameObject.GetComponent<Brick_Item_Controller>().enemyOnBrick != null)
                        {
                            raycast.collider.transform.gameObject.GetComponent<Brick_Item_Controller>().enemyOnBrick.GetComponent<EnemyController>().EnemyDie_TriggerHead();
                        }
                        
                        if(raycast.collider.transform.gameObject.GetComponent<Brick_Item_Controller>().namOnBrick != null)
                        {
                            raycast.collider.transform.gameObject.GetComponent<Brick_Item_Controller>().namOnBrick.GetComponent<Item_Nam_Controller>().Change_normalizedHorizontalSpeed();
                        }
                    }                
                    MainScene.Instance.readyHead = false;
                    StartCoroutine(EncryptManager.getInstance().decode("JiEPVysgESUK"));
                }
                
            }
        }       
    }


    /// <summary>
    /// This re-arms MainScene.Instance.readyHead 0.38 s after being started.
    /// </summary>
    IEnumerator ReadyHead()
    {
        yield return new WaitForSeconds(0.38f);
        MainScene.Instance.readyHead = true;
    }


    /// <summary>
    /// After 15 s this starts another coroutine by decoded name, then plays the idle animation for
    /// the remaining state by priority: shooting, then big, then small.
    /// </summary>
    IEnumerator RemoveShieldStar()
    {
        yield return new WaitForSeconds(15);
        StartCoroutine(EncryptManager.getInstance().decode("JywHVj4MJzAPQQ08GwIPXyEN"));
        if(GameContex.isShooting)
            _animator.Play(EncryptManager.getInstance().decode("FjECXzccKy0KXzc=")); 
        else if(GameContex.isSupperMario  )
            _animator.Play(EncryptManager.getInstance().decode("BCgPSjcaKzcbQyINBhsHVz4N")); 
        else
        _animator.Play(EncryptManager.getInstance().decode("BCgPSjcaKykHXTs3HSACVg=="));
    }

    /// <summary>
    /// This clears the static shield flag one second after being started, ending shield kills in
    /// both contact paths.
    /// </summary>
    IEnumerator ShieldStar_ToFalse()
    {
        yield return new WaitForSeconds(1);
        GameContex.isShield = false;        
    }


    //Event Button Player Control
    public void Btn_PlayerLeftDown()
    {
        // Presses are ignored while isStopClick is set, but releases never are, so a held
        // direction can always be cleared.
        if(!MainScene.Instance.isStopClick)
        {
            MainScene.Instance.isPlayerLeft = true;        
            SoundManager.PlayClickButton();
        }
    }

    public void Btn_PlayerLeftUp()
    {
        MainScene.Instance.isPlayerLeft = false;
    }

    public void Btn_PlayerRightDown()
    {
        if(!MainScene.Instance.isStopClick)
        {
            SoundManager.PlayClickButton();    
            MainScene.Instance.isPlayerRight = true;
        }
    }

    public void Btn_PlayerRightUp()
    {
        MainScene.Instance.isPlayerRight = false;
    }

    public void Btn_PlayerDownDown()
    {
        // A pipe is checked as vertical (isDoc) before horizontal (isNgang). Either way, nextLevel
        // is taken from the pipe and input locks.
        if(!MainScene.Instance.isStopClick && matCongTrigger != null)
        {
            SoundManager.PlayClickButton();
            if(matCongTrigger.GetComponent<MatCongController>().isDoc)
            {
                PlayerTrigger_CongDoc();       
                GameContex.nextLevel = matCongTrigger.GetComponent<MatCongController>().numLevelNext;
                MainScene.Instance.isStopClick = true; 
            }  
            else if(matCongTrigger.GetComponent<MatCongController>().isNgang)
            {
                PlayerTrigger_CongNgang();  
                GameContex.nextLevel = matCongTrigger.GetComponent<MatCongController>().numLevelNext;
                MainScene.Instance.isStopClick = true; 
            }         
        }   
    }

    public void Btn_PlayerDownUp()
    {
        MainScene.Instance.isPlayerRight= false;
    }

    /// <summary>
    /// The double-jump check runs before the grounded check. A first grounded press only opens the
    /// window. If a second press comes while the window is open, it sets the y speed to
    /// sqrt(2.1383998 * 25), about 7.31, minus one frame of scaled gravity.
    /// </summary>
    public void Btn_PlayerJumpDown()
    {   
        if(!MainScene.Instance.isStopClick)
        {
            if(jumpX2ClickDup)
            {
                _velocity.y = Mathf.Sqrt( 2.1383998f * -gravity );
                _velocity.y += gravity * 0.8f * Time.deltaTime;       
                isPlayerJumpX2 = true;
                isOkPressX2 = false;         
                SoundManager.BigJump();
                jumpX2ClickDup = false;
            }

            // If that second press is also grounded, this block reopens the window and restarts
            // its timer right after the double jump used it.
            if( _controller.isGrounded )
            {
                isOkPressX2 = true;
                jumpX2ClickDup = true;
                StartCoroutine(EncryptManager.getInstance().decode("JiEPVysiASkea2ApEyUHXQ==")); 
                SoundManager.Jump();
            }
            
            // This is set on every unlocked press, but Update acts on it only when grounded.
            // Update or release clears it.
            MainScene.Instance.isPlayerJump = true;
        }

    }
    /// <summary>
    /// This closes the double-jump window 0.268 s after being started.
    /// </summary>
    IEnumerator ReadyJumpX2Again()
    {
        yield return new WaitForSeconds(0.268f);
        jumpX2ClickDup = false;
    }
    /// <summary>
    /// This is called through onPressed. On exactly the 12th call of one press, if no boost has
    /// been used and a boost is allowed, the y speed becomes sqrt(2.0484 * 25), about 7.16, less
    /// one frame of scaled gravity. The counter keeps rising until release, so this fires at most
    /// once per press.
    /// </summary>
    public void Btn_PlayerJumpPress()
    {
        timePressJump++;
        if(!MainScene.Instance.isStopClick && timePressJump == 12 && !isPlayerJumpX2 && isOkPressX2)
        {
            _velocity.y = Mathf.Sqrt( 2.0484f * -gravity );
            _velocity.y += gravity * 0.8f * Time.deltaTime;       
            isPlayerJumpX2 = true;
            isOkPressX2 = false;      
            SoundManager.BigJump();
        }
    }
    /// <summary>
    /// Release resets all hold state, so the next press counts from zero and may boost again.
    /// </summary>
    public void Btn_PlayerJumptUp()
    {
        isOkPressX2 = false;
        MainScene.Instance.isPlayerJump = false;
        isPlayerJumpX2 = false;
        timePressJump = 0;
    }     

    /// <summary>
    /// Shooting needs the shooting power, no input lock and an expired cooldown.
    /// </summary>
    public void Btn_PlayerShootDown()
    {
        if(!MainScene.Instance.isStopClick && GameContex.isShooting && readyShootAgain)
        {
            GameObject newBullet = (GameObject)GameObject.Instantiate(bullet_Obj, Vector3.zero, Quaternion.identity);
            Transform newBullet_Transform = newBullet.transform;

            SoundManager.PlayerShoot();

            isShoot = true;
            // The bullet's direction and spawn side follow the facing sign: ±0.68 speed, 0.2 ahead
            // and 0.16 below the player.
            if(transform.localScale.x <0)
            {
                newBullet.GetComponent<BulletPlayer_Controller>().normalizedHorizontalSpeed = -0.68f;
                newBullet_Transform.localPosition = new Vector3(transform.localPosition.x - 0.2f,transform.localPosition.y -0.16f ,0);
            }
            else
            {
                newBullet.GetComponent<BulletPlayer_Controller>().normalizedHorizontalSpeed = 0.68f;
                newBullet_Transform.localPosition = new Vector3(transform.localPosition.x + 0.2f,transform.localPosition.y -0.16f);
            }

            // The bullet is parented under Ins_Obj_Parent after being positioned.
            newBullet_Transform.parent = MainScene.Instance.Ins_Obj_Parent.transform;

            readyShootAgain = false;
            StartCoroutine(EncryptManager.getInstance().decode("JiEPVys7HCsBRxMPFS0A"));
        }
    }
    public void Btn_PlayerShootUp()
    {
        isShoot = false;
    }


    /// <summary>
    /// This is the shot cooldown: it sets readyShootAgain again 0.268 s after being started.
    /// </summary>
    IEnumerator ReadyShootAgain()
    {
        yield return new WaitForSeconds(0.268f);
        readyShootAgain = true ;
    }

    /// <summary>
    /// The isStopClick check makes repeated starts of this coroutine do nothing after the first
    /// one, and it also locks input.
    /// </summary>
    IEnumerator PlayerDie()
    {
        if(!MainScene.Instance.isStopClick)
        {
            MainScene.Instance.isStopClick = true ;
            StartCoroutine(EncryptManager.getInstance().decode("JywBRBABEwYPXTwNBgUKXj0M"));
            GameContex.numLifes -- ;
            GameContex.isSupperMario = false;
            GameContex.isShooting = false;
            GameContex.isShield = false;
            Debug.LogError(EncryptManager.getInstance().decode("MyUDVhEHGjALS3wGASkiWjQNB2Q=") + GameContex.numLifes);

            // Trace: with numLifes 0, the decrement gives -1, which triggers game over. That
            // resets the level to 1, coins and score to 0, and lives to 6. Otherwise the normal
            // death sound plays.
            if(GameContex.numLifes < 0)
            {
                SoundManager.GameOver();
                GameContex.curLevel = 1;
                GameContex.numCoin = 0;
                GameContex.numScore = 0;
                GameContex.numLifes = 6;
            }
            else
                SoundManager.PlayerDie();
            // After 1.6 s a scene is loaded by decoded name.
            yield return new WaitForSeconds(1.6f);
            Application.LoadLevel(EncryptManager.getInstance().decode("JiEPVys="));
        }     
    }
    
    /// <summary>
    /// After 0.6 s this shows the big banner only while MainScene.Instance.numTime is below 181.
    /// </summary>
    IEnumerator ShowBigBannerAdmod()
    {
        yield return new WaitForSeconds(0.6f);
        if(MainScene.Instance.numTime < 181)
            ShowAdmob.Instance.ShowBigBanner();
    }

    /// <summary>
    /// This locks input and shows the win effect. After 1.6 s it shows the win popup and hides the
    /// move buttons.
    /// </summary>
    IEnumerator PlayerWin()
    {
        MainScene.Instance.isStopClick = true;
        MainScene.Instance.effectWinObj.SetActive(true);
        yield return new WaitForSeconds(1.6f);
        MainScene.Instance.popupWin.SetActive(true);
        MainScene.Instance.moveButton_Parent.SetActive(false);
    }
    //CongNgang
    public void PlayerTrigger_CongNgang()
    {   
        // Pipe entry disables the collider, moves the sprite to sorting order 0, destroys the
        // controller and turns on Rigidbody2D gravity. It then starts two coroutines by decoded
        // name.
        isTriggerMatCong = true;
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<tk2dSprite>().SortingOrder = 0;
        Destroy(_controller);
        GetComponent<Rigidbody2D>().isKinematic = false;
        GetComponent<Rigidbody2D>().gravityScale = 1;
        StartCoroutine(EncryptManager.getInstance().decode("JCgPSjcaKwkBRTcrGyoJfTUJGiM="));  
        StartCoroutine(EncryptManager.getInstance().decode("JCgPSjcaIy0A"));     
    }

    /// <summary>
    /// This moves the player right 0.022 per step until 1.0 past the start, which takes 46 steps.
    /// Each step waits at least 0.008 s and at least one frame.
    /// </summary>
    IEnumerator Player_MoveCongNgang()
    {

        float posAdd = 0.022f;
        float posAddMax = transform.localPosition.x + 1.0f;

        while(true)
        {   
            yield return new WaitForSeconds(0.008f);
            transform.localPosition = new Vector3(transform.localPosition.x +posAdd,transform.localPosition.y,0);
            if(transform.localPosition.x >= posAddMax)
                break;                       
        }

    }
    //CongDoc
   public void PlayerTrigger_CongDoc()
    {
        // This does the same setup as horizontal pipe entry, but its coroutines are named
        // differently.
        isTriggerMatCong = true;
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<tk2dSprite>().SortingOrder = 0;
        Destroy(_controller);
        GetComponent<Rigidbody2D>().isKinematic = false;
        GetComponent<Rigidbody2D>().gravityScale = 1;
        StartCoroutine(EncryptManager.getInstance().decode("JCgPSjcaKwkBRTcrGyoJdz0L"));  
        StartCoroutine(EncryptManager.getInstance().decode("JCgPSjcaIy0A"));     
    }

     /// <summary>
     /// This moves the player down 0.022 per step until 1.0 below the start, which takes 46 steps.
     /// Update skips its fall-death check while isTriggerMatCong is set, so this descent does not
     /// kill the player.
     /// </summary>
     IEnumerator Player_MoveCongDoc()
    {

        float posAdd = 0.022f;
        float posAddMax = transform.localPosition.y - 1.0f ;

        while(true)
        {   
            yield return new WaitForSeconds(0.008f);
            transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y- posAdd,0);
            if(transform.localPosition.y <= posAddMax)
                break;                       
        }

    }

}
