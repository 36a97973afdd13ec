using UnityEngine;

public class AnimationController : MonoBehaviour
{
	public Animation animationTarget;
	public float speed;
	public bool inInv;
	private CharacterController character;
	private Transform thisTransform;
		
	public float maxForwardSpeed = 6.0f;
	public float maxBackwardSpeed = 3.0f;
	public float maxSidestepSpeed = 4.0f;
	private float minUpwardSpeed = 2.0f;
	
	public bool swimming;
	public bool running;
	public bool isAttacking;
	public bool playedDead;
	public bool usingRanged;
	public bool usingMelee;
	public bool animPlaying;
	public bool invokedSteps;
	
	public AudioClip[] steps;
	
	public Player p;
	
	void Start() 
	{
		character = GameObject.Find("Player").GetComponent<CharacterController>();
		thisTransform = transform;
	}
	
	void OnEndGame()
	{
		enabled = false;
	}
	
	// Update is called once per frame
	void Update()
	{
		// While the inventory is open, no animation is changed and footstep timers keep their
		// state.
		if(inInv) {
			return;
		}
		
		// The old Animation reference is lost when the player respawns, so it is looked up again
		// in the children.
		if(animationTarget == null) { // When Player respawns, reget the animation.
			 animationTarget = GetComponentInChildren<Animation>();
		}
		
		// Set the animation speeds.
		animationTarget["bow_attack"].speed = 4;
		
		// Compute 2D player velocity
		Vector3 velocity = character.velocity;
		Vector3 tmpVectInitial = velocity;
		tmpVectInitial.y = 0.0f;
		// Only horizontal speed counts, so jumping or falling in place does not trigger walk or
		// run.
		float initialSpeed = tmpVectInitial.magnitude;
		
		// If the player is dead, play his death animation.
		if(p.isDead) {
			if(!playedDead) {
				// Returns 0 or 1, giving each death clip a 50% chance; playedDead makes the choice
				// only once.
				if(Random.Range(0, 2) == 1) {
					animationTarget.CrossFade("dead1");
				}
				else {
					animationTarget.CrossFade("dead3");
				}
				
				playedDead = true;
				CancelInvoke("Footsteps");
				invokedSteps = false;
			}
		}
		// Else if the player is attackin' play the appropriate anim.
		else if(isAttacking) {
			if(usingMelee) {
				if(!animPlaying) {
					if(Random.Range(0, 2) == 1) {
						animationTarget.CrossFade("1h_attack1");
					}
					else {
						animationTarget.CrossFade("1h_attack2");
					}
					animPlaying = true;
				}
				// Animation.isPlaying is true while any clip plays, so the attack state lasts
				// until playback stops.
				isAttacking = animPlaying = animationTarget.isPlaying;
			}
			else if(usingRanged) {
				if(!animPlaying) {
					if(p.usingBow) {
						animationTarget.CrossFade("bow_attack");
					}
					else if(p.usingXBow) {
						animationTarget.CrossFade("crossbow_fire");
					}
					// Set even when neither bow flag is on, so no ranged clip starts in that case.
					animPlaying = true;
				}
				isAttacking = animPlaying = animationTarget.isPlaying;
			}
		}
		// If velocity is greater than zero and the player isn't swimming, move in the indicated direction.
		else if (initialSpeed > 0 && !swimming) {
			if (running) {
                if(p.usingXBow) {
                    animationTarget.CrossFade("crossbow_run");
		}
                else {
				animationTarget.CrossFade("run");
		    }
				
				// Guards against stacking timers. Switching between walking and running keeps the
				// first interval until the player stops or swims.
				if(!invokedSteps) {
					// Steps play every 0.25 s when running, against 0.5 s when walking.
					InvokeRepeating("Footsteps", 0, 0.25f);
				}
				invokedSteps = true;
			}
			else {
                if(p.usingXBow) {
                    animationTarget.CrossFade("crossbow_run");
                }
                else {
				    animationTarget.CrossFade("walk1");
                }
				
				if(!invokedSteps) {
					InvokeRepeating("Footsteps", 0, 0.5f);
				}
				invokedSteps = true;
			}
		}
		// If in water play the swimming anim.
		else if (swimming) {
			animationTarget.CrossFade("swim");
			
			if(invokedSteps) {
				CancelInvoke("Footsteps");
			}
			invokedSteps = false;
		}
		// Else, play the idle or the bow_idle anim.
		else {
			if(p.usingBow) {
				animationTarget.CrossFade("bow_idle");
			}
			else if(p.usingXBow) {
				animationTarget.CrossFade("crossbow_idle");
			}
			else {
				animationTarget.CrossFade("idle1");
			}
			
			if(invokedSteps) {
				CancelInvoke("Footsteps");
			}
			invokedSteps = false;
		}
	}
	
	// Footstep sounds.
	void Footsteps() {
		// The steps array must not be empty.
		AudioSource.PlayClipAtPoint(steps[Random.Range(0, steps.Length)], transform.position);
	}
}
