/*
 * Checks combat, spawning, loot, stairs, portals and death on the dungeon level (5) by starting it
 * from a save as the loading screen would. OnFloor makes the save and reloads; Target renames the
 * nearest mob to "Target" so that tap commands can address it, and Hit builds on Target to measure
 * a single blow. Many tests loop over waits or taps with a cap, stopping early once the awaited
 * effect shows, so that timing and the seeded randomness need not line up exactly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class DungeonTests
	{
		/// <summary>A new hero on a dungeon floor, as the loading screen leaves it.</summary>
		static Play OnFloor(int floor = 1)
		{
			Play town = Play.InTown();
			town.Player.CurrentDungeonLevel = floor;
			// The floor only takes effect through the save file, which the new Play created here
			// reads on start.
			town.Find<Destiny>("Destiny").SaveGame();
			return new Play(5, town.Prefs).Do("wait 2");
		}

		/// <summary>The nearest enemy, renamed so that a tap finds it.</summary>
		static NPCHandler Target(Play play)
		{
			// Ordering by distance from the hero and taking the first element throws if the floor
			// has no mobs tagged ENEMY.
			GameObject mob = GameObject.FindGameObjectsWithTag("ENEMY").OrderBy(m => Vector3.Distance(m.transform.position, play.Position("Player"))).First();
			mob.name = "Target";
			return mob.GetComponent<NPCHandler>();
		}

		/// <summary>The damage of one attack, with that item in the weapon slot (none for bare
		/// hands), on a still mob two units in front of the hero.</summary>
		static int Hit(Play play, string weapon)
		{
			string[] equipped = play.Player.playerEquipped.Split('|');
			// Equipment is a '|'-separated list and slot 7 is the weapon; an empty string leaves
			// the hero bare-handed.
			equipped[7] = weapon;
			play.Player.playerEquipped = string.Join("|", equipped);
			NPCHandler mob = Target(play);
			// With its AI off the mob neither moves nor strikes back, so the fixed position two
			// units away holds for the tap.
			mob.GetComponent<AI>().enabled = false;
			mob.transform.position = play.Position("Player") + new Vector3(0, 0, 2);
			mob.Health = mob.MaxHealth = 1000;
			play.Do("wait 1", "tap Target", "wait 1");
			// Health is set to 1000 beforehand, so whatever is missing from 1000 is the damage of
			// that one tap.
			return 1000 - mob.Health;
		}

		[Fact]
		public void AFloorSpawnsMobsWithItsStats()
		{
			OnFloor(8);
			GameObject[] mobs = GameObject.FindGameObjectsWithTag("ENEMY");
			Assert.NotEmpty(mobs);
			foreach (GameObject mob in mobs)
			{
				NPCHandler nh = mob.GetComponent<NPCHandler>();
				// On floor 8 every mob must have max health equal to 20 times its Vital, e.g.
				// Vital 3 gives 60.
				Assert.Equal(nh.Vital * 20, nh.MaxHealth);
				Assert.True(nh.Vital >= 2, mob.name);
			}
		}

		[Fact]
		public void AMobChasesAndHitsThePlayer()
		{
			Play play = OnFloor();
			Player p = play.Player;
			play.Do("tap SpawnPoint2");
			// Waits at most 20 half-second steps, about 10 seconds, for a mob to land its first
			// hit.
			for (int i = 0; i < 20 && p.playerCurrentHP == p.playerMaxHP; i++) play.Do("wait 0.5");
			Assert.True(p.playerCurrentHP < p.playerMaxHP);
			Assert.Contains(GameObject.FindGameObjectsWithTag("ENEMY"), m => m.GetComponent<AI>().state == AI.AIState.Attackin || m.GetComponent<AI>().state == AI.AIState.Chasin);
			// Brings the hero to exactly 0 HP; the hero's HP must then stay the same over the next
			// 5 seconds, so mobs stop dealing damage to a dead hero.
			p.DeductHealth(p.playerCurrentHP);
			play.Do("wait 1");
			int hp = p.playerCurrentHP;
			play.Do("wait 5");
			Assert.Equal(hp, p.playerCurrentHP);
		}

		[Fact]
		public void ThePlayerKillsAMobForXp()
		{
			Play play = OnFloor();
			NPCHandler mob = Target(play);
			for (int i = 0; i < 30 && play.Player.playerXP == 0; i++) play.Do("tap Target", "wait 0.5");
			// A new hero starts with 0 XP, so the first kill's XP must equal that mob's XPAmt.
			Assert.Equal(mob.XPAmt, play.Player.playerXP);
			Assert.False(mob.alive);
			play.Do("wait 2");
			Assert.Null(GameObject.Find("Target"));
		}

		[Fact]
		public void ASpellCostsManaAndHurtsItsTarget()
		{
			Play play = OnFloor();
			NPCHandler mob = Target(play);
			Player p = play.Player;
			play.Do("tap Target");
			int health = mob.Health, mana = p.playerCurrentMP;
			play.Do("tap spellCast");
			// One cast costs 10 mana and deals 42 damage; the second cast with 0 mana must change
			// neither value.
			Assert.Equal(health - 42, mob.Health);
			Assert.Equal(mana - 10, p.playerCurrentMP);
			p.playerCurrentMP = 0;
			play.Do("tap Target", "tap spellCast");
			Assert.Equal(health - 42, mob.Health);
			Assert.Equal(0, p.playerCurrentMP);
		}

		[Fact]
		public void WeaponSkillsCountForTheWeaponHeldAndBareHandsPunch()
		{
			Play play = OnFloor();
			Player p = play.Player;
			p.axeSkill = 2;
			p.bowSkill = 2;
			// Expected damage is the weapon's base plus 2 per skill point plus a stat: the axe
			// with axeSkill 2 is 10 + 4 + strength, and the bow is 7 + 4 + dexterity.
			Assert.Equal(10 + 2 * 2 + p.strengthStat, Hit(play, "Steel Waraxe,1,7,100,0,1,0:10,0"));
			Assert.Equal(7 + 2 * 2 + p.dexterityStat, Hit(play, "Wooden Bow,27,7,35,0,1,0:7,0"));
			// Bare hands get a flat 5 plus strength, with no skill bonus.
			Assert.Equal(5 + p.strengthStat, Hit(play, ""));
		}

		[Fact]
		public void AnAttackOutOfRangeDoesNothing()
		{
			Play play = OnFloor();
			NPCHandler mob = Target(play);
			int health = mob.Health;
			// The nearest mob must start more than 3 units away for this tap to count as out of
			// range.
			Assert.True(Vector3.Distance(play.Position("Target"), play.Position("Player")) > 3);
			play.Do("tap Target");
			Assert.Equal(health, mob.Health);
		}

		[Fact]
		public void DroppedGoldIsPickedUp()
		{
			Play play = OnFloor();
			Player p = play.Player;
			int gold = p.totalGold;
			for (int kill = 0; kill < 6 && p.totalGold == gold; kill++)
			{
				Target(play);
				// A target is finished once its object is gone; up to six kills are tried because
				// a mob may drop no gold.
				for (int i = 0; i < 30 && GameObject.Find("Target") != null && p.totalGold == gold; i++)
					play.Do("tap Target", "wait 0.5");
				play.Do("wait 1");
			}
			Assert.True(p.totalGold > gold);
		}

		[Fact]
		public void AChestOpensOnce()
		{
			Play play = OnFloor();
			Player p = play.Player;
			play.Do("tap Chest0", "wait 3", "tap Chest0");
			Assert.True(play.Find<LootableObject>("Chest0").isOpen);
			Assert.Contains("anim Chest0:Open", play.Screen);
			int gold = p.totalGold, hp = p.playerCurrentHP, drops = GameObject.FindObjectsOfType(typeof(DroppedItem)).Length;
			play.Do("tap Chest0");
			Assert.DoesNotContain("anim Chest0:Open", play.Screen);
			Assert.Equal(drops, GameObject.FindObjectsOfType(typeof(DroppedItem)).Length);
			// A second tap on an open chest must give no gold and no new drops; HP may only stay
			// the same or fall.
			Assert.True(p.totalGold == gold && p.playerCurrentHP <= hp);
		}

		[Fact]
		public void TheStairsGoDownAndUpAndSave()
		{
			Play play = OnFloor();
			Assert.DoesNotContain("staircase leading down", play.Screen);
			play.Do("tap SpawnPoint3", "wait 6", "tap StairsDown", "wait 6");
			Assert.Contains("staircase leading down", play.Screen);
			// The stairs prompt pauses the game by setting the time scale to 0 until it is
			// answered.
			Assert.Equal(0f, Time.timeScale);
			play.Do("click Yes");
			// Going down reloads the same dungeon level, so only the floor number and its saved
			// value change.
			Assert.Equal(5, play.Level);
			Assert.Equal(2, play.Player.CurrentDungeonLevel);
			Assert.Equal(2, PlayerPrefs.GetInt("CurrentDungeonLevel"));
			play.Do("tap StairsUp", "wait 3", "click Yes");
			Assert.Equal(1, play.Player.CurrentDungeonLevel);
			play.Do("tap StairsUp", "wait 3", "click Yes");
			// Climbing the stairs from floor 1 leaves the dungeon for the town level, 4.
			Assert.Equal(4, play.Level);
		}

		[Fact]
		public void TheTownPortalReturnsToTheDungeon()
		{
			Play play = Play.InTown().Do("tap Portal", "wait 3");
			Assert.Contains("You approach the dungeon portal", play.Screen);
			play.Do("click Enter the Dungeon");
			Assert.Equal(5, play.Level);
		}

		[Fact]
		public void DeathReturnsToTownWithTheLossesSaved()
		{
			Play play = OnFloor();
			Player p = play.Player;
			p.totalGold = 800;
			p.playerXP = 160;
			p.DeductHealth(100000);
			play.Do("wait 0.5");
			Assert.Contains("Your hero has perished.", play.Screen);
			play.Do("click Return to Town");
			Assert.Equal(4, play.Level);
			// Dying costs 100 gold and 10 XP here (800 becomes 700 and 160 becomes 150), and those
			// values are saved before the town loads.
			Assert.Equal(700, PlayerPrefs.GetInt("totalGold"));
			Assert.Equal(150, PlayerPrefs.GetInt("playerXP"));
			Assert.Equal(play.Player.playerMaxHP / 2, play.Player.playerCurrentHP);
		}

		[Fact]
		public void ARespawnedCasterGetsTheFloorsStats()
		{
			Play play = OnFloor(8);
			MobSpawner ms = play.Find<MobSpawner>("MobSpawner");
			NPCHandler caster = null;
			for (int i = 0; i < 40 && caster == null; i++)
			{
				ms.Respawn();
				// The search looks for a non-boss caster whose Magic is still 1, meaning its floor
				// stats have not yet been applied.
				caster = GameObject.FindObjectsOfType(typeof(NPCHandler)).Cast<NPCHandler>().FirstOrDefault(n => n.mobID == 2 && !n.isBoss && n.Magic == 1);
			}
			Assert.Equal("Pyromage", caster.name);
			play.Do("wait 0.1");
			// One short wait later, the same mob must carry floor 8 stats, with Magic at least 20.
			Assert.True(caster.Magic >= 20);
		}
	}
}
