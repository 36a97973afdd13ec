/*
 * Copies the saved character between PlayerPrefs and the shared Player component. Awake fills the
 * listed Player fields from their stored keys when the scene loads, and SaveGame stores the Player
 * fields it lists under the same key names, then flushes them to disk. DescendDungeon reads the
 * static isDemo flag to cap how deep the player may go. PlayerPrefs returns 0 or an empty string
 * for keys it does not have, so a first run starts with zeroed numbers and empty item, quest and
 * storage strings.
 */
using UnityEngine;

/// <summary>
/// Destiny.
/// Contains other functions for miscellaneous purposes.
/// </summary>
public class Destiny : MonoBehaviour
	{
	/// <summary>
	/// This is the player from the PlayerScript component
	/// </summary>
	public Player player;
	
	public Transform playerPrefab;
	private float startTime;
	private float elapsedTime;
	
	//isDemo is a static variable meaning it is the same in all dungeons, levels, etc. This makes it possible to check if the game is a demo or not accross all the dungeons
	public static bool isDemo = false;

	/// <summary>
	/// The Awake is called upon creation of the gameObject. In most cases this is just when the level loads
	/// </summary>
	public void Awake()
		{
		// player is never looked up in code, so it has to refer to a Player already, for example
		// through the Inspector, when Awake runs; otherwise this first assignment throws a
		// NullReferenceException.
		player.playerConfig = PlayerPrefs.GetString("playerConfig");
		player.playerName = PlayerPrefs.GetString("playerName");
		// DroppedItem splits playerItems on '|' and only removes a picked-up drop when the split
		// does not give 16 entries, so the string is restored exactly as it was saved.
		player.playerItems = PlayerPrefs.GetString("playerItems");
		player.playerEquipped = PlayerPrefs.GetString("playerEquipped");
		// With no save this reads back as 0. DescendDungeon adds 1 on each confirmed descent and,
		// in the demo, stops the player once the value is 5 or more.
		player.CurrentDungeonLevel = PlayerPrefs.GetInt("CurrentDungeonLevel");
		player.playerLevel = PlayerPrefs.GetInt("playerLevel");
		player.playerXP = PlayerPrefs.GetInt("playerXP");
		player.playerCurrentHP = PlayerPrefs.GetInt("playerCurrentHP");
		player.playerMaxHP = PlayerPrefs.GetInt("playerMaxHP");
		player.playerCurrentMP = PlayerPrefs.GetInt("playerCurrentMP");
		player.playerMaxMP = PlayerPrefs.GetInt("playerMaxMP");
		player.playerSkillPoint = PlayerPrefs.GetInt("playerSkillPoint");
		player.playerStatPoint = PlayerPrefs.GetInt("playerStatPoint");
		player.playerAbilityPoint = PlayerPrefs.GetInt("playerAbilityPoint");
		player.strengthStat = PlayerPrefs.GetInt("strengthStat");
		player.dexterityStat = PlayerPrefs.GetInt("dexterityStat");
		player.vitalityStat = PlayerPrefs.GetInt("vitalityStat");
		player.magicStat = PlayerPrefs.GetInt("magicStat");
		player.totalGold = PlayerPrefs.GetInt("totalGold");
		
		// The skills are plain integers. DropHandler, for instance, adds luckSkill * 5 to every
		// gold drop, so a stored luckSkill of 3 turns a 10-gold drop into 25.
		player.swordSkill = PlayerPrefs.GetInt("swordSkill");
		player.axeSkill = PlayerPrefs.GetInt("axeSkill");
		player.hammerSkill = PlayerPrefs.GetInt("hammerSkill");
		player.attackMagicSkill = PlayerPrefs.GetInt("attackMagicSkill");
		player.defenseMagicSkill = PlayerPrefs.GetInt("defenseMagicSkill");
		player.luckSkill = PlayerPrefs.GetInt("luckSkill");
		player.barterSkill = PlayerPrefs.GetInt("barterSkill");
		player.bowSkill = PlayerPrefs.GetInt("bowSkill");
		player.learningSkill = PlayerPrefs.GetInt("learningSkill");
		player.critStrikeSkill = PlayerPrefs.GetInt("critStrikeSkill");
		
		// Each ability has its own integer key. A new ability needs a matching line both here and
		// in SaveGame, or it comes back as 0 on the next load.
		player.igniteAbility = PlayerPrefs.GetInt("igniteAbility");
		player.waterStrikeAbility = PlayerPrefs.GetInt("waterStrikeAbility");
		player.hurlRockAbility = PlayerPrefs.GetInt("hurlRockAbility");
		player.waterShieldAbility = PlayerPrefs.GetInt("waterShieldAbility");
		player.fireballAbility = PlayerPrefs.GetInt("fireballAbility");
		player.iceShardAbility = PlayerPrefs.GetInt("iceShardAbility");
		player.tangleAbility = PlayerPrefs.GetInt("tangleAbility");
		player.earthShieldAbility = PlayerPrefs.GetInt("earthShieldAbility");
		player.fireStrikeAbility = PlayerPrefs.GetInt("fireStrikeAbility");
		player.hailAbility = PlayerPrefs.GetInt("hailAbility");
		player.spikesAbility = PlayerPrefs.GetInt("spikesAbility");
		player.fireShieldAbility = PlayerPrefs.GetInt("fireShieldAbility");
		player.magmaWaveAbility = PlayerPrefs.GetInt("magmaWaveAbility");
		player.tsunamiAbility = PlayerPrefs.GetInt("tsunamiAbility");
		player.earthquakeAbility = PlayerPrefs.GetInt("earthquakeAbility");
		player.protectAbility = PlayerPrefs.GetInt("protectAbility");
		
		player.itemHotkey = PlayerPrefs.GetInt("itemHotkey");
		player.spellHotkey = PlayerPrefs.GetInt("spellHotkey");
		
		player.questData = PlayerPrefs.GetString("questData");
		
		// Potion counts are kept under their own integer keys, separate from the playerItems
		// string.
		player.healthPots = PlayerPrefs.GetInt("healthPots");
		player.manaPots = PlayerPrefs.GetInt("manaPots");
		
		// The three storage strings are separate keys, and each comes back as an empty string if
		// it was never saved.
		player.storage1 = PlayerPrefs.GetString("storage1");
		player.storage2 = PlayerPrefs.GetString("storage2");
		player.storage3 = PlayerPrefs.GetString("storage3");
		
        
		}
	/// <summary>
	/// Writes the Player fields to PlayerPrefs. DescendDungeon calls this right after raising
	/// CurrentDungeonLevel by one, so the deeper level is the one stored. Key names here must match
	/// the ones Awake reads, because a misspelled key silently loads as 0 or an empty string.
	/// </summary>
	public void SaveGame() {
		
		PlayerPrefs.SetString("playerName", player.playerName);
		PlayerPrefs.SetString("playerItems", player.playerItems);
		PlayerPrefs.SetString("playerEquipped", player.playerEquipped);
		PlayerPrefs.SetInt("CurrentDungeonLevel", player.CurrentDungeonLevel);
		PlayerPrefs.SetInt("playerLevel", player.playerLevel);
		PlayerPrefs.SetInt("playerXP", player.playerXP);
		PlayerPrefs.SetInt("playerCurrentHP", player.playerCurrentHP);
		PlayerPrefs.SetInt("playerMaxHP", player.playerMaxHP);
		PlayerPrefs.SetInt("playerCurrentMP", player.playerCurrentMP);
		PlayerPrefs.SetInt("playerMaxMP", player.playerMaxMP);
		PlayerPrefs.SetInt("playerSkillPoint", player.playerSkillPoint);
		PlayerPrefs.SetInt("playerStatPoint", player.playerStatPoint);
		PlayerPrefs.SetInt("playerAbilityPoint", player.playerAbilityPoint);
		PlayerPrefs.SetInt("strengthStat", player.strengthStat);
		PlayerPrefs.SetInt("dexterityStat", player.dexterityStat);
		PlayerPrefs.SetInt("vitalityStat", player.vitalityStat);
		PlayerPrefs.SetInt("magicStat", player.magicStat);
		PlayerPrefs.SetInt("totalGold", player.totalGold);
		
		PlayerPrefs.SetInt("swordSkill", player.swordSkill);
		PlayerPrefs.SetInt("axeSkill", player.axeSkill);
		PlayerPrefs.SetInt("hammerSkill", player.hammerSkill);
		PlayerPrefs.SetInt("attackMagicSkill", player.attackMagicSkill);
		PlayerPrefs.SetInt("defenseMagicSkill", player.defenseMagicSkill);
		PlayerPrefs.SetInt("luckSkill", player.luckSkill);
		PlayerPrefs.SetInt("barterSkill", player.barterSkill);
		PlayerPrefs.SetInt("bowSkill", player.bowSkill);
		PlayerPrefs.SetInt("learningSkill", player.learningSkill);
		PlayerPrefs.SetInt("critStrikeSkill", player.critStrikeSkill);
		
		PlayerPrefs.SetInt("igniteAbility", player.igniteAbility);
		PlayerPrefs.SetInt("waterStrikeAbility", player.waterStrikeAbility);
		PlayerPrefs.SetInt("hurlRockAbility", player.hurlRockAbility);
		PlayerPrefs.SetInt("waterShieldAbility", player.waterShieldAbility);
		PlayerPrefs.SetInt("fireballAbility", player.fireballAbility);
		PlayerPrefs.SetInt("iceShardAbility", player.iceShardAbility);
		PlayerPrefs.SetInt("tangleAbility", player.tangleAbility);
		PlayerPrefs.SetInt("earthShieldAbility", player.earthShieldAbility);
		PlayerPrefs.SetInt("fireStrikeAbility", player.fireStrikeAbility);
		PlayerPrefs.SetInt("hailAbility", player.hailAbility);
		PlayerPrefs.SetInt("spikesAbility", player.spikesAbility);
		PlayerPrefs.SetInt("fireShieldAbility", player.fireShieldAbility);
		PlayerPrefs.SetInt("magmaWaveAbility", player.magmaWaveAbility);
		PlayerPrefs.SetInt("tsunamiAbility", player.tsunamiAbility);
		PlayerPrefs.SetInt("earthquakeAbility", player.earthquakeAbility);
		PlayerPrefs.SetInt("protectAbility", player.protectAbility);
		
		PlayerPrefs.SetInt("itemHotkey", player.itemHotkey);
		PlayerPrefs.SetInt("spellHotkey", player.spellHotkey);
		
		PlayerPrefs.SetString("questData", player.questData);
		
		PlayerPrefs.SetInt("healthPots", player.healthPots);
		PlayerPrefs.SetInt("manaPots", player.manaPots);
		
		PlayerPrefs.SetString("storage1", player.storage1);
		PlayerPrefs.SetString("storage2", player.storage2);
		PlayerPrefs.SetString("storage3", player.storage3);
		
		// PlayerPrefs holds the Set values in memory until Save writes them out, so without this
		// call a crash before a normal quit could lose the save.
		PlayerPrefs.Save();
		
		//some debug to show that it saved
		Debug.Log("Game Saved!");
	}
}
