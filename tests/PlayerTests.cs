/*
 * Tests the Player's rules for gold, XP, health, items and the bag limit, and checks that a save
 * followed by a load restores every public int and string field.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class PlayerTests
	{
		[Fact]
		public void SavingAndLoadingRoundTripsEveryField()
		{
			Play play = Play.NewHero();
			Player p = play.Player;
			int n = 0;
			foreach (FieldInfo f in typeof(Player).GetFields())
			{
				// These three fields are left unchanged in the round trip and are skipped again in
				// the comparison below.
				if (f.Name == "playerConfig" || f.Name == "DungeonData" || f.Name == "inDungeon") continue;
				// Each int or string field gets a distinct value, so a field that is loaded into
				// the wrong place shows up as a mismatch.
				if (f.FieldType == typeof(int)) f.SetValue(p, ++n);
				if (f.FieldType == typeof(string)) f.SetValue(p, "v" + ++n);
			}
			play.Find<Destiny>("Destiny").SaveGame();
			Player loaded = new Play(2, play.Prefs).Player;
			foreach (FieldInfo f in typeof(Player).GetFields())
				if ((f.FieldType == typeof(int) || f.FieldType == typeof(string)) && f.Name != "playerConfig" && f.Name != "DungeonData" && f.Name != "inDungeon")
					Assert.True(Equals(f.GetValue(p), f.GetValue(loaded)), f.Name);
			// More than 45 fields must have been set, so the reflection really went over the
			// hero's data.
			Assert.True(n > 45);
		}

		[Fact]
		public void GoldXpHealthAndItemsFollowTheRules()
		{
			Player p = Play.NewHero().Player;
			p.AddGold(100);
			// From 250 plus 100 gold, taking 1000 leaves 0 rather than a negative total.
			p.DeductGold(1000);
			Assert.Equal(0, p.totalGold);
			p.AddXP(847);
			Assert.Equal(2, p.playerLevel);
			Assert.Equal(5, p.playerStatPoint);
			p.AddHealth(100000);
			Assert.Equal(p.playerMaxHP, p.playerCurrentHP);
			p.DeductHealth(p.playerMaxHP + 10);
			Assert.True(p.isDead);
			// Damage is not clamped: 10 more than max HP leaves -10 and a dead hero.
			Assert.Equal(-10, p.playerCurrentHP);

			p.AddItem("Health Potion,113,8,200,0,2,6,0");
			p.AddHealth(1);
			// Using one potion from a stack of 2 lowers the count field to 1 and keeps the item in
			// bag slot 2.
			p.Use(2);
			Assert.Equal("Health Potion,113,8,200,0,1,6,0", p.playerItems.Split('|')[2]);
			p.Use(1);
			Assert.Equal("Pirate Hat of Pillaging,55,1,0,0,1,17:10,1", p.playerEquipped.Split('|')[1]);
			Assert.Equal(10, p.luckSkill);
			Assert.Equal(2, p.playerItems.Split('|').Length);
			p.Unequip(1);
			Assert.Equal("", p.playerEquipped.Split('|')[1]);
			Assert.Equal(0, p.luckSkill);
			// Unequipping puts the hat back at the end of the bag and removes its luck bonus.
			Assert.EndsWith("Pirate Hat of Pillaging,55,1,0,0,1,17:10,1", p.playerItems);
		}

		[Fact]
		public void OneXpGainCanClimbSeveralLevels()
		{
			Player p = Play.NewHero().Player;
			p.AddXP(2400);
			// 2400 XP takes a new hero from level 1 to 4, which is three levels at 5 stat points
			// and 2 skill points each: 15 and 6.
			Assert.Equal(4, p.playerLevel);
			Assert.Equal(15, p.playerStatPoint);
			Assert.Equal(6, p.playerSkillPoint);
		}

		[Fact]
		public void AFullBagTakesNoMoreItems()
		{
			Player p = Play.NewHero().Player;
			for (int i = 0; i < 20; i++) p.AddItem("Rock,1,8,1,0,1,0,0");
			// The bag stops at 16 items: the 2 starter items plus 14 of the 20 rocks.
			Assert.Equal(16, p.playerItems.Split('|').Length);
		}
	}
}
