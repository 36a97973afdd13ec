/*
 * Plays the generated fetch and kill quests from Billy and David through the dungeon and back to
 * town, along with the boss on floor 75 and Rey's reward. The hero's quest log is a '|'-separated
 * list with ';'-separated fields; tests read field 1 as the gold paid, 2 as the XP, 3 as the type,
 * 4 as the floor, 5 as the item, 6 as the target mob, 7 as the text the log shows and 9 as the
 * done flag. A new hero already has one entry at index 0, so a quest that is taken lands at index
 * 1. The Floor, Kill and BackToTown helpers chain a quest from town through the dungeon and back.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class QuestTests
	{
		/// <summary>A hero in town who has taken a generated quest of that type (0 fetch, 1 kill)
		/// from Billy or David.</summary>
		static Play Accept(Play play, string giver, string type)
		{
			NPCHandler town = play.Find<NPCHandler>("NPCHandler");
			QuestGenerator qg = play.Find<QuestGenerator>("QuestGen");
			string quest;
			// Generates until field 3 matches the wanted type; this loops forever if the generator
			// never produces that type.
			do quest = qg.Generate(); while (quest.Split(';')[3] != type);
			// The quest is placed on the giver's NPC field before talking, so the offer shows that
			// quest.
			if (giver == "Billy") town.crystalQuest = quest; else town.davidQuest = quest;
			// The first tap walks the hero over, the wait lets the walk finish, and the second tap
			// opens the talk.
			return play.Do("tap " + giver, "wait 4", "tap " + giver, "click Accept", "key Escape");
		}

		/// <summary>
		/// Returns the fields of quest entry i; an index past the end of the log throws.
		/// </summary>
		static string[] Quest(Player p, int i) { return p.questData.Split('|')[i].Split(';'); }

		/// <summary>Saves, then starts the dungeon on that floor as the loading screen would.</summary>
		static Play Floor(Play play, int floor)
		{
			play.Player.CurrentDungeonLevel = floor;
			play.Find<Destiny>("Destiny").SaveGame();
			// Starts the dungeon level from the saved floor and answers the prompt it opens with
			// No.
			return new Play(5, play.Prefs).Do("click No");
		}

		static Play Kill(Play play, string name)
		{
			play.Do("wait 2");
			// Setting health to 0 kills the mob, and the three-second wait lets the death and its
			// quest effects play out.
			GameObject.Find(name).GetComponent<NPCHandler>().Health = 0;
			return play.Do("wait 3");
		}

		static Play BackToTown(Play play)
		{
			play.Do("click [MenuIcon]", "click Go to Town");
			// The town can open a rating prompt on arrival; it is dismissed here so that later
			// taps reach the town.
			return play.Screen.Contains("Maybe later") ? play.Do("click Maybe later") : play;
		}

		[Fact]
		public void AKillQuestIsDoneOnItsFloorAndPaidByItsGiver()
		{
			Play town = Accept(Play.InTown(), "Billy", "1");
			string[] q = Quest(town.Player, 1);
			Play dungeon = Floor(town, int.Parse(q[4]));
			Assert.NotNull(GameObject.Find(q[6]));
			Kill(dungeon, q[6]);
			// Killing the quest's target on its floor sets the done flag to 1.
			Assert.Equal("1", Quest(dungeon.Player, 1)[9]);
			BackToTown(dungeon);
			Player p = dungeon.Player;
			int gold = p.totalGold, xp = p.playerXP;
			dungeon.Do("tap Billy", "wait 4", "tap Billy");
			Assert.Contains("Gold: " + q[1], dungeon.Screen);
			dungeon.Do("click Complete Quest");
			Assert.Equal(gold + int.Parse(q[1]), p.totalGold);
			Assert.Equal(xp + int.Parse(q[2]), p.playerXP);
			// Completing the quest removes it from the log, leaving only the hero's first entry.
			Assert.Single(p.questData.Split('|'));
		}

		[Fact]
		public void AFetchQuestIsHandedInWithItsItem()
		{
			Play town = Accept(Play.InTown(), "David", "0");
			string[] q = Quest(town.Player, 1);
			Play dungeon = Kill(Floor(town, int.Parse(q[4])), q[6]);
			dungeon.Do("tap ItemDrop(Clone)", "wait 7", "click " + q[5]);
			Assert.Contains(q[5] + ",", dungeon.Player.playerItems);
			// Quest items show icon 114 when their name contains Ring and 115 otherwise.
			BackToTown(dungeon).Do("click [InvIcon]", "click [itemIcons" + (q[5].Contains("Ring") ? "114" : "115") + "]");
			Assert.Contains("Quest Item", dungeon.Screen);
			Assert.DoesNotContain("ERROR", dungeon.Screen);
			Player p = dungeon.Player;
			int gold = p.totalGold;
			// Adds a second copy of the quest item and then a rock, to check how many copies a
			// hand-in takes.
			p.AddItem(p.playerItems.Split('|').First(i => i.StartsWith(q[5] + ",")));
			p.AddItem("Rock,1,8,1,0,1,0,0");
			dungeon.Do("key Escape", "tap David", "wait 4", "tap David", "click Complete Quest");
			Assert.Equal(gold + int.Parse(q[1]), p.totalGold);
			// No copy of the quest item is left after the hand-in, while the rock that was added
			// last stays at the end of the bag.
			Assert.DoesNotContain(q[5], p.playerItems);
			Assert.EndsWith("Rock,1,8,1,0,1,0,0", p.playerItems);
		}

		[Fact]
		public void TheMainQuestBossWaitsOnFloor75AndHitsThePlayer()
		{
			Play play = Floor(Play.InTown(), 75);
			GameObject boss = GameObject.Find("Tyler the Creator");
			Assert.True(boss.GetComponent<NPCHandler>().isBoss);
			foreach (GameObject mob in GameObject.FindGameObjectsWithTag("ENEMY"))
				if (mob != boss) UnityEngine.Object.Destroy(mob);
			Player p = play.Player;
			int hp = p.playerCurrentHP;
			play.Do("wait 2");
			for (int i = 0; i < 12 && p.playerCurrentHP == hp; i++) play.Do("tap Tyler the Creator", "wait 1");
			Assert.True(p.playerCurrentHP < hp);
		}

		[Fact]
		public void EachGiverPaysAndRemovesOnlyItsOwnQuest()
		{
			Play play = Accept(Accept(Play.InTown(), "Billy", "0"), "David", "1");
			Player p = play.Player;
			string[] billy = Quest(p, 1), david = Quest(p, 2);
			billy[9] = "1";
			// The log is rebuilt with Billy's entry marked done and David's entry unchanged.
			p.questData = string.Join("|", p.questData.Split('|')[0], string.Join(";", billy), string.Join(";", david));
			p.AddItem(billy[5] + ",115,9,0,0,1,100:20,0");
			int gold = p.totalGold;
			play.Do("tap Billy", "wait 1", "tap Billy", "click Complete Quest");
			Assert.Equal(gold + int.Parse(billy[1]), p.totalGold);
			// Only Billy's entry leaves the log, and David's moves up to index 1, as its matching
			// field 7 shows.
			Assert.Equal(2, p.questData.Split('|').Length);
			Assert.Equal(david[7], Quest(p, 1)[7]);
			play.Do("tap David", "wait 2", "tap David");
			Assert.Contains("Come back when you're finished", play.Screen);
			david[9] = "1";
			// David's entry is now done, and only it follows the first entry.
			p.questData = p.questData.Split('|')[0] + "|" + string.Join(";", david);
			play.Do("key Escape", "wait 1", "tap David");
			Assert.Contains("Complete Quest", play.Screen);
		}

		[Fact]
		public void AQuestIsCompletedAfterAnEarlierOneWasAbandoned()
		{
			Play play = Accept(Accept(Play.InTown(), "Billy", "0"), "David", "1");
			Player p = play.Player;
			string[] billy = Quest(p, 1), david = Quest(p, 2);
			// Both quests now share a floor, so both targets spawn on the same visit.
			david[4] = billy[4];
			p.questData = string.Join("|", p.questData.Split('|')[0], string.Join(";", billy), string.Join(";", david));
			Play dungeon = Floor(play, int.Parse(billy[4]));
			// Opens the quest log in the spell window and abandons the third listed entry, Billy's
			// quest.
			dungeon.Do("click [SpellIcon]", "pick 1 1", "click 3", "click Abandon Quest");
			Assert.DoesNotContain("Abandon Quest", dungeon.Screen);
			Kill(dungeon.Do("key Escape"), billy[6]);
			// With Billy's quest gone, killing his target marks nothing, and David's quest is now
			// at index 1.
			Assert.Equal("0", Quest(dungeon.Player, 1)[9]);
			Assert.DoesNotContain("Quest item dropped!", dungeon.Screen);
			Kill(dungeon, david[6]);
			Assert.Equal("1", Quest(dungeon.Player, 1)[9]);
			Assert.DoesNotContain("ERROR", dungeon.Screen);
		}

		[Fact]
		public void AQuestTakenIntoAnEmptyLogStillLetsTheFloorSpawn()
		{
			Play play = Play.InTown();
			play.Player.questData = "";
			Accept(play, "Billy", "1");
			// Taking a quest into an empty log must not leave a leading separator, so the new
			// quest is entry 0.
			Assert.False(play.Player.questData.StartsWith("|"));
			string[] q = Quest(play.Player, 0);
			Play dungeon = Floor(play, int.Parse(q[4]));
			Assert.NotNull(GameObject.Find(q[6]));
			Assert.DoesNotContain("ERROR", dungeon.Screen);
			dungeon.Do("click [SpellIcon]", "pick 1 1");
			Assert.Contains(q[7], dungeon.Screen);
		}

		[Fact]
		public void ReysRingIsABagItemOfEightFields()
		{
			Play play = Play.InTown();
			Player p = play.Player;
			// Marks Rey's entry done by changing its flag field from 0 to 1.
			p.questData = p.questData.Replace(";2;0;0", ";2;1;0");
			play.Do("tap Rey", "wait 4", "tap Rey", "click Complete Quest", "click [InvIcon]", "click [itemIcons21]");
			// The ring that Rey gives must have the eight comma fields of a bag item.
			Assert.Equal(8, p.playerItems.Split('|').Last().Split(',').Length);
			Assert.Contains("Ring of Secrets", play.Screen);
			Assert.DoesNotContain("ERROR", play.Screen);
		}

		[Fact]
		public void LeavingAFloorLeavesItsQuestOpen()
		{
			Play town = Accept(Play.InTown(), "Billy", "0");
			string[] q = Quest(town.Player, 1);
			Play dungeon = BackToTown(Floor(town, int.Parse(q[4])));
			Assert.Equal(4, dungeon.Level);
			Assert.Equal("0", Quest(dungeon.Player, 1)[9]);
			Assert.DoesNotContain(q[5], dungeon.Player.playerItems);
		}
	}
}
