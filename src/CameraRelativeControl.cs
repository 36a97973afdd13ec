/*
 * Drives the player from touch input each frame. The first touch sets walk or run speed and can
 * fire the spell, health-potion or mana-potion hotkeys. The joystick moves the CharacterController
 * relative to the camera, with gravity applied, and the character turns to face its motion. A tap
 * on the attack button then hits at most one living enemy in range. State is shared through
 * Player, Interactor, Spells and the Combat object, which Start finds by name.
 */
using UnityEngine;

public class CameraRelativeControl : MonoBehaviour
{	
	
	public Joystick moveJoystick;
	public GUITexture atkbutton;
	public GameObject atkTrigger;
	public Transform cameraTransform;
	
	private Transform thisTransform;		
	private CharacterController character;
	
	public Vector2 rotationSpeed = new Vector2(50, 25);
	/// <summary>
	/// Reset only on frames that have a touch; with no touch the last value stays.
	/// </summary>
	float speed = 6f;	
	
	/// <summary>
	/// Collects downward speed while airborne and is zeroed on landing.
	/// </summary>
	private Vector3 velocity;
	private bool canJump;
	private Combat cmb;
	private Touch touch;
	public AnimationController animationController;
	public GUITexture spellCast;
	public GUITexture itemHotkey;
	public GUITexture manaHotkey;
	public Player p;
	public Interactor inter;
	public Spells spells;
	public int activeSpell;
	public GameObject cameraObject;
	private Camera cam;
	
	public AudioClip drink;
	public GameObject healthFX;
	public GameObject manaFX;
	
	public Vector3 targetLocation = new Vector3();
	public bool moving = false;
	
	private GameObject[] nubz2pwn;
	private NPCHandler nh;
	
	void Start()
	{
		thisTransform = GetComponent<Transform>();	
		character = GetComponent<CharacterController>();
		cmb = GameObject.Find("Combat").GetComponent<Combat>();
		cam = cameraObject.GetComponent<Camera>();
	}
	
	void FaceMovementDirection() {
		Vector3 velocity = character.velocity;
		velocity.y = 0;
		
		// Below 0.1 the last facing is kept, since the direction of a near-zero vector is not
		// meaningful.
		if(velocity.magnitude > 0.1f)
			thisTransform.forward = velocity.normalized;
	}
	
	/// <summary>
	/// Disabling the component stops Update, so input and movement end.
	/// </summary>
	void OnEndGame()
	{
		moveJoystick.Disable();
		this.enabled = false;
	}
	
	
	void Update() {

		int touchcount = Input.touchCount;

		if(touchcount != 0)
		{
	       	touch = Input.GetTouch(0);
			
			
		   	// Level 5 moves at 6 running and 3 walking; other levels use 12 and 6. A double tap or
		   	// autorun selects running.
		   	if(Application.loadedLevel == 5)
			{
				if(Input.GetTouch(0).tapCount >= 2 || p.autorun == true)
		       	{
					speed = 6f;
		       		animationController.running = true;
		       	}
		       	else
		       	{	
					speed = 3f;
		       		animationController.running = false;
		       	}
			}
			else
			{
				if(Input.GetTouch(0).tapCount >= 2 || p.autorun == true)
		       	{
					speed = 12;
		       		animationController.running = true;
		       	}
		       	else
		       	{
		       		speed = 6f;
		       		animationController.running = false;
		       	}
			}
	       	
			
			// Only the first matching hotkey acts, and only on the frame the touch begins. Each
			// one clears inter.canInteract.
			if(this.spellCast.HitTest(touch.position) && touch.phase == TouchPhase.Began)
			{
				inter.canInteract = false;
				spells.Cast(activeSpell, inter.target);
			}
			else if(this.itemHotkey.HitTest(touch.position) && touch.phase == TouchPhase.Began)
			{
				inter.canInteract = false;
				// A potion is used only if one is held and the stat is below its maximum. Health
				// restores 500 and mana 250.
				if(p.healthPots >= 1 && p.playerCurrentHP < p.playerMaxHP)
				{
					cameraObject.audio.PlayOneShot(drink);
					p.healthPots --;
					p.AddHealth(500);
					GameObject fx = Instantiate(healthFX, transform.position, Quaternion.identity) as GameObject;
					fx.transform.parent = transform;
				}
			}
			else if(this.manaHotkey.HitTest(touch.position) && touch.phase == TouchPhase.Began)
			{
				inter.canInteract = false;
				if(p.manaPots >= 1 && p.playerCurrentMP < p.playerMaxMP)
				{
					cameraObject.audio.PlayOneShot(drink);
					p.manaPots --;
					p.AddMana(250);
					GameObject fx = Instantiate(manaFX, transform.position, Quaternion.identity) as GameObject;
					fx.transform.parent = transform;
				}
			}	       	
				
		}
		
		
    	// Joystick x and y become camera-space x and z. After flattening and normalizing, any
    	// deflection gives full speed; for example, speed 6 at a 0.02 s frame moves 0.12 units.
    	Vector3 desiredMove = cameraTransform.TransformDirection(new Vector3(moveJoystick.position.x, 0, moveJoystick.position.y));
    
    	desiredMove.y = 0;
    	desiredMove.Normalize();
    	
    	desiredMove *= speed;

    	if(!character.isGrounded)
    	    velocity.y += Physics.gravity.y * Time.deltaTime;
    
    
    	desiredMove += velocity;
       	desiredMove += Physics.gravity;
   		desiredMove *= Time.deltaTime;
    	character.Move(desiredMove);
 		
    	if(character.isGrounded)
        	velocity = Vector3.zero;

   		FaceMovementDirection(); 	
		
		if(touchcount != 0)
		{		
			Touch t = Input.GetTouch(0);
			
			if(this.atkbutton.HitTest(t.position) && t.phase == TouchPhase.Began)
			{	
				 bool _attacked = false;
				
				
				// Enemies are tried in the order FindGameObjectsWithTag returns them. The first
				// living one within atkRange is attacked, and its HP is then read to fill the
				// target display.
				nubz2pwn = GameObject.FindGameObjectsWithTag("ENEMY");
				foreach(GameObject n in nubz2pwn)
				{
					nh = n.GetComponent<NPCHandler>();
					
					if(Vector3.Distance(transform.position, n.transform.position) <= cmb.atkRange && _attacked == false && nh.alive)
			   		{
						cmb.Attack(transform, n.transform);
						inter.targetHP = nh.Health;
						inter.targetMaxHP = nh.MaxHealth;
						
						if(inter.targetHP <= 0)
						{
							inter.targetName = string.Empty;
						}
						else
						{
							inter.targetName = n.name;
						}
						
						_attacked = true;
						
				    }
				}
			}
		}
    }
	
	
}
