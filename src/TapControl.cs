using UnityEngine;

/// <summary>
/// Tap-to-walk control. A tap that begins on the ground walks the hero to that point, running on a
/// double tap or with autorun; a tap on a hotkey casts the active spell or drinks a potion.
/// </summary>
public class TapControl : MonoBehaviour
{
	public GUITexture spellCast;
	public GUITexture itemHotkey;
	public GUITexture manaHotkey;
	public GUITexture hotkeyBar;
	public AnimationController animationController;
	public Player p;
	public Interactor inter;
	public Spells spells;
	public int activeSpell;
	public GameObject cameraObject;
	
	public AudioClip drink;
	public GameObject healthFX;
	public GameObject manaFX;
	
	public Touch touch;
	public Vector3 targetLocation = new Vector3();
	public bool moving = false;
	
	private Transform thisTransform;
	private CharacterController character;
	private Camera cam;
	float speed = 6f;
	
	void Start()
	{
		thisTransform = transform;
		character = GetComponent<CharacterController>();
		cam = cameraObject.GetComponent<Camera>();
		targetLocation = thisTransform.position;
	}
	
	void Update()
	{
		if(Input.touchCount != 0)
		{
			touch = Input.GetTouch(0);
			
			// As with the joystick, the dungeon halves both speeds.
			bool run = touch.tapCount >= 2 || p.autorun == true;
			speed = (run ? 6f : 3f) * (Application.loadedLevel == 5 ? 1f : 2f);
			animationController.running = run;
			
			// Only a touch that begins counts, so a held touch neither repeats a hotkey nor walks.
			if(touch.phase == TouchPhase.Began)
			{
				if(spellCast.HitTest(touch.position))
				{
					inter.canInteract = false;
					spells.Cast(activeSpell, inter.target);
				}
				else if(itemHotkey.HitTest(touch.position))
				{
					inter.canInteract = false;
					if(p.healthPots >= 1 && p.playerCurrentHP < p.playerMaxHP)
					{
						p.healthPots --;
						p.AddHealth(500);
						Drink(healthFX);
					}
				}
				else if(manaHotkey.HitTest(touch.position))
				{
					inter.canInteract = false;
					if(p.manaPots >= 1 && p.playerCurrentMP < p.playerMaxMP)
					{
						p.manaPots --;
						p.AddMana(250);
						Drink(manaFX);
					}
				}
				else
				{
					// The hero walks towards whatever is tapped: the ground, or someone to talk to.
					RaycastHit hit;
					if(Physics.Raycast(cam.ScreenPointToRay(touch.position), out hit, 100))
					{
						targetLocation = hit.point;
						moving = true;
					}
				}
			}
		}
		
		Vector3 desiredMove = Vector3.zero;
		if(moving)
		{
			Vector3 toTarget = targetLocation - thisTransform.position;
			toTarget.y = 0;
			// Within a tenth of a unit the walk ends, so a hero sent onto the stairs stands on them.
			if(toTarget.magnitude < 0.1f)
				Stop();
			else
			{
				desiredMove = toTarget.normalized * Mathf.Clamp(speed, 0, toTarget.magnitude / Time.deltaTime);
				thisTransform.forward = toTarget.normalized;
			}
		}
		// Gravity keeps the controller pressed to the ground, as in CameraRelativeControl.
		character.Move((desiredMove + Physics.gravity) * Time.deltaTime);
	}
	
	void Drink(GameObject effect)
	{
		cameraObject.audio.PlayOneShot(drink);
		GameObject fx = Instantiate(effect, transform.position, Quaternion.identity) as GameObject;
		fx.transform.parent = transform;
	}
	
	/// <summary>
	/// Ends the walk where the hero stands.
	/// </summary>
	public void Stop()
	{
		moving = false;
		targetLocation = transform.position;
	}
}
