/*
 * Resolves spell casts against enemies and charges the player mana. Cast maps ids 0 to 15 to one
 * method each: ids 0 to 7 and 10 hit a single target tagged ENEMY and spawn their effect there,
 * while 8, 9 and 11 to 15 spawn at the player and hit every enemy closer than 5 units. All of them
 * lower NPCHandler.Health and then call DeductMana. SelectedSpell, set by Cast, feeds
 * GetAbilityLevel in every formula, so calling a spell method directly uses whichever id was cast
 * last. Update separately jitters the main camera while shake is positive.
 */
using UnityEngine;

public class Spells : MonoBehaviour {

	public GameObject[] spellEffects;
	public GameObject player;
	public Player p;
	public NPCHandler nh;
	/// <summary>
	/// Radius of the random camera offset applied each frame while shaking.
	/// </summary>
	private float shakeAmount = 0.001f;
	/// <summary>
	/// Seconds of shake removed per second of game time.
	/// </summary>
	private float decreaseFactor = 1.0f;
	/// <summary>
	/// Remaining shake time; Update counts it down and holds it at zero.
	/// </summary>
	public float shake;
	/// <summary>
	/// Both arrays are indexed by spell id, so each needs at least 16 entries to cover every id
	/// Cast accepts.
	/// </summary>
	public int[] SpellDmgs;
	public int[] SpellCosts;
	public int SelectedSpell;
	/// <summary>
	/// Scratch results shared by all spell methods; they keep the last computed values between
	/// casts.
	/// </summary>
	private int totalCost;
	private int totalDmg;

	// Use this for initialization
	void Start () 
	{
		player = GameObject.Find("Player");
		p = GameObject.Find("PlayerScript").GetComponent<Player>();
	}
	
	/// <summary>
	/// Ids outside 0 to 15 match no case and do nothing; target is ignored by the area spells.
	/// </summary>
	public void Cast(int id, Transform target)
	{
		// Stored before dispatch because each spell reads its ability level through this field.
		SelectedSpell = id;
		switch(id)
		{
			case 0:
				Ignite(target);
				break;
			case 1:
				WaterStrike(target);
				break;
			case 2:
				HurlRock(target);
				break;
			case 3:
                Shock(target);
				break;
			case 4:
				Fireball(target);
				break;
			case 5:
				IceShard(target);
				break;
			case 6:
                Tangle(target);
				break;
			case 7:
				ElectricBolt(target);
				break;
			case 8:
				FireStrike();
				break;
			case 9:
				Hail();
				break;
			case 10:
                Spikes(target);
				break;
			case 11:
				LightningStorm();
				break;
			case 12:
				MagmaWave();
				break;
			case 13:
				Tsunami();
				break;
			case 14:
				Earthquake();
				break;
			case 15:
				Zeus();
				break;
		}
	}

	public void Ignite(Transform target)
	{
		// The gate compares current MP with the base cost, not the reduced cost charged below, so
		// the player needs the full base amount on hand.
		if(p.playerCurrentMP >= SpellCosts[0] && target.tag == "ENEMY")
		{
			Instantiate(spellEffects[0], target.position, Quaternion.identity);
			nh = target.GetComponent<NPCHandler>();
			// Cost drops by magicStat and twice the ability level; damage adds magicStat, twice
			// attackMagicSkill and twice the ability level. Example: base cost 40, base damage 30,
			// magicStat 8, attackMagicSkill 4 and ability level 5 give cost 40 - 8 - 10 = 22 and
			// damage 30 + 8 + 8 + 10 = 56.
			totalCost = SpellCosts[0] - (p.magicStat * 1) - (p.GetAbilityLevel(SelectedSpell) * 2);
			totalDmg = SpellDmgs[0] + (p.magicStat * 1) + (p.attackMagicSkill * 2) + (p.GetAbilityLevel(SelectedSpell) * 2);
			// The charge never goes below 10 however high the stats; with base 40 and a reduction
			// of 35 the player pays 10, not 5.
			if(totalCost < 10)
				totalCost = 10;
			nh.Health -= totalDmg;
			p.DeductMana(totalCost);
		}
		// These logs run even when the gate failed, printing whatever values the previous
		// computation left.
		Debug.Log("Total Damage: " + totalDmg);
		Debug.Log("Mana Cost: " + totalCost);
	}
	public void Fireball(Transform target)
	{
		// Same formulas and floor of 10 as Ignite, but it returns before spawning anything when
		// the MP or tag check fails.
		if(p.playerCurrentMP < SpellCosts[4] || target.tag != "ENEMY")
			return;
		Instantiate(spellEffects[4], target.position, Quaternion.identity);
		nh = target.GetComponent<NPCHandler>();
		totalDmg = SpellDmgs[4] + (p.magicStat * 1) + (p.attackMagicSkill * 2) + (p.GetAbilityLevel(SelectedSpell) * 2);
		totalCost = SpellCosts[4] - (p.magicStat * 1) - (p.GetAbilityLevel(SelectedSpell) * 2);
		if(totalCost < 10)
			totalCost = 10;
		nh.Health -= totalDmg;
		p.DeductMana(totalCost);
	}
	
	public void FireStrike()
	{
		// Area spells check only MP, so they spawn their effect and cost mana even when no enemy
		// is in range.
		if(p.playerCurrentMP < SpellCosts[8])
			return;
		Instantiate(spellEffects[8], player.transform.position, Quaternion.identity);
		// Every ENEMY-tagged object in the scene is considered, then filtered by its distance from
		// the object named Player.
		GameObject[] closestEnemies = GameObject.FindGameObjectsWithTag("ENEMY");
		foreach(var obj in closestEnemies)
		{
			if(obj.tag == "ENEMY")
			{
				float distance = Vector3.Distance(GameObject.Find("Player").transform.position, obj.transform.position);
				// Strict comparison: an enemy exactly 5 units away is not hit, and each enemy
				// inside takes the same full damage.
				if(distance < 5f)
				{
					nh = obj.GetComponent<NPCHandler>();
					totalDmg = SpellDmgs[8] + (p.magicStat * 1) + (p.attackMagicSkill * 2) + (p.GetAbilityLevel(SelectedSpell) * 2);
					Debug.Log("Total Damage: " + totalDmg);
					nh.Health -= totalDmg;
				}
			}
		}
		// Mana is charged once after the loop, whatever the number of enemies hit.
		totalCost = SpellCosts[8] - (p.magicStat * 1) - (p.GetAbilityLevel(SelectedSpell) * 2);
		if(totalCost < 10)
			totalCost = 10;
		p.DeductMana(totalCost);
	}
	
	public void MagmaWave()
	{
		if(p.playerCurrentMP < SpellCosts[12])
			return;
		Instantiate(spellEffects[12], player.transform.position, Quaternion.identity);
		GameObject[] closestEnemies = GameObject.FindGameObjectsWithTag("ENEMY");
		foreach(var obj in closestEnemies)
		{
			if(obj.tag == "ENEMY")
			{
				// The magnitude of the difference vector equals Vector3.Distance, so the range
				// test matches FireStrike exactly.
				float distance = (GameObject.Find("Player").transform.position - obj.transform.position).magnitude;
				if(distance < 5f)
				{
					nh = obj.GetComponent<NPCHandler>();
					totalDmg = SpellDmgs[12] + (p.magicStat * 1) + (p.attackMagicSkill * 2) + (p.GetAbilityLevel(SelectedSpell) * 2);
					nh.Health -= totalDmg;
				}
			}
		}
		totalCost = SpellCosts[12] - (p.magicStat * 1) - (p.GetAbilityLevel(SelectedSpell) * 2);
		if(totalCost < 10)
			totalCost = 10;
		p.DeductMana(totalCost);
	}
	
	public void WaterStrike(Transform target)
	{
		if(p.playerCurrentMP < SpellCosts[1] || target.tag != "ENEMY")
			return;
		Instantiate(spellEffects[1], target.position, Quaternion.identity);
		nh = target.GetComponent<NPCHandler>();
		totalDmg = SpellDmgs[1] + (p.magicStat * 1) + (p.attackMagicSkill * 2) + (p.GetAbilityLevel(SelectedSpell) * 2);
        totalCost = SpellCosts[1] - (p.magicStat * 1) - (p.GetAbilityLevel(SelectedSpell) * 2);
		if(totalCost < 10)
			totalCost = 10;
		nh.Health -= totalDmg;
		p.DeductMana(totalCost);
	}

	public void IceShard(Transform target)
	{
		if(p.playerCurrentMP < SpellCosts[5] || target.tag != "ENEMY")
			return;
		Instantiate(spellEffects[5], target.position, Quaternion.identity);
		nh = target.GetComponent<NPCHandler>();
		totalDmg = SpellDmgs[5] + (p.magicStat * 1) + (p.attackMagicSkill * 2) + (p.GetAbilityLevel(SelectedSpell) * 2);
		totalCost = SpellCosts[5] - (p.magicStat * 1) - (p.GetAbilityLevel(SelectedSpell) * 2);
		if(totalCost < 10)
			totalCost = 10;
		nh.Health -= totalDmg;
		p.DeductMana(totalCost);
	}
	
	/// <summary>
	/// Area pattern with index 9: effect at the player, every enemy within 5 units damaged, one
	/// charge afterwards.
	/// </summary>
	public void Hail()
	{
		if(p.playerCurrentMP < SpellCosts[9])
			return;
		Instantiate(spellEffects[9], player.transform.position, Quaternion.identity);
		GameObject[] closestEnemies = GameObject.FindGameObjectsWithTag("ENEMY");
		foreach(var obj in closestEnemies)
		{
			if(obj.tag == "ENEMY")
			{
				float distance = (GameObject.Find("Player").transform.position - obj.transform.position).magnitude;
				if(distance < 5f)
				{
					nh = obj.GetComponent<NPCHandler>();
					totalDmg = SpellDmgs[9] + (p.magicStat * 1) + (p.attackMagicSkill * 2) + (p.GetAbilityLevel(SelectedSpell) * 2);
					nh.Health -= totalDmg;
				}
			}
		}
		totalCost = SpellCosts[9] - (p.magicStat * 1) - (p.GetAbilityLevel(SelectedSpell) * 2);
		if(totalCost < 10)
			totalCost = 10;
		p.DeductMana(totalCost);
	}
	
	public void Tsunami()
	{
		if(p.playerCurrentMP < SpellCosts[13])
			return;
		Instantiate(spellEffects[13], player.transform.position, Quaternion.identity);
		GameObject[] closestEnemies = GameObject.FindGameObjectsWithTag("ENEMY");
		foreach(var obj in closestEnemies)
		{
			if(obj.tag == "ENEMY")
			{
				float distance = (GameObject.Find("Player").transform.position - obj.transform.position).magnitude;
				if(distance < 5f)
				{
					nh = obj.GetComponent<NPCHandler>();
					totalDmg = SpellDmgs[13] + (p.magicStat * 1) + (p.attackMagicSkill * 2) + (p.GetAbilityLevel(SelectedSpell) * 2);
					nh.Health -= totalDmg;
				}
			}
		}
		totalCost = SpellCosts[13] - (p.magicStat * 1) - (p.GetAbilityLevel(SelectedSpell) * 2);
		if(totalCost < 10)
			totalCost = 10;
		p.DeductMana(totalCost);
	}
	
	/// <summary>
	/// Single-target pattern with index 2, using the same formulas as Fireball.
	/// </summary>
	public void HurlRock(Transform target)
	{
		if(p.playerCurrentMP < SpellCosts[2] || target.tag != "ENEMY")
			return;
		Instantiate(spellEffects[2], target.position, Quaternion.identity);
		nh = target.GetComponent<NPCHandler>();
		totalDmg = SpellDmgs[2] + (p.magicStat * 1) + (p.attackMagicSkill * 2) + (p.GetAbilityLevel(SelectedSpell) * 2);
		totalCost = SpellCosts[2] - (p.magicStat * 1) - (p.GetAbilityLevel(SelectedSpell) * 2);
		if(totalCost < 10)
			totalCost = 10;
		nh.Health -= totalDmg;
		p.DeductMana(totalCost);
	}

	public void Tangle(Transform target)
	{
        if (p.playerCurrentMP < SpellCosts[6] || target.tag != "ENEMY")
            return;
		Instantiate(spellEffects[6], target.position, Quaternion.identity);
        nh = target.GetComponent<NPCHandler>();
		totalDmg = SpellDmgs[6] + (p.magicStat * 1) + (p.attackMagicSkill * 2) + (p.GetAbilityLevel(SelectedSpell) * 2);
		totalCost = SpellCosts[6] - (p.magicStat * 1) - (p.GetAbilityLevel(SelectedSpell) * 2);
		if(totalCost < 10)
			totalCost = 10;
		nh.Health -= totalDmg;
		p.DeductMana(totalCost);
	}
	
	public void Spikes(Transform target)
	{
		if(p.playerCurrentMP < SpellCosts[10] || target.tag != "ENEMY")
			return;
		Instantiate(spellEffects[10], target.position, Quaternion.identity);
		nh = target.GetComponent<NPCHandler>();
		totalDmg = SpellDmgs[10] + (p.magicStat * 1) + (p.attackMagicSkill * 2) + (p.GetAbilityLevel(SelectedSpell) * 2);
		totalCost = SpellCosts[10] - (p.magicStat * 1) - (p.GetAbilityLevel(SelectedSpell) * 2);
		if(totalCost < 10)
			totalCost = 10;
		nh.Health -= totalDmg;
		p.DeductMana(totalCost);
	}
	
	public void Earthquake()
	{
		if(p.playerCurrentMP < SpellCosts[14])
			return;
		Instantiate(spellEffects[14], player.transform.position, Quaternion.identity);
		GameObject[] closestEnemies = GameObject.FindGameObjectsWithTag("ENEMY");
		foreach(var obj in closestEnemies)
		{
			if(obj.tag == "ENEMY")
			{
				float distance = (GameObject.Find("Player").transform.position - obj.transform.position).magnitude;
				if(distance < 5f)
				{
					nh = obj.GetComponent<NPCHandler>();
					totalDmg = SpellDmgs[14] + (p.magicStat * 1) + (p.attackMagicSkill * 2) + (p.GetAbilityLevel(SelectedSpell) * 2);
					nh.Health -= totalDmg;
				}
			}
		}
		totalCost = SpellCosts[14] - (p.magicStat * 1) - (p.GetAbilityLevel(SelectedSpell) * 2);
		if(totalCost < 10)
			totalCost = 10;
		p.DeductMana(totalCost);
	}
	
    public void Shock(Transform target)
    {
        if (p.playerCurrentMP < SpellCosts[3] || target.tag != "ENEMY")
            return;
        Instantiate(spellEffects[3], target.position, Quaternion.identity);
        nh = target.GetComponent<NPCHandler>();
        totalDmg = SpellDmgs[3] + (p.magicStat * 1) + (p.attackMagicSkill * 2) + (p.GetAbilityLevel(SelectedSpell) * 2);
        totalCost = SpellCosts[3] - (p.magicStat * 1) - (p.GetAbilityLevel(SelectedSpell) * 2);
        if (totalCost < 10)
            totalCost = 10;
        nh.Health -= totalDmg;
        p.DeductMana(totalCost);
    }
	
	public void ElectricBolt(Transform target)
	{
		if(p.playerCurrentMP < SpellCosts[7] || target.tag != "ENEMY")
			return;
		Instantiate(spellEffects[7], target.position, Quaternion.identity);
		nh = target.GetComponent<NPCHandler>();
		totalDmg = SpellDmgs[7] + (p.magicStat * 1) + (p.attackMagicSkill * 2) + (p.GetAbilityLevel(SelectedSpell) * 2);
		totalCost = SpellCosts[7] - (p.magicStat * 1) - (p.GetAbilityLevel(SelectedSpell) * 2);
		if(totalCost < 10)
			totalCost = 10;
		nh.Health -= totalDmg;
		p.DeductMana(totalCost);
	}
	
	public void LightningStorm()
	{
		if(p.playerCurrentMP < SpellCosts[11])
			return;
		Instantiate(spellEffects[11], player.transform.position, Quaternion.identity);
		GameObject[] closestEnemies = GameObject.FindGameObjectsWithTag("ENEMY");
		foreach(var obj in closestEnemies)
		{
			if(obj.tag == "ENEMY")
			{
				float distance = (GameObject.Find("Player").transform.position - obj.transform.position).magnitude;
				if(distance < 5f)
				{
					nh = obj.GetComponent<NPCHandler>();
					totalDmg = SpellDmgs[11] + (p.magicStat * 1) + (p.attackMagicSkill * 2) + (p.GetAbilityLevel(SelectedSpell) * 2);
					nh.Health -= totalDmg;
				}
			}
		}
		totalCost = SpellCosts[11] - (p.magicStat * 1) - (p.GetAbilityLevel(SelectedSpell) * 2);
		if(totalCost < 10)
			totalCost = 10;
		p.DeductMana(totalCost);
	}
	
	/// <summary>
	/// Area pattern with index 15, the highest id Cast accepts.
	/// </summary>
	public void Zeus()
	{
		if(p.playerCurrentMP < SpellCosts[15])
			return;
		Instantiate(spellEffects[15], player.transform.position, Quaternion.identity);
		GameObject[] closestEnemies = GameObject.FindGameObjectsWithTag("ENEMY");
		foreach(var obj in closestEnemies)
		{
			if(obj.tag == "ENEMY")
			{
				float distance = (GameObject.Find("Player").transform.position - obj.transform.position).magnitude;
				if(distance < 5f)
				{
					nh = obj.GetComponent<NPCHandler>();
					totalDmg = SpellDmgs[15] + (p.magicStat * 1) + (p.attackMagicSkill * 2) + (p.GetAbilityLevel(SelectedSpell) * 2);
					nh.Health -= totalDmg;
				}
			}
		}
		totalCost = SpellCosts[15] - (p.magicStat * 1) - (p.GetAbilityLevel(SelectedSpell) * 2);
		if(totalCost < 10)
			totalCost = 10;
		p.DeductMana(totalCost);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// While shake is positive, the camera's local position is set to a random point within
		// 0.001 units of its parent origin and shake falls by deltaTime times decreaseFactor, so a
		// shake of 0.5 lasts about half a second of game time.
		if(shake > 0)
		{
			Camera.mainCamera.transform.localPosition = Random.insideUnitSphere * shakeAmount;
			shake -= Time.deltaTime * decreaseFactor;
		}
		else
		{
			// Replaces any negative remainder left by the last decrement with exactly zero.
			shake = 0.0f;
		}
	}
}
