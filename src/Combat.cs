/*
 * Resolves attacks in both directions between the player and NPCs, and animates floating damage
 * labels. When Attack's target is tagged Player, it sums the defense bonuses of the equipped items
 * and computes NPC damage from the attacker's mobID. That damage is applied directly through the
 * player's DeductHealth or handed to a spawned Projectile. Otherwise the call is the player
 * striking an NPC, gated by a cooldown and by a range that depends on the equipped weapon. Update
 * counts the cooldown down and raises and removes the labels DamageTaken creates, which use the
 * height Attack last read from a CharacterController.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Combat : MonoBehaviour {

    /// <summary>
    /// Supplies the equipped string, skills, stats and DeductHealth that every damage calculation
    /// reads.
    /// </summary>
    public Player p;
    private GameObject player;
    private AnimationController ac;
    /// <summary>
    /// Reset and recomputed on each NPC attack as the sum of type-1 item bonuses.
    /// </summary>
    public int PlayerDefValue;
    public int NPCStr;
    public int NPCMag;
    public int NPCDex;
    
    /// <summary>
    /// Last computed damage; reset before each calculation but floored at 0 only on the NPC side.
    /// </summary>
    public int DmgAmt;
    /// <summary>
    /// Set from the equipped weapon's ID each time the player attacks off cooldown.
    /// </summary>
    public bool isRanged;    
    public GameObject TextPrefab;
    public GameObject hitEffect;
    public GameObject fireball;
	public GameObject arrow;
    private float RiseRate = 0.1f;
    private float RiseHeight = 0.01f;
    /// <summary>
    /// Live labels and the local height each started at; Update moves the labels and removes both
    /// entries together.
    /// </summary>
    List<GameObject> floatingTextObjects = new List<GameObject>();
    /// <summary>
    /// CharacterController height of the last attack target, used by DamageTaken; it keeps its old
    /// value when a target has no CharacterController.
    /// </summary>
    float initialHeight;
    Dictionary<GameObject, float> startHeights = new Dictionary<GameObject, float>();
    public CharacterController charController;
    public AudioClip[] attackGrunts;
    public AudioClip bowSwish;
    public AudioClip firecast;
    public AudioClip swordClash;
    public AudioClip spiderAtk;
    /// <summary>
    /// Fields and bonus list of the weapon from the last armed player attack; they persist between
    /// calls.
    /// </summary>
    public string[] wepData;
    public string[] wepStats;
    /// <summary>
    /// Player reach: 10 for weapon IDs 27 and 28, and 2.5 for any other weapon or bare hands.
    /// </summary>
    public float atkRange = 3f;
    /// <summary>
    /// Seconds until the player may strike again.
    /// </summary>
    public float cooldown;
    public TapControl tc;

    void Start()
    {
        Time.timeScale = 1;
        player = GameObject.Find("Player");
        // Both components come from the object named Player, so that object must exist when Start
        // runs.
        tc = player.GetComponent<TapControl>();
        ac = player.GetComponent<AnimationController>();
    }
    
    void Update()
    {
        cooldown -= Time.deltaTime;
        // The clamp matters because Attack only lets the player strike when cooldown equals
        // exactly 0; without it the value would go negative and never match.
        if (cooldown < 0)
        {
            cooldown = 0;
        }

        // Removals are collected first and applied after the loop, because changing a List during
        // foreach throws.
        List<GameObject> objectsToRemove = new List<GameObject>();
        foreach (GameObject floatingText in floatingTextObjects)
        {
            if (floatingText != null)
            {
                float RiseAmt = Time.deltaTime * RiseRate;
                Vector3 newPosition = new Vector3(floatingText.transform.localPosition.x, 
                                                  floatingText.transform.localPosition.y + RiseAmt, 
                                                  floatingText.transform.localPosition.z);
                floatingText.transform.localPosition = newPosition;
                
                // Aiming each label along the camera's forward direction makes its text face the
                // same way the camera looks.
                floatingText.transform.LookAt(floatingText.transform.position + Camera.mainCamera.transform.forward);

                // A label is removed after rising RiseHeight above the height it started at.
                // At 0.1 per second that takes about 0.1 seconds.
                if (floatingText.transform.localPosition.y > startHeights[floatingText] + RiseHeight)
                {
                    objectsToRemove.Add(floatingText);
                }
            }
        }
        foreach (GameObject floatingText in objectsToRemove)
        {
            // The dictionary entry is dropped along with the list entry, so no destroyed object
            // stays as a key.
            floatingTextObjects.Remove(floatingText);
            startHeights.Remove(floatingText);
            Destroy(floatingText);
        }
    } 

    /// <summary>
    /// Handles one attack from me on target. The NPC-side branch always computes damage. The
    /// player-side branch only turns me toward the target and returns while the cooldown runs, and
    /// it does nothing when the target is out of range.
    /// </summary>
    public void Attack(Transform me, Transform target)
    {
        //Get the player's equipped items.
        string[] playerEquipped = p.playerEquipped.Split('|');
        
        //Disable tap control.
        if (PlayerPrefs.GetInt("controlOption") == 0)
        {
            tc.enabled = false;
        }
        
        // Read on every call, whichever side attacks, so a following DamageTaken uses this
        // target's height.
        charController = target.GetComponent<CharacterController>();
        if (charController != null)
        {
            initialHeight = charController.height;
        }
        
        //If the TARGET is the player...
        if(target.tag == "Player")
        {
            //Reset our values.
            DmgAmt = 0;
            PlayerDefValue = 0;
            
            //For each item...
            foreach (string str in playerEquipped)
            {
                //If it's not nothing...
                if(str != string.Empty)
                {
                    //Select the item, and the item's stat bonuses...
                    string[] i = str.Split(',');
                    // Each non-empty entry needs at least seven comma fields; field 6 holds
                    // ';'-separated type:value pairs. Only type 1 adds to defense, so the bonuses
                    // 1:20;0:5 add 20.
                    string[] bonuses = i[6].Split(';');
                    //Inside the item's stat bonuses...
                    foreach (string bonus in bonuses)
                    {
                        //Split the bonus into it's type, and it's value.
                        string[] b = bonus.Split(':');
                        //If it's a defense type bonus...
                        if(b[0] == "1")
                        {
                            //Increase our player def value.
                            PlayerDefValue += Convert.ToInt32(b[1]);
                        }
                    }
                }                
            }
            
            //Get our NPC's stats.
            NPCHandler nh = me.GetComponent<NPCHandler>();
            this.NPCStr = nh.Str;
            this.NPCMag = nh.Magic;
            this.NPCDex = nh.Dex;
            
            //Archer Attack.
            if(nh.mobID == 0 && me.name != "Tyler the Creator")
            {                
                // The bow attack covers mobID 0 except the NPC with the name checked in the
                // condition above; that NPC falls through to the last branch. Ignoring collision
                // with the shooter keeps the arrow from hitting its own NPC.
                GameObject ar = Instantiate(arrow, me.position, me.rotation) as GameObject;
                Physics.IgnoreCollision(ar.collider, me.collider);
                
                // Every branch uses 2 plus a random factor from 2 to 3 times the attacking stat,
                // minus a tenth of defense (integer division) and twice the defense magic skill.
                // With Dex 10, factor 2.5, defense 45 and skill 3: 2 + 25 = 27, 27 - 4 = 23, 23 -
                // 6 = 17.
                DmgAmt = (int)(2 + UnityEngine.Random.Range(2f, 3f) * nh.Dex);
                DmgAmt -= PlayerDefValue/10;
                DmgAmt -= p.defenseMagicSkill * 2;
                
                if (DmgAmt < 0)
                    DmgAmt = 0;
                    
                // For projectiles the damage travels with the Projectile instead of being deducted
                // here.
                ar.GetComponent<Projectile>().DmgAmt = DmgAmt;
                ar.GetComponent<Projectile>().target = target;
            }
            //Melee Attack.
            else if (nh.mobID == 1)
            {
                DmgAmt = (int)(2 + UnityEngine.Random.Range(2f, 3f) * nh.Str);
                DmgAmt -= PlayerDefValue/10;
                DmgAmt -= p.defenseMagicSkill * 2;
                
                if (DmgAmt < 0)
                    DmgAmt = 0;
                
                p.DeductHealth(DmgAmt);
                
                // Random.Range with int arguments excludes the maximum, so the index runs from 0
                // to Length - 1.
                AudioSource.PlayClipAtPoint(attackGrunts[UnityEngine.Random.Range(0, attackGrunts.Length)], me.position);
            }
            //Magic Attack.
            else if (nh.mobID == 2)
            {
                GameObject fb = Instantiate(fireball, me.position, me.rotation) as GameObject;
                Physics.IgnoreCollision(fb.collider, me.collider);
                
                DmgAmt = (int)(2 + UnityEngine.Random.Range(2f, 3f) * nh.Magic);
                DmgAmt -= PlayerDefValue/10;
                DmgAmt -= p.defenseMagicSkill*2;
                
                if (DmgAmt < 0)
                    DmgAmt = 0;
                
                fb.GetComponent<Projectile>().DmgAmt = DmgAmt;
                fb.GetComponent<Projectile>().target = target;
                
                AudioSource.PlayClipAtPoint(firecast, me.position);
            }
            else if (nh.mobID == 3)
            {
                // mobID 3 uses the melee formula with its own sound.
                DmgAmt = (int)(2 + UnityEngine.Random.Range(2f, 3f) * nh.Str);
                DmgAmt -= PlayerDefValue/10;
                DmgAmt -= p.defenseMagicSkill*2;
                
                if (DmgAmt < 0)
                    DmgAmt = 0;
                
                p.DeductHealth(DmgAmt);
                
                AudioSource.PlayClipAtPoint(spiderAtk, me.position);
            }
            else if (nh.gameObject.name == "Tyler the Creator")
            {
                // Reached by the named NPC when its mobID is 0 or outside 1 to 3; any other NPC
                // with such a mobID deals no damage and DmgAmt stays 0.
                DmgAmt = (int)(2 + UnityEngine.Random.Range(2f, 3f) * nh.Str);
                DmgAmt -= PlayerDefValue/10;
                DmgAmt -= p.defenseMagicSkill*2;
                
                if (DmgAmt < 0)
                    DmgAmt = 0;
                
                p.DeductHealth(DmgAmt);
            }
            
            //Sound for the special effects.
            if (me.GetComponent<NPCHandler>().mobID == 0 && me.name != "Tyler the Creator")
            {
                // The bow sound plays at the attacker for the same cases as the bow branch.
                AudioSource.PlayClipAtPoint(bowSwish, me.position);
            }
            
            // The clash sound plays at the target for mobID 1 or the named NPC, whatever branch
            // computed its damage.
            if(me.GetComponent<NPCHandler>().mobID == 1 || me.name == "Tyler the Creator")
            {
                AudioSource.PlayClipAtPoint(swordClash, target.position);
            }
        }
        else
        {
            //Enable tap control.
            if (PlayerPrefs.GetInt("controlOption") == 0)
            {
                // Because this runs before the cooldown check, tap control is back on even when
                // the early return below skips the enable at the end.
                tc.enabled = true;
            }
            
            //If our cooldown is not 0...
            if (cooldown != 0)
            {
                //Look at the target (We are locking on.)
                Vector3 lookAt = new Vector3(target.position.x, me.position.y, target.position.z);
                me.LookAt(lookAt);
                return;
            }
            //Otherwise, our cooldown is 0.
            else
            {
                    //If the player is using a weapon...
                    if (playerEquipped[7] != string.Empty)
                    {
                        //Get the item data.
                        wepData = playerEquipped[7].Split(',');
                        //Get the item bonus data.
                        wepStats = wepData[6].Split(';');
                        
                        //If it's a ranged weapon (bow or crossbow ID.)
                        if ((wepData[1] == "27" || wepData[1] == "28"))
                        {
                            // Slot 7 is the weapon, field 1 its ID and field 6 its bonus list; IDs
                            // 27 and 28 reach 10 units.
                            atkRange = 10;
                            isRanged = true;
                        }
                        //Otherwise, it's a melee weapon.
                        else
                        {
                            atkRange = 2.5f;
                            isRanged = false;
                        }
                    }
                    //Otherwise, bare hands: a melee attack.
                    else
                    {
                        atkRange = 2.5f;
                        isRanged = false;
                    }
                
                Debug.Log("Player is attacking an NPC!");
                
                DmgAmt = 0;
                // If the distance check below fails, the call ends with no damage, no cooldown and
                // no turn toward the target.
                NPCHandler nh = target.GetComponent<NPCHandler>();
                
                //If we can hit it...
                if (Vector3.Distance(me.position, target.position) <= atkRange)
                {
                    tc.Stop();
                    
                    //Melee Attack.
                    if (!isRanged)
                    {
                        ac.isAttacking = true;
                        ac.usingMelee = true;
                        ac.usingRanged = false;

                        //Compute our damage amount.
                        if (playerEquipped[7] != string.Empty && wepData[0] != string.Empty)
                        {
                            // Names are matched by substring after lowering case, so any name
                            // containing axe adds axeSkill, and a name matching several keywords
                            // adds each matching skill; a skill of 4 adds 8.
                            if (wepData[0].ToLower().Contains("sword"))
                                DmgAmt += p.swordSkill*2;

                            if (wepData[0].ToLower().Contains("axe"))									
                                DmgAmt += p.axeSkill*2;

                            if (wepData[0].ToLower().Contains("hammer"))
                                DmgAmt += p.hammerSkill*2;
            
                            // Type-0 bonuses add damage. An axe with skill 4 and a 0:10 bonus,
                            // plus strength 10, gives 8 + 10 + 10 = 28; bare hands with strength
                            // 10 give 5 + 10 = 15.
                            foreach (string bonus in wepStats)
                            {
                                string[] b = bonus.Split(':');
                                if(b[0] == "0")
                                {
                                    DmgAmt += Convert.ToInt32(b[1]);
                                }
                            }

                        }
                        else
                        {
                            DmgAmt += 5;
                        }

                        DmgAmt += p.strengthStat;
                        // Melee damage goes straight onto the NPC's health, with no defense
                        // reduction and no floor.
                        nh.Health -= DmgAmt;
            
                        Instantiate(hitEffect, target.position, Quaternion.identity);
                        AudioSource.PlayClipAtPoint(swordClash, target.position);
                        AudioSource.PlayClipAtPoint(attackGrunts[UnityEngine.Random.Range(0, attackGrunts.Length)], me.position);
                        
                        // Melee waits 0.75 seconds before the next strike, against 1 second after
                        // a shot.
                        cooldown = 0.75f;
                    }
                    //Ranged Attack.
                    else
                    {
                        ac.isAttacking = true;
                        ac.usingMelee = false;
                        ac.usingRanged = true;

                        // wepData is current here, because isRanged is only set true right after
                        // wepData is refreshed from slot 7.
                        if (wepData[0] != string.Empty)
                        {
                            foreach (string bonus in wepStats)
                            {
                                string[] b = bonus.Split(':');
                                if(b[0] == "0")
                                {
                                    DmgAmt += Convert.ToInt32(b[1]);
                                }
                            }
                            DmgAmt += p.bowSkill*2;
                        }
                        
                        // Ranged damage is type-0 bonuses plus twice bowSkill plus dexterity: a
                        // bonus of 12, bowSkill 3 and dexterity 10 give 12 + 6 + 10 = 28.
                        DmgAmt += p.dexterityStat;

                        // The arrow spawns 1 unit above the player and is aimed at the target at
                        // world height 1.
                        GameObject arrow = Instantiate(this.arrow, new Vector3(me.position.x, me.position.y + 1f, me.position.z), me.rotation) as GameObject;
                        AudioSource.PlayClipAtPoint(bowSwish, target.position);
                        arrow.transform.LookAt(new Vector3(target.position.x, 1f, target.position.z));

                        Projectile proj = arrow.GetComponent<Projectile>();
                        proj.target = target;
                        proj.DmgAmt = DmgAmt;
                        // The player's arrow sets forNPC; the NPC arrows above leave it unchanged.
                        proj.forNPC = true;
                        
                        Physics.IgnoreCollision(arrow.collider, me.collider);

                        cooldown = 1f;
                    }
                    
                    // The player turns only around the vertical axis, because the target's height
                    // is replaced with the player's own.
                    Vector3 lookAt = new Vector3(target.position.x, me.position.y, target.position.z);
                    me.LookAt(lookAt);
                }
            }
        }
        
        //Enable tap control.   
        if (PlayerPrefs.GetInt("controlOption") == 0)
        {
            // Runs after either branch except the cooldown return; after an NPC attack it undoes
            // the disable at the top.
            tc.enabled = true;
        }
    }
    
    /// <summary>
    /// Spawns a floating label showing damageAmount, parented to tar at local height initialHeight.
    /// Recording that start height lets Update remove the label once it rises RiseHeight above it.
    /// </summary>
    void DamageTaken(int damageAmount, Transform tar)
    {
        GameObject floatObj = (GameObject)Instantiate(TextPrefab);
        floatObj.transform.parent = tar;
        floatObj.transform.localPosition = new Vector3(0,initialHeight,0);
        startHeights[floatObj] = initialHeight;
        TextMesh floatObjText = floatObj.GetComponent<TextMesh>();
        floatObjText.text = damageAmount.ToString();
        floatingTextObjects.Add(floatObj);
    }
}
