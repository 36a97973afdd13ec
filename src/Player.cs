/*
 * Holds a player's state as public fields (level, cumulative XP, HP and MP, gold, unspent points,
 * stats, skills and ability levels), plus the bag, the equipment slots and three storage chests as
 * '|'-joined strings whose entries are comma-separated item records. AddXP feeds CheckForLevelUp,
 * which walks a fixed XP table and grants points for each level gained. Use, Unequip and Store
 * move records between those strings. Equipping or unequipping parses a record's bonus field to
 * add or subtract stat and skill values at zero point cost, then asks the BuildHero component on
 * the object named Player to rebuild. Start reads the autorun preference and schedules Replensh
 * every two seconds, which regenerates HP and MP only in scenes 4 and 5. Every sound plays at the
 * object named Camera, so that object must exist whenever these paths run.
 */
using UnityEngine;
using System;

/// <summary>
/// Unity component: public fields are serialized and editable in the Inspector, so their starting
/// values can come from the scene as well as from this code.
/// </summary>
public class Player : MonoBehaviour {

	//access for destiny
	public Destiny destiny;
	
	//stats/items/gold config
	public string playerConfig;
	public string playerName;
	/// <summary>
	/// Bag contents as item records joined with '|'. Field 0 of a record is its name and label,
	/// field 2 its type ID (see GetType), field 5 a stack count, and field 6 either a consumable
	/// code or a ';' list of code:value bonuses. An empty string is an empty bag, and sixteen
	/// entries count as full.
	/// </summary>
	public string playerItems;
	/// <summary>
	/// Chest contents in the same record format as playerItems; Store appends here when its storage
	/// argument is 0, to storage2 for 1 and to storage3 for 2.
	/// </summary>
	public string storage1;
	public string storage2;
	public string storage3;
	/// <summary>
	/// Holds one '|'-separated slot per item type ID, so a record with N in field 2 lives in slot
	/// N, and an empty slot is an empty string. Use and Unequip index this array directly, so it
	/// needs a slot for every equippable type ID.
	/// </summary>
	public string playerEquipped;
	public int itemHotkey;
	public int spellHotkey;
	public int healthPots;
	public int manaPots;
	public string DungeonData;
	public int CurrentDungeonLevel;
	public int inDungeon;
	
	//player level/xp/hp/mp config
	public int playerLevel;
	/// <summary>
	/// Cumulative XP, not progress within the current level: CheckForLevelUp compares it against
	/// absolute thresholds.
	/// </summary>
	public int playerXP;
	/// <summary>
	/// AddHealth caps this at playerMaxHP, but DeductHealth does not floor it, so it can end below
	/// zero once isDead is set.
	/// </summary>
	public int playerCurrentHP;
	public int playerMaxHP;
	public int playerCurrentMP;
	public int playerMaxMP;
	public int totalGold;
	public string questData;
	/// <summary>
	/// Each level gained adds 5 stat, 2 skill and 1 ability point. The Increase and Decrease
	/// helpers subtract their cost argument from the stat or skill pool.
	/// </summary>
	public int playerSkillPoint;
	public int playerStatPoint;
	public int playerAbilityPoint;
	
	//player stat config
	public int strengthStat;
	/// <summary>
	/// Stat values include the bonuses of equipped items: equipping adds each bonus value here and
	/// unequipping subtracts it, and no separate base value is kept.
	/// </summary>
	public int dexterityStat;
	public int vitalityStat;
	public int magicStat;
	
	//player skill config
	public int swordSkill;
	public int axeSkill;
	public int hammerSkill;
	public int attackMagicSkill;
	public int defenseMagicSkill;
	public int luckSkill;
	public int barterSkill;
	public int bowSkill;
	public int learningSkill;
	
	/// <summary>
	/// Bonus code 18 in an item's bonus list adds to this skill on equip and subtracts from it on
	/// unequip.
	/// </summary>
	public int critStrikeSkill;
	
	//player ability config
	public int igniteAbility;
	/// <summary>
	/// IncreaseAbility and GetAbilityLevel address these ability fields by numeric ID in
	/// declaration order, from 0 for igniteAbility to 15 for protectAbility, so changing that
	/// mapping changes what every caller touches.
	/// </summary>
	public int waterStrikeAbility;
	public int hurlRockAbility;
	public int waterShieldAbility;
	public int fireballAbility;
	public int iceShardAbility;	
	public int tangleAbility;
	public int earthShieldAbility;	
	public int fireStrikeAbility;
	public int hailAbility;
	public int spikesAbility;
	public int fireShieldAbility;
	public int magmaWaveAbility;
	public int tsunamiAbility;
	public int earthquakeAbility;
	public int protectAbility;
	
	//flags
	public GameObject playertf;
	/// <summary>
	/// Cloned by DropItem at the drop position and given a DroppedItem component at runtime.
	/// </summary>
	public GameObject itemEmitter;
	/// <summary>
	/// Index 0 plays when the bag or a chest is full, index 1 for each level gained, and index 2 on
	/// a Replensh tick with HP at or below half, so the array needs at least three clips.
	/// </summary>
	public AudioClip[] sfx;
	/// <summary>
	/// DeductHealth sets this when HP reaches zero or less, and Replensh reads it to stop
	/// regeneration; nothing in this class clears it.
	/// </summary>
	public bool isDead;
	public bool usingBow;
	public bool usingXBow;
	public bool usingMelee;
	
	/// <summary>
	/// Loaded from the autorun preference in Start.
	/// </summary>
	public bool autorun;
	
	void Start () {
		
		// InvokeRepeating finds Replensh by its name string, first after 2 seconds and then every
		// 2 seconds, so renaming the method silently stops regeneration.
		InvokeRepeating("Replensh", 2.0f, 2.0f);
		// PlayerPrefs.GetInt returns 0 for a missing key, so autorun starts off unless the stored
		// preference is nonzero.
		if (PlayerPrefs.GetInt("autorun") == 0) {
			this.autorun = false;
		} else {
			this.autorun = true;
		}
	}
	
	//check if we can level up
	public void CheckForLevelUp () {
		
		// The blocks run in ascending order without else, each testing one exact level against its
		// absolute threshold, so one call can raise several levels. At level 1 with 1500 XP, this
		// block sets level 2, the next sees 1500 >= 1424 and sets level 3, and 1500 < 2379 stops
		// there. Each level gained grants 5 stat, 2 skill and 1 ability point and plays sfx[1].
		if (playerLevel == 1 && playerXP >= 847) {
			
			playerLevel = 2;
			
			AddStatPoints(5);
			AddSkillPoints(2);
			AddAbilityPoint(1);
			// GameObject.Find searches by name on every level gained. If no object named Camera
			// exists, reading its transform throws, leaving the level already raised and the later
			// blocks unrun.
			AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
		}
		
		// The XP needed for one level is the gap between consecutive thresholds; for example,
		// level 2 to level 3 takes 1424 − 847 = 577 XP.
		if (playerLevel == 2 && playerXP >= 1424) {
			
			playerLevel = 3;
			AddStatPoints(5);
			AddSkillPoints(2);
			AddAbilityPoint(1);
			AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
		}
		
		if (playerLevel == 3 && playerXP >= 2379) {
			
			playerLevel = 4;
			AddStatPoints(5);
			AddSkillPoints(2);
			AddAbilityPoint(1);
			AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
		}
		
		if (playerLevel == 4 && playerXP >= 3946) {
			
			playerLevel = 5;
			AddStatPoints(5);
			AddSkillPoints(2);
			AddAbilityPoint(1);
			AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
		}
		
		// While Destiny.isDemo is true, levels 6 and above are never granted here and XP keeps
		// accumulating at level 5. If the flag turns false, the next call can climb several levels
		// at once through the chained blocks.
		if (!Destiny.isDemo) {
		
			// The first level gated by the demo check: with 7000 XP at level 5, this block sets
			// level 6, and the next stops because 7000 < 10623.
			if (playerLevel == 5 && playerXP >= 6498)
				{
					
					playerLevel = 6;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}
				
				if (playerLevel == 6 && playerXP >= 10623)
				{
					
					playerLevel = 7;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}		
				
				if (playerLevel == 7 && playerXP >= 17241)
				{
					
					playerLevel = 8;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}		
				
				if (playerLevel == 8 && playerXP >= 27779)
				{
					
					playerLevel = 9;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}		
				
				if (playerLevel == 9 && playerXP >= 44432)
				{
					
					playerLevel = 10;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}		
				
				if (playerLevel == 10 && playerXP >= 70546)
				{
					
					playerLevel = 11;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}
				
				if (playerLevel == 11 && playerXP >= 111183)
				{
					
					playerLevel = 12;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}					
				
				if (playerLevel == 12 && playerXP >= 173930)
				{
					
					playerLevel = 13;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}			
				
				if (playerLevel == 13 && playerXP >= 251775)
				{
					
					playerLevel = 14;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
			
				// Here the gap is 263013 − 251775 = 11238 XP, compared with 251775 − 173930 =
				// 77845 XP for the level before.
				if (playerLevel == 14 && playerXP >= 263013)
				{
					
					playerLevel = 15;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}		
				
				if (playerLevel == 15 && playerXP >= 294761)
				{
					
					playerLevel = 16;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}
				
				if (playerLevel == 16 && playerXP >= 337798)
				{
					
					playerLevel = 17;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 17 && playerXP >= 380835)
				{
					
					playerLevel = 18;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 18 && playerXP >= 432872)
				{
					
					playerLevel = 19;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}					
				
				if (playerLevel == 19 && playerXP >= 466909)
				{
					
					playerLevel = 20;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 20 && playerXP >= 509946)
				{
					
					playerLevel = 21;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 21 && playerXP >= 552984)
				{
					
					playerLevel = 22;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 22 && playerXP >= 596021)
				{
					
					playerLevel = 23;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}		
				
				if (playerLevel == 23 && playerXP >= 659538)
				{
					
					playerLevel = 24;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}				
				
				if (playerLevel == 24 && playerXP >= 725587)
				{
					
					playerLevel = 25;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}		
				
				if (playerLevel == 25 && playerXP >= 791636)
				{
					
					playerLevel = 26;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 26 && playerXP >= 857685)
				{
					
					playerLevel = 27;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}				
				
				if (playerLevel == 27 && playerXP >= 923734)
				{
					
					playerLevel = 28;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 28 && playerXP >= 989782)
				{
					
					playerLevel = 29;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 29 && playerXP >= 1055831)
				{
					
					playerLevel = 30;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 30 && playerXP >= 1121880)
				{
					
					playerLevel = 31;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 31 && playerXP >= 1208774)
				{
					
					playerLevel = 32;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 32 && playerXP >= 1300717)
				{
					
					playerLevel = 33;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 33 && playerXP >= 1392659)
				{
					
					playerLevel = 34;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 34 && playerXP >= 1484602)
				{
					
					playerLevel = 35;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 35 && playerXP >= 1576545)
				{
					
					playerLevel = 36;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 36 && playerXP >= 1668488)
				{
					
					playerLevel = 37;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 37 && playerXP >= 1760431)
				{
					
					playerLevel = 38;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 38 && playerXP >= 1871890)
				{
					
					playerLevel = 39;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 39 && playerXP >= 1999642)
				{
					
					playerLevel = 40;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 40 && playerXP >= 2127395)
				{
					
					playerLevel = 41;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 41 && playerXP >= 2255147)
				{
					
					playerLevel = 42;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 42 && playerXP >= 2382899)
				{
					
					playerLevel = 43;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 43 && playerXP >= 2510652)
				{
					
					playerLevel = 44;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 44 && playerXP >= 2638404)
				{
					
					playerLevel = 45;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 45 && playerXP >= 2766156)
				{
					
					playerLevel = 46;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 46 && playerXP >= 2893909)
				{
					
					playerLevel = 47;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 47 && playerXP >= 3027734)
				{
					
					playerLevel = 48;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 48 && playerXP >= 3198893)
				{
					
					playerLevel = 49;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}				
				
				if (playerLevel == 49 && playerXP >= 3370048)
				{
					
					playerLevel = 50;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 50 && playerXP >= 3541204)
				{
					
					playerLevel = 51;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}					
				
				if (playerLevel == 51 && playerXP >= 3712359)
				{
					
					playerLevel = 52;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}					
				
				if (playerLevel == 52 && playerXP >= 3883514)
				{
					
					playerLevel = 53;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 53 && playerXP >= 4054670)
				{
					
					playerLevel = 54;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}		
				
				if (playerLevel == 54 && playerXP >= 4225825)
				{
					
					playerLevel = 55;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}		
				
				if (playerLevel == 55 && playerXP >= 4396980)
				{
					
					playerLevel = 56;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}			
				
				if (playerLevel == 56 && playerXP >= 4602433)
				{
					
					playerLevel = 57;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}			
				
				if (playerLevel == 57 && playerXP >= 4834834)
				{
					
					playerLevel = 58;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}						
				
				if (playerLevel == 58 && playerXP >= 5067234)
				{
					
					playerLevel = 59;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}					
				
				if (playerLevel == 59 && playerXP >= 5299635)
				{
					
					playerLevel = 60;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}					
				
				if (playerLevel == 60 && playerXP >= 5532035)
				{
					
					playerLevel = 61;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 61 && playerXP >= 5764436)
				{
					
					playerLevel = 62;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 62 && playerXP >= 5996836)
				{
					
					playerLevel = 63;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 63 && playerXP >= 6229237)
				{
					
					playerLevel = 64;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 64 && playerXP >= 6487487)
				{
					
					playerLevel = 65;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 65 && playerXP >= 6752000)
				{
					
					playerLevel = 66;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 66 && playerXP >= 7016513)
				{
					
					playerLevel = 67;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}		
				
				if (playerLevel == 67 && playerXP >= 7281026)
				{
					
					playerLevel = 68;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}		
				
				if (playerLevel == 68 && playerXP >= 7545538)
				{
					
					playerLevel = 69;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 69 && playerXP >= 7810051)
				{
					
					playerLevel = 70;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 70 && playerXP >= 8074564)
				{
					
					playerLevel = 71;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 71 && playerXP >= 8339077)
				{
					
					playerLevel = 72;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 72 && playerXP >= 8637166)
				{
					
					playerLevel = 73;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}					
				
				if (playerLevel == 73 && playerXP >= 9050909)
				{
					
					playerLevel = 74;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 74 && playerXP >= 9464652)
				{
					
					playerLevel = 75;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 75 && playerXP >= 9878396)
				{
					
					playerLevel = 76;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 76 && playerXP >= 10292139)
				{
					
					playerLevel = 77;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 77 && playerXP >= 10705882)
				{
					
					playerLevel = 78;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 78 && playerXP >= 11119652)
				{
					
					playerLevel = 79;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 79 && playerXP >= 11533368)
				{
					
					playerLevel = 80;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 80 && playerXP >= 11972685)
				{
					
					playerLevel = 81;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 81 && playerXP >= 12412931)
				{
					
					playerLevel = 82;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 82 && playerXP >= 12853176)
				{
					
					playerLevel = 83;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}				
				
				if (playerLevel == 83 && playerXP >= 13293421)
				{
					
					playerLevel = 84;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 84 && playerXP >= 13733666)
				{
					
					playerLevel = 85;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 85 && playerXP >= 14210761)
				{
					
					playerLevel = 86;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 86 && playerXP >= 14754810)
				{
					
					playerLevel = 87;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 87 && playerXP >= 15298858)
				{
					
					playerLevel = 88;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 88 && playerXP >= 15842906)
				{
					
					playerLevel = 89;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}		
				
				if (playerLevel == 89 && playerXP >= 16386955)
				{
					
					playerLevel = 90;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}
				
				if (playerLevel == 90 && playerXP >= 16966785)
				{
					
					playerLevel = 91;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 91 && playerXP >= 17573608)
				{
					
					playerLevel = 92;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 92 && playerXP >= 18180431)
				{
					
					playerLevel = 93;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 93 && playerXP >= 18787255)
				{
					
					playerLevel = 94;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 94 && playerXP >= 19462627)
				{
					
					playerLevel = 95;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 95 && playerXP >= 20181825)
				{
					
					playerLevel = 96;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 96 && playerXP >= 20901024)
				{
					
					playerLevel = 97;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 97 && playerXP >= 21693940)
				{
					
					playerLevel = 98;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				if (playerLevel == 98 && playerXP >= 22528322)
				{
					
					playerLevel = 99;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
				// Level 100 is the highest level this method sets; XP gained beyond 24137891
				// raises nothing further.
				if (playerLevel == 99 && playerXP >= 24137891)
				{
					
					playerLevel = 100;
					AddStatPoints(5);
					AddSkillPoints(2);
					AddAbilityPoint(1);
					AudioSource.PlayClipAtPoint(sfx[1], GameObject.Find("Camera").transform.position);
				}	
				
		}
		
		
	}
	
	
	
	//adding/deducting stats, xp, hp, mp, gold
	
	public void AddStatPoints (int amount) {
		
		// Neither this method nor DeductStatPoints checks the balance: a negative amount lowers
		// the pool, and deductions can take it below zero.
		playerStatPoint += amount;
	}
	
	public void DeductStatPoints (int amount) {
		
		playerStatPoint -= amount;
	}
	
	public void AddSkillPoints (int amount) {
		
		// Used by CheckForLevelUp with 2 per level; the Increase and Decrease skill helpers draw
		// on this pool through DeductSkillPoints.
		playerSkillPoint += amount;
	}
	
	public void DeductSkillPoints (int amount) {
		
		playerSkillPoint -= amount;
	}
	
	public void AddAbilityPoint (int amount) {
	
		// Granted 1 per level by CheckForLevelUp; IncreaseAbility does not spend from this pool.
		playerAbilityPoint += amount;
	}
	
	public void DeductAbilityPoint (int amount) {
	
		playerAbilityPoint -= amount;
	}
	
	public void AddHealth (int amount) {
		
		// Adds, then caps at playerMaxHP: 500 added to 900 of 1000 HP ends at 1000. isDead is not
		// cleared even when HP rises above zero.
		playerCurrentHP += amount;
		
		if (playerCurrentHP > playerMaxHP) {
			playerCurrentHP = playerMaxHP;
		}
	}
	
	public void DeductHealth (int amount) {
		
		// Only flags death and leaves HP wherever the subtraction lands: 30 HP minus 50 leaves −20
		// with isDead true.
		playerCurrentHP -= amount;
		
		if (playerCurrentHP <= 0) {
			
			isDead = true;
			
		}
	}
	
	public void AddMana (int amount) {
		
		// Capped at playerMaxMP the same way AddHealth caps HP.
		playerCurrentMP += amount;
		
		if (playerCurrentMP > playerMaxMP) {
			
			playerCurrentMP = playerMaxMP;
			
		}
	}
	
	public void DeductMana (int amount) {
		
		// Floors at zero instead of flagging anything: 40 MP minus 100 leaves 0.
		playerCurrentMP -= amount;
		
		if (playerCurrentMP < 0) {
			
			playerCurrentMP = 0;
			
		}
	}
	
	public void AddXP (int amount) {
		
		playerXP += amount;
		
		// The only method here that runs the level check, so code that writes playerXP directly
		// has to call CheckForLevelUp itself for the level to follow.
		CheckForLevelUp ();
	}
	
	public void DeductXP (int amount) {
		
		// Never lowers playerLevel: levels already gained stay even if XP falls below their
		// threshold.
		playerXP -= amount;
	}
	
	public void AddGold (int amount) {
		
		// No upper check; a negative amount would lower totalGold without the zero floor
		// DeductGold applies.
		totalGold += amount;
	}
	
	public void DeductGold (int amount) {
		
		totalGold -= amount;
		
		// Clamps at zero: a 100-gold charge against 60 gold leaves 0 rather than −40, so the
		// result alone doesn't show whether the charge was covered.
		if (totalGold <= 0) {
			
			totalGold = 0;
			
		}
	}
	
	
	
	//stat buttons methods
	public void IncreaseStrength (int amount, int cost) {
		
		// amount and cost are independent: the stat moves by amount while the stat pool loses
		// cost. The equip and unequip code passes 0, so bonuses spend no points.
		strengthStat += amount;
		DeductStatPoints(cost);
	}
	
	public void IncreaseMagic (int amount, int cost) {
		
		magicStat += amount;
		DeductStatPoints(cost);
	}
	
	public void IncreaseDexterity (int amount, int cost) {
		
		dexterityStat += amount;
		DeductStatPoints(cost);
	}
	
	public void IncreaseVitality (int amount, int cost) {
		
		vitalityStat += amount;
		DeductStatPoints(cost);
	}
	
	public void DecreaseStrength (int amount, int cost) {
		
		// Decreasing also calls DeductStatPoints, so a positive cost takes points from the pool
		// here too. Getting points back would take a negative cost.
		strengthStat -= amount;
		DeductStatPoints(cost);
	}
	
	public void DecreaseMagic (int amount, int cost) {
		
		magicStat -= amount;
		DeductStatPoints(cost);
	}
	
	public void DecreaseDexterity (int amount, int cost) {
		
		dexterityStat -= amount;
		DeductStatPoints(cost);
	}
	
	public void DecreaseVitality (int amount, int cost) {
		
		vitalityStat -= amount;
		DeductStatPoints(cost);
	}
	
	
	
	//skills buttons methods
	public void IncreaseSwordSkill (int amount, int cost) {
		
		// The skill helpers follow the same amount/cost pattern as the stat helpers but draw on
		// playerSkillPoint instead.
		swordSkill += amount;
		DeductSkillPoints(cost);
	}
	
	public void DecreaseSwordSkill (int amount, int cost) {
		
		swordSkill -= amount;
		DeductSkillPoints(cost);
	}
	
	public void IncreaseAxeSkill (int amount, int cost) {
		
		axeSkill += amount;
		DeductSkillPoints(cost);
	}
	
	public void DecreaseAxeSkill (int amount, int cost) {
		
		axeSkill -= amount;
		DeductSkillPoints(cost);
	}
	
	public void IncreaseHammerSkill (int amount, int cost) {
		
		hammerSkill += amount;
		DeductSkillPoints(cost);
	}
	
	public void DecreaseHammerSkill (int amount, int cost) {
		
		hammerSkill -= amount;
		DeductSkillPoints(cost);
	}
	
	public void IncreaseAttackMagic (int amount, int cost) {
		
		attackMagicSkill += amount;
		DeductSkillPoints(cost);
	}
	
	public void DecreaseAttackMagic (int amount, int cost) {
		
		attackMagicSkill -= amount;
		DeductSkillPoints(cost);
	}
	
	public void IncreaseDefenseMagic (int amount, int cost) {
		
		defenseMagicSkill += amount;
		DeductSkillPoints(cost);
	}
	
	public void DecreaseDefenseMagic (int amount, int cost) {
		
		defenseMagicSkill -= amount;
		DeductSkillPoints(cost);
	}
	
	public void IncreaseLuckSkill (int amount, int cost) {
		
		luckSkill += amount;
		DeductSkillPoints(cost);
	}
	
	public void DecreaseLuckSkill (int amount, int cost) {
		
		luckSkill -= amount;
		DeductSkillPoints(cost);
	}
	
	public void IncreaseBarterSkill (int amount, int cost) {
		
		// Bonus code 14 routes to this pair on equip and unequip.
		barterSkill += amount;
		DeductSkillPoints(cost);
	}
	
	public void DecreaseBarterSkill (int amount, int cost) {
		
		barterSkill -= amount;
		DeductSkillPoints(cost);
	}
	
	public void IncreaseBowSkill (int amount, int cost) {
		
		bowSkill += amount;
		DeductSkillPoints(cost);
	}
	
	public void DecreaseBowSkill (int amount, int cost) {
		
		bowSkill -= amount;
		DeductSkillPoints(cost);
	}
	
	public void IncreaseLearningSkill (int amount, int cost) {
		
		// Bonus code 15 routes to this pair on equip and unequip.
		learningSkill += amount;
		DeductSkillPoints(cost);
	}
	
	public void DecreaseLearningSkill (int amount, int cost) {
		
		learningSkill -= amount;
		DeductSkillPoints(cost);
	}
	
	public void IncreaseCritSkill(int amount, int cost) {
		// Target of bonus code 18 on equip; the decrease counterpart below is used on unequip.
		critStrikeSkill += amount;
		DeductSkillPoints(cost);
	}
	
	public void DecreaseCritSkill(int amount, int cost) {
		critStrikeSkill -= amount;
		DeductSkillPoints(cost);
	}
	
	//abilities
	public void IncreaseAbility(int id, int amount) {
		// IDs outside 0–15 match no case and change nothing. playerAbilityPoint is not deducted
		// here.
		switch (id) {
			case 0: 
				igniteAbility += amount;
				break;
			case 1: 
				waterStrikeAbility += amount;
				break;
			case 2: 
				hurlRockAbility += amount;
				break;	
			case 3: 
				waterShieldAbility += amount;
				break;
			case 4: 
				fireballAbility += amount;
				break;
			case 5: 
				iceShardAbility += amount;
				break;		
			case 6: 
				tangleAbility += amount;
				break;
			case 7: 
				earthShieldAbility += amount;
				break;
			case 8: 
				fireStrikeAbility += amount;
				break;	
			case 9: 
				hailAbility += amount;
				break;
			case 10: 
				spikesAbility += amount;
				break;
			case 11: 
				fireShieldAbility += amount;
				break;	
			case 12: 
				magmaWaveAbility += amount;
				break;
			case 13: 
				tsunamiAbility += amount;
				break;
			case 14: 
				earthquakeAbility += amount;
				break;		
			case 15: 
				protectAbility += amount;
				break;
		}
	}
	
	public int GetAbilityLevel(int id) {
		// Uses the same ID order as IncreaseAbility. IDs outside 0–15 return 0, which reads the
		// same as an ability at level 0.
		switch (id) {
			case 0: 
				return igniteAbility;
			case 1: 
				return waterStrikeAbility;
			case 2: 
				return hurlRockAbility;	
			case 3: 
				return waterShieldAbility;
			case 4: 
				return fireballAbility;
			case 5: 
				return iceShardAbility;		
			case 6: 
				return tangleAbility;
			case 7: 
				return earthShieldAbility;
			case 8: 
				return fireStrikeAbility;	
			case 9: 
				return hailAbility;
			case 10: 
				return spikesAbility;
			case 11: 
				return fireShieldAbility;	
			case 12: 
				return magmaWaveAbility;
			case 13: 
				return tsunamiAbility;
			case 14: 
				return earthquakeAbility;		
			case 15: 
				return protectAbility;
		}
		return 0;
	}
	
	//regenerate hp/mp
	public void Replensh() {
		
		// Called every 2 seconds by the InvokeRepeating set up in Start. A dead player gets
		// neither regeneration nor the low-health sound.
		if (!isDead) {
		
			// Application.loadedLevel is the build index of the loaded scene; ticks in any scene
			// other than 4 and 5 do nothing.
			if (Application.loadedLevel == 4 || Application.loadedLevel == 5) {
			
				// Plays on every tick while HP is at or below half the maximum, with half rounded
				// down: for a maximum of 1000 that means 500 or less, and for 999 it means 499 or
				// less.
				if (playerCurrentHP <= playerMaxHP/2) {
					
					AudioSource.PlayClipAtPoint(sfx[2], GameObject.Find("Camera").transform.position);
				}
			
				// Each tick restores a fiftieth of the maximum by integer division: 1000 max HP
				// gives 20 HP per tick, and any maximum below 50 gives 0. AddHealth and AddMana
				// cap the result.
				AddHealth (playerMaxHP / 50);
				AddMana (playerMaxMP / 50);
			
			}
		
		}
		
	}
	
	
	
	//convert type ID to name
	public string GetType (int typeID) {
		
		// These IDs are field 2 of an item record and also the slot index in playerEquipped; Use
		// treats 8 as the consumable branch. Any other ID returns an empty string.
		switch (typeID) {
		
		case 0:
		
			return "Chest";
		
		case 1:
		
			return "Helmet";
		
		case 2:
		
			return "Feet";
		
		case 3:
		
			return "Hands";
		
		case 4:
		
			return "Legs";
		
		case 5:
		
			return "Ring";
		
		case 6:
		
			return "Necklace";
		
		case 7:
		
			return "Weapon";
		
		case 8:
		
			return "Consumable";
		
		case 9:
		
			return "Quest Item";

        case 10:

            return "Shield";

        case 11:

            return "Shoulder";
			
		default:
		
			return string.Empty;

		}
		
	}
	
	
	//add item
	public void AddItem(string data) {	
		
		// A full bag of 16 entries only plays sfx[0]; the record passed in is not stored anywhere.
		string[] itemz = playerItems.Split ('|');
		
		if (itemz.Length == 16) {
			
			AudioSource.PlayClipAtPoint(sfx[0], GameObject.Find("Camera").transform.position);
			
		}else {
		
		// Splitting an empty string yields one empty entry, so this case assigns data directly
		// rather than producing a leading '|'.
		if (playerItems == string.Empty) {
			
			playerItems = data;
			
		}else {
			
		// Otherwise the record is appended, so a newly added item takes the last index.
		System.Collections.Generic.List < string > itemList = new
		System.Collections.Generic.List < string > (itemz);
		
		itemList.Add(data);
		
		itemz = itemList.ToArray();
		
		playerItems = string.Join("|", itemz);
			
			}
		}
		
	}
	
	
	
	//remove item
	public void RemoveItem(int index) {
		
		// Entries after index shift down by one, so bag indices held elsewhere refer to different
		// records after a removal. Removing the only entry leaves playerItems empty, and an index
		// outside the list throws ArgumentOutOfRangeException.
		string[] itemz = playerItems.Split ('|');
		
		System.Collections.Generic.List < string > itemList = new
		System.Collections.Generic.List < string > (itemz);

	
	itemList.RemoveAt(index);

	itemz = itemList.ToArray();	
	playerItems = string.Join("|", itemz);

	}
	
	
	//unequip item
	public void Unequip(int index) {
		
		//search inventory for empty slot
		
		string[] itemz = playerItems.Split ('|');
		
		
		// The bag is checked before anything changes, so with a full bag the item stays equipped
		// and only sfx[0] plays.
		if (itemz.Length == 16) {
			
			AudioSource.PlayClipAtPoint(sfx[0], GameObject.Find("Camera").transform.position);
			Debug.Log ("Inventory is full! Cannot unequip item!");
			
		}else {
			

			string[] equippedz = playerEquipped.Split ('|');

			// Reading field 6 requires at least seven fields; an empty slot splits to a single
			// field and throws here before any state changes.
			string[] splitz = equippedz[index].Split(',');
			
			string[] bonusStats = splitz [6].Split(';');
			
			Debug.Log (splitz[6]);
			
			// Each recognized code subtracts its value at cost 0, reversing what Use added on
			// equip. Codes 2–5 are strength, magic, dexterity and vitality; 14–20 are barter,
			// learning, bow, luck, crit, attack magic and defense magic. Other codes are skipped,
			// and a recognized code without a numeric value after ':' throws.
			foreach (string s in bonusStats) {
				
				string[] bonusSplit = s.Split (':');
				
				if (bonusSplit[0] == "2") {

						DecreaseStrength(System.Convert.ToInt32 (bonusSplit[1]), 0);	
					
					}
				
				if (bonusSplit[0] == "3") {

						DecreaseMagic(System.Convert.ToInt32 (bonusSplit[1]), 0);
					
					
				}
				
				if (bonusSplit[0] == "4") {

						DecreaseDexterity(System.Convert.ToInt32 (bonusSplit[1]), 0);
						
						
				}
				
				if (bonusSplit[0] == "5") {

						DecreaseVitality(System.Convert.ToInt32 (bonusSplit[1]), 0);
						
					
				}

				if (bonusSplit[0] == "14") {

						DecreaseBarterSkill(System.Convert.ToInt32 (bonusSplit[1]), 0);
						
					
				}				
				
				if (bonusSplit[0] == "15") {

						DecreaseLearningSkill(System.Convert.ToInt32 (bonusSplit[1]), 0);
						
					
				}				
				
				if (bonusSplit[0] == "16") {

						DecreaseBowSkill(System.Convert.ToInt32 (bonusSplit[1]), 0);
					
					
				}				
				
				if (bonusSplit[0] == "17") {

						DecreaseLuckSkill(System.Convert.ToInt32 (bonusSplit[1]), 0);
						
					
				}				
				
				if (bonusSplit[0] == "18") {

						DecreaseCritSkill(System.Convert.ToInt32 (bonusSplit[1]), 0);
						
					
				}				
				
				if (bonusSplit[0] == "19") {

						DecreaseAttackMagic(System.Convert.ToInt32 (bonusSplit[1]), 0);
						
					
				}				
				
				if (bonusSplit[0] == "20") {

						DecreaseDefenseMagic(System.Convert.ToInt32 (bonusSplit[1]), 0);
						
				}
			}
			
					System.Collections.Generic.List < string > equippedList = new
					System.Collections.Generic.List < string > (equippedz);
					
					// RemoveAt followed by Insert of an empty string clears the slot while every
					// other slot keeps its type index.
					equippedList.RemoveAt(index);
					equippedList.Insert(index, string.Empty);
			
					equippedz = equippedList.ToArray();	
					playerEquipped = string.Join("|", equippedz);
					
					// Rejoining the split fields rebuilds the same record text that was equipped,
					// so the item goes back to the bag unchanged.
					AddItem (string.Join(",", splitz));

		
		// Runs after both strings change so the rebuild reads the new equipment. This needs an
		// object named Player with a BuildHero component.
		BuildHero playerAppear = GameObject.Find("Player").GetComponent("BuildHero") as BuildHero;
		playerAppear.BuildChar ();
		}
		
	}
	
	
	//use item
	public void Use(int InvIndex) {
		
		
		// InvIndex indexes the '|'-split bag. Field 2 of the chosen record picks consuming (8) or
		// equipping into the slot with that index.
		string[] itemz = playerItems.Split ('|');
		
		
		string[] splitz = itemz[InvIndex].Split (',');
		
		string[] equippedz = playerEquipped.Split ('|');
		
		
		if (splitz[2] == "8") {

			// For consumables, field 6 is a single code rather than a bonus list: "6" restores 500
			// HP, "7" restores 250 MP, and any other value is consumed with no effect.
			if (splitz[6] == "6") {
			
			AddHealth (500);
		
			}
			
			if (splitz[6] == "7") {
			
			AddMana (250);
		
			}
			
			// Field 5 is the stack count. A count of 1 removes the record; otherwise the count
			// drops by one and the record is rewritten in place, so 3 becomes 2.
			if (System.Convert.ToInt32( splitz[5]) == 1) {
			
			RemoveItem(InvIndex);
			
			}else {
			
			int stock = System.Convert.ToInt32( splitz[5]);
			stock = stock - 1;
			
			splitz[5] = stock.ToString();
			
			itemz[InvIndex] = string.Join(",", splitz);
			playerItems = string.Join("|", itemz);
			
			}
			
		}else {
			
			//find out if there is room in equipped slot
			//if so you equip it
			Debug.Log ("Total Equipment slots: " + equippedz.Length + " ItemType: " + splitz[2]);
			// The type ID is used directly as the slot index, so an ID beyond the slot count
			// throws before anything changes.
			if (equippedz[System.Convert.ToInt32( splitz[2])] == string.Empty) {
				
				equippedz[System.Convert.ToInt32( splitz[2])] = itemz[InvIndex];
				
				// playerEquipped is saved before RemoveItem, which re-reads playerItems, so both
				// strings end up updated.
				playerEquipped = string.Join("|", equippedz);
				
				RemoveItem(InvIndex);
				
				// Bonuses are added at cost 0 with the same code table Unequip subtracts: a bonus
				// field of "2:5;14:3" adds 5 to strengthStat and 3 to barterSkill.
				string[] bonusStats = splitz [6].Split(';');
				
				
				
				foreach (string s in bonusStats) {
					
					
					string[] bonusSplit = s.Split (':');
					
					if (bonusSplit[0] == "2") {

						IncreaseStrength(System.Convert.ToInt32 (bonusSplit[1]), 0);

					}
					
					if (bonusSplit[0] == "3") {

						IncreaseMagic(System.Convert.ToInt32 (bonusSplit[1]), 0);
					
					
					}
					
					if (bonusSplit[0] == "4") {

						IncreaseDexterity(System.Convert.ToInt32 (bonusSplit[1]), 0);
						
					
					}
					
					if (bonusSplit[0] == "5") {

						IncreaseVitality(System.Convert.ToInt32 (bonusSplit[1]), 0);
						
					
					}

					if (bonusSplit[0] == "14") {

						IncreaseBarterSkill(System.Convert.ToInt32 (bonusSplit[1]), 0);
						
					
					}				
					
					if (bonusSplit[0] == "15") {

						IncreaseLearningSkill(System.Convert.ToInt32 (bonusSplit[1]), 0);
						
					
					}				
					
					if (bonusSplit[0] == "16") {

						IncreaseBowSkill(System.Convert.ToInt32 (bonusSplit[1]), 0);
						
					
					}				
					
					if (bonusSplit[0] == "17") {

						IncreaseLuckSkill(System.Convert.ToInt32 (bonusSplit[1]), 0);
						
					
					}				
					
					if (bonusSplit[0] == "18") {

						IncreaseCritSkill(System.Convert.ToInt32 (bonusSplit[1]), 0);
						
					
					}				
					
					if (bonusSplit[0] == "19") {

						IncreaseAttackMagic(System.Convert.ToInt32 (bonusSplit[1]), 0);
						
					
					}				
					
					if (bonusSplit[0] == "20") {

						IncreaseDefenseMagic(System.Convert.ToInt32 (bonusSplit[1]), 0);
						
					}
					
				}
				
				BuildHero playerAppear = GameObject.Find("Player").GetComponent("BuildHero") as BuildHero;
				playerAppear.BuildChar ();
				
			//otherwise you must swap with the item equipped and the one in the inventory
			}else {
				
				
				// In a swap, the bag record takes the slot and the previously equipped record
				// takes that exact bag position, so the bag size stays the same and no full-bag
				// check is needed.
				string tempItem = equippedz[System.Convert.ToInt32( splitz[2])];
				string tempInventory = itemz[InvIndex];
				
				equippedz[System.Convert.ToInt32( splitz[2])] = tempInventory;
				
				itemz[InvIndex] = tempItem;
				
				
				
				// The new item's bonuses are added first and the old item's removed afterwards.
				// Each step is a plain add or subtract, so the order doesn't change the totals.
				string[] bonusStats = splitz [6].Split(';');
				
				
				
				foreach (string s in bonusStats) {
					
					
					string[] bonusSplit = s.Split (':');
					
					if (bonusSplit[0] == "2") {

						IncreaseStrength(System.Convert.ToInt32 (bonusSplit[1]), 0);

					}
					
					if (bonusSplit[0] == "3") {

						IncreaseMagic(System.Convert.ToInt32 (bonusSplit[1]), 0);
					
					
					}
					
					if (bonusSplit[0] == "4") {

						IncreaseDexterity(System.Convert.ToInt32 (bonusSplit[1]), 0);
						
					
					}
					
					if (bonusSplit[0] == "5") {

						IncreaseVitality(System.Convert.ToInt32 (bonusSplit[1]), 0);
						
					
					}

					if (bonusSplit[0] == "14") {

						IncreaseBarterSkill(System.Convert.ToInt32 (bonusSplit[1]), 0);
						
					
					}				
					
					if (bonusSplit[0] == "15") {

						IncreaseLearningSkill(System.Convert.ToInt32 (bonusSplit[1]), 0);
						
					
					}				
					
					if (bonusSplit[0] == "16") {

						IncreaseBowSkill(System.Convert.ToInt32 (bonusSplit[1]), 0);
						
					
					}				
					
					if (bonusSplit[0] == "17") {

						IncreaseLuckSkill(System.Convert.ToInt32 (bonusSplit[1]), 0);
						
					
					}				
					
					if (bonusSplit[0] == "18") {

						IncreaseCritSkill(System.Convert.ToInt32 (bonusSplit[1]), 0);
						
					
					}				
					
					if (bonusSplit[0] == "19") {

						IncreaseAttackMagic(System.Convert.ToInt32 (bonusSplit[1]), 0);
						
					
					}				
					
					if (bonusSplit[0] == "20") {

						IncreaseDefenseMagic(System.Convert.ToInt32 (bonusSplit[1]), 0);
						
					}
					
				}
				
				
				// The old record also needs a field 6; if it has none, this throws after the new
				// bonuses were added but before either string is saved.
				string[] splitz2 = tempItem.Split (',');
				
				string[] bonusStats2 = splitz2 [6].Split(';');
				
				
				
				foreach (string s in bonusStats2) {
					
					
					Debug.Log (s);
					
					string[] bonusSplit = s.Split (':');
					
					if (bonusSplit[0] == "2") {

						DecreaseStrength(System.Convert.ToInt32 (bonusSplit[1]), 0);

					}
					
					if (bonusSplit[0] == "3") {

						DecreaseMagic(System.Convert.ToInt32 (bonusSplit[1]), 0);
					
					
					}
					
					if (bonusSplit[0] == "4") {

						DecreaseDexterity(System.Convert.ToInt32 (bonusSplit[1]), 0);
						
					
					}
					
					if (bonusSplit[0] == "5") {

						DecreaseVitality(System.Convert.ToInt32 (bonusSplit[1]), 0);
						
					
					}

					if (bonusSplit[0] == "14") {

						DecreaseBarterSkill(System.Convert.ToInt32 (bonusSplit[1]), 0);
						
					
					}				
					
					if (bonusSplit[0] == "15") {

						DecreaseLearningSkill(System.Convert.ToInt32 (bonusSplit[1]), 0);
						
					
					}				
					
					if (bonusSplit[0] == "16") {

						DecreaseBowSkill(System.Convert.ToInt32 (bonusSplit[1]), 0);
						
					
					}				
					
					if (bonusSplit[0] == "17") {

						DecreaseLuckSkill(System.Convert.ToInt32 (bonusSplit[1]), 0);
						
					
					}				
					
					if (bonusSplit[0] == "18") {

						DecreaseCritSkill(System.Convert.ToInt32 (bonusSplit[1]), 0);
						
					
					}				
					
					if (bonusSplit[0] == "19") {

						DecreaseAttackMagic(System.Convert.ToInt32 (bonusSplit[1]), 0);
						
					
					}				
					
					if (bonusSplit[0] == "20") {

						DecreaseDefenseMagic(System.Convert.ToInt32 (bonusSplit[1]), 0);
						
					}
					
				}
				
				
				// Both strings are written only at the end of the swap, from the locally edited
				// arrays.
				playerItems = string.Join("|", itemz);
				
				playerEquipped = string.Join("|", equippedz);
				
				BuildHero playerAppear = GameObject.Find("Player").GetComponent("BuildHero") as BuildHero;
				playerAppear.BuildChar ();
				
				
			}
		
		}
		
	}
	
	
	//drop item
	public void DropItem(string itemString, Vector3 pos) {
		
		// Creates a pickup from a record string without touching playerItems; the record stays in
		// the bag unless something else removes it.
		string[] splitz = itemString.Split(',');
		
		GameObject drop = Instantiate(itemEmitter, pos, Quaternion.identity) as GameObject;
		
		DroppedItem dItem = drop.AddComponent<DroppedItem>();
		
		// Field 0 of the record becomes itemLabel, and the full record is kept in itemString.
		dItem.isGold = false;
		dItem.itemString = itemString;
		dItem.itemLabel = splitz[0];
		
	}
	
	
	//check inventory for item
	public bool CheckForItem(string itemName)
	{
	
		// Compares field 0 of each record exactly and returns at the first match; stack counts are
		// not checked, so any entry with that name counts.
		string[] itemz = playerItems.Split ('|');
		
		foreach (string s in itemz) {
		
		string[] splitz = s.Split (',');
		
		if (splitz[0] == itemName) {
		
		return true;
		
		}
		
		}
	
	return false;
	
	}
	
	
	//store
	public void Store(int InvIndex, int storage) {
	
	
	// storage 0, 1 or 2 selects the chest; any other value throws on the array index in the full
	// check below before anything changes.
	string[] itemz = playerItems.Split ('|');
	
	// The record is read before the full check, so an invalid InvIndex throws even when the chest
	// is full.
	string storedItem = itemz[InvIndex];
	
	// A chest is full at sixteen entries, as many as its grid shows.
	if (new string[] {storage1, storage2, storage3}[storage].Split('|').Length == 16) {
			
			AudioSource.PlayClipAtPoint(sfx[0], GameObject.Find("Camera").transform.position);
			
	}else {
	
		// A chest accepts items only when its status preference (storage1status, storage2status or
		// storage3status) is 1. Otherwise nothing happens, no sound plays and the item stays in
		// the bag.
		if (storage == 0 && PlayerPrefs.GetInt("storage1status") == 1) {
			// The empty-chest case assigns directly because splitting an empty string leaves one
			// empty entry. That same single entry means an empty chest counts as one in the full
			// check.
			if (storage1 != string.Empty) {
	
				System.Collections.Generic.List < string > storageList = new
				System.Collections.Generic.List < string > (storage1.Split ('|'));
					
					storageList.Add(storedItem);
					
					// itemz is reused here for the chest contents. The bag is then edited by
					// RemoveItem from playerItems, not from this array.
					itemz = storageList.ToArray();
					
					storage1 = string.Join("|", itemz);
	

			}else {
				
				storage1 = storedItem;
				
			}
			// A stored item leaves the bag.
			RemoveItem(InvIndex);
			
		}else if (storage == 1 && PlayerPrefs.GetInt("storage2status") == 1) {
	
			// Same steps as chest 1, applied to storage2.
			if (storage2 != string.Empty) {
	
				System.Collections.Generic.List < string > storageList = new
				System.Collections.Generic.List < string > (storage2.Split ('|'));
					
					storageList.Add(storedItem);
					
					itemz = storageList.ToArray();
					
					storage2 = string.Join("|", itemz);
	

			}else {
				
				storage2 = storedItem;
				
			}			
			// A stored item leaves the bag.
			RemoveItem(InvIndex);
			
		
		}else if (storage == 2 && PlayerPrefs.GetInt("storage3status") == 1) {
			
			// Same steps as chest 1, applied to storage3.
			if (storage3 != string.Empty)
			{
	
				System.Collections.Generic.List < string > storageList = new
				System.Collections.Generic.List < string > (storage3.Split ('|'));
					
					storageList.Add(storedItem);
					
					itemz = storageList.ToArray();
					
					storage3 = string.Join("|", itemz);
	

			}else {
				
				storage3 = storedItem;
				
			}	
			// A stored item leaves the bag.
			RemoveItem(InvIndex);
				
			
		}
	}
	}
}
