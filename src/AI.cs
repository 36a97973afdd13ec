using UnityEngine;

public class AI : MonoBehaviour
{
	// Make sure that Character Controller, Animation, and NPC Handler are attached to Mobs.
	public CharacterController controller;
	private NPCHandler nh; // Reference to the NPCHandler rather than calling GetComponent a bunch of times.
	private DropHandler dh; // Reference to the Drop Handler
	private Seeker seeker;
	private Combat cmb;
	public GameObject[] sp; // Spawn points to go when Mobs are killed.
	private Player p;
	public Vector3[] path;
	public Transform me;
	public Transform enemy;
	public Animation animationTarget;
	private MobSpawner ms;
    public enum AIState { Patrolin, Chasin, Runnin, DoinNothin, Pwned, Attackin }
    public AIState state = AIState.DoinNothin;
	
	private float speed = 2f;
	private float nextWaypointDistance = 1f;
	public bool canSearch = true;
	public bool canMove = true;
	private float attackRate = 2f;
    private int currentWaypoint;
    private float rotationSpeed = 10f;
    public float pickNextWaypointDistance = 1f;
    public float targetReached = 0.2f;
    private int atkRange = 3;
    private int sightRange = 10;
    public bool isAttacking;
	
	// Use this for initialization
	void Start ()
	{
		nh = GetComponent<NPCHandler>();
		seeker = gameObject.AddComponent<Seeker>();
		sp = GameObject.FindGameObjectsWithTag("SpawnPoint");
		me = transform;
		enemy = GameObject.Find("Player").transform;
		cmb = GameObject.Find("Combat").GetComponent<Combat>();
		controller = GetComponent<CharacterController>();
		animationTarget = GetComponent<Animation>();
		dh = GameObject.Find("DropHandler").GetComponent<DropHandler>();
		p = GameObject.Find("PlayerScript").GetComponent<Player>();
		ms = GameObject.Find("MobSpawner").GetComponent<MobSpawner>();

        // Integer Random.Range excludes its upper bound, so any spawn point can be picked; at
        // least one object tagged SpawnPoint must exist.
        Vector3 firstTarg = sp[Random.Range(0, sp.Length)].transform.position;
		seeker.StartPath(transform.position, firstTarg, OnPathComplete); // Go to a spawn point as a starting point.
		state = AIState.Patrolin;

		// Mobs 1 and 3 and the named boss must get close to strike and also notice the player
		// later; all others attack from range.
		if(me.GetComponent<NPCHandler>().mobID == 1 || me.GetComponent<NPCHandler>().mobID == 3 || me.name == "Tyler the Creator") {
			atkRange = 2;
			sightRange = 5;
		}
		else {
			atkRange = 7;
			sightRange = 9;
		}
		// The state machine ticks every 0.1 s rather than every frame; CancelInvoke on death stops
		// it.
		InvokeRepeating("Think", 0.1f, 0.1f);
	}
	
	// Controls the NPC's actions.
	void Think()
	{
		if(!canSearch) {
			return;
		}
		
		if(state == AIState.Patrolin) {
			if(Vector3.Distance(me.position, enemy.position) <= sightRange && !p.isDead) {
				state = AIState.Chasin;
			}
		}
		else if (state == AIState.Chasin && !p.isDead)
		{
			// The mask argument is read as a layer bit mask; attacking needs both range and a
			// clear line to the player.
			if(Vector3.Distance(me.position, enemy.position) <= atkRange && !Physics.Linecast(transform.position, enemy.position, out lolhit, 11)) {
				state = AIState.Attackin;
			}
            else if(Vector3.Distance(me.position, enemy.position) <= sightRange && Vector3.Distance(me.position, enemy.position) >= atkRange){
				// A new path is requested every tick while the player is between attack and sight
				// range.
				seeker.StartPath(me.position, enemy.position, OnPathComplete);
			}
		}
		else if(state == AIState.Pwned) 
        {
            if (nh.alive) {
                // Integer Random.Range(1, 2) always returns 1, so a drop is always attempted.
                if (Random.Range(1, 2) == 1) { // Possibly drop.
                    // Values 1 to 4, so an item drops one time in four and gold otherwise; bosses
                    // drop neither.
                    if (Random.Range(1, 5) == 1) { // Item
                        if (!nh.isBoss) {
                            dh.DropItem(new Vector3(gameObject.transform.position.x, 0.1f, gameObject.transform.position.z));
                        }
                    }
                    else // Drop gold.
                    {
                        if (!nh.isBoss) {
                            // Gold is 1 to 9 times the player level, e.g. level 3 gives 3 to 27.
                            dh.DropGold(Random.Range(1, 10) * nh.playerLevel, new Vector3(gameObject.transform.position.x, 0.1f, gameObject.transform.position.z));
                        }
                    }
                }

                Destroy(controller);
                // Stops both Think and any repeating Attack, so this block cannot run again from
                // the timer.
                CancelInvoke();
				
				// Tyler has a different death animation than the Mobs.
				if(gameObject.name == "Tyler the Creator") {
					animationTarget.CrossFade("dead2");
				}
				else {
					animationTarget.CrossFade("die");
				}
				ms.Respawn();
				
				p.AddXP(nh.XPAmt); // Gain XP.
				
				if(me.GetComponent<NPCHandler>().mobID != 3) {
					// Random.Range(3, 4) always returns 3.
					AudioSource.PlayClipAtPoint(p.sfx[Random.Range(3, 4)], me.position);
				}
				else {
					AudioSource.PlayClipAtPoint(p.sfx[5], me.position);
				}
				
				Destroy(gameObject, 2); // Remove the mob after 2 seconds after playing the death animation.
                // Clearing alive keeps Update from moving the mob or re-entering Pwned during the
                // 2-second delay.
                nh.alive = false;
            }
		}
		else if(state == AIState.Attackin && !p.isDead) {
			if(Vector3.Distance(me.position, enemy.position) <= atkRange && !Physics.Linecast(transform.position, enemy.position, out lolhit, 11)) {
				canMove = false;
				Vector3 newLook = new Vector3(enemy.position.x, transform.position.y, enemy.position.z);
				me.LookAt(newLook);
				if(!isAttacking) {
					InvokeRepeating("Attack", 0f, attackRate);
					isAttacking = true;
				}
			}
			else {
                state = AIState.Chasin;
				canMove = true;
				CancelInvoke("Attack");
				isAttacking = false;
			}
		}
		else { 
            // Reached for idle states and whenever the player is dead while chasing or attacking:
            // stop any attack, pick a spawn point and patrol again.
            Vector3 targ = sp[Random.Range(0, sp.Length)].transform.position;
			seeker.StartPath(transform.position, targ, OnPathComplete); // We have nothing to do, chill at a spawnpoint.
            state = AIState.Patrolin;
			canMove = true;
			CancelInvoke("Attack");
			isAttacking = false;
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		// Death is detected every frame, but drops, XP and removal wait for the next Think tick.
		if(nh.Health <= 0 && nh.alive) {
            state = AIState.Pwned;
		}
		
		if (path == null || pathIndex >= path.Length || pathIndex < 0 || !canMove || !nh.alive || state == AIState.DoinNothin) {
			return;
		}

		Vector3 dir = path[pathIndex];
		dir.y = me.position.y;
		
		
		// Height is flattened first, so only horizontal distance decides when a waypoint counts as
		// reached.
		while ((dir-me.position).sqrMagnitude < pickNextWaypointDistance*pickNextWaypointDistance) {
			
			pathIndex++;
			
			if (pathIndex >= path.Length) {
				
				// Threshold is 1 × 0.2 = 0.2 units with the defaults; closer than that, a new
				// patrol target is chosen, otherwise the last waypoint is kept.
				if ((dir-me.position).sqrMagnitude < pickNextWaypointDistance*targetReached*(pickNextWaypointDistance*targetReached)) {
                    Vector3 targ = sp[Random.Range(0, sp.Length)].transform.position;
					seeker.StartPath(transform.position, targ, OnPathComplete);
					return;
				}
				pathIndex--;
				break;
			}
			
			dir = path[pathIndex];
			dir.y = me.position.y;
		}
			
		Vector3 v = dir - me.position;
		me.LookAt(dir);
		Vector3 forward = this.transform.forward;
		forward *= this.speed;
		// Movement is scaled by how well the mob faces the waypoint and clamped at 0, so it never
		// moves backwards.
		forward *= Mathf.Clamp01(Vector3.Dot(v.normalized, me.forward));
		controller.SimpleMove(forward);
		
		// Mob animations.
        if (gameObject.name == "Tyler the Creator") {
            if (speed > 0 && nh.alive) {
                animationTarget.CrossFade("walk1");
            }
            else if (!nh.alive) {
                animationTarget.CrossFade("dead2");
            }
            else {
                animationTarget.CrossFade("idle1");
            }
        }
        else {
            if (speed > 0 && nh.alive) {
                if(me.GetComponent<NPCHandler>().mobID == 3) {
                    animationTarget["walk"].speed = 3;
                }
                animationTarget.CrossFade("walk");
            }
            else if (!nh.alive) {
                animationTarget.CrossFade("die");
            }
            else {
                animationTarget.CrossFade("idle");
            }
        }
	}
	
	protected int pathIndex;
	RaycastHit lolhit;
	
	/// <summary>
    /// Called when the seeker has finished calculating a path.
    /// </summary>
    void OnPathComplete(Pathfinding.Path p) {
		// A failed search leaves the previous path in use.
		if (p.error) {
			return;
		}
		
		path = p.vectorPath;
		
		float minDist = Mathf.Infinity;
		int minIndex = 0;
		
		// Starts following after the segment nearest the mob, so it does not walk back to the
		// start of a new path.
		for (int i=0;i<path.Length-1;i++) {
			float dist = Pathfinding.Mathfx.DistancePointSegmentStrict (path[i],path[i+1],me.position);
			if (dist < minDist) {
				
				minIndex = 0;
				minDist = dist;
				pathIndex = i+1;
			} else if (minIndex > 6) {
				break;
			}
		}
	}
	
	// These functions are called so that the Mob AI can easily be disabled for cutscenes (e.g. Mob jumping down, if the Mob jumps down it will begin running to the player
	// if we didn't include these).
	public void Stop() {
		canMove = false;
		canSearch = false;
	}
	
	public void Resume() {
		canMove = true;
		canSearch = true;
	}

    /// <summary>
    /// Attack the player.
    /// </summary>
	public void Attack() {
		cmb.Attack(me, enemy);
		
		// Attack animations.
		if(gameObject.name == "Tyler the Creator") {
			animationTarget.CrossFade("1h_attack2");
		}
		else {
			if(me.GetComponent<NPCHandler>().mobID == 3) {
				animationTarget["attack"].speed = 2;
			}
			animationTarget.CrossFade("attack");
		}
	}
}
