/*
 * Plays a new hero in town through the bag, the character sheet, spells, walking by tap or
 * joystick, the shops, the secret door and the dungeon door, mostly by clicks and taps on screen.
 * The developer console sets up items, XP and gold where the flow needs them, and the results are
 * read back from the hero's fields and the screen.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class TownTests
	{
		[Fact]
		public void TheBagUsesEquipsUnequipsAndDrops()
		{
			Play play = Play.InTown().Console("additem Health_Potion,113,8,200,0,1,6,0");
			Player p = play.Player;
			// HP is set low so that using the potion visibly raises it to the maximum.
			p.playerCurrentHP = 10;
			play.Do("click [InvIcon]", "click [itemIcons113]");
			Assert.Contains("\"Health: 500\\n\"", play.Screen);
			play.Do("click Use");
			Assert.Equal(p.playerMaxHP, p.playerCurrentHP);
			play.Do("click [itemIcons55]", "click Equip");
			Assert.StartsWith("Pirate Hat of Pillaging", p.playerEquipped.Split('|')[1]);
			Assert.Equal(10, p.luckSkill);
			// Picker 1 switches between the bag (0) and the equipped items (1).
			play.Do("pick 1 1", "click [itemIcons55]", "click Unequip");
			Assert.Equal("", p.playerEquipped.Split('|')[1]);
			play.Do("pick 1 0", "click [itemIcons55]", "click Drop");
			// After the hat is dropped, only the starter axe is left in the bag.
			Assert.Equal("Steel Waraxe,1,7,100,0,1,0:10,0", p.playerItems);
			Assert.DoesNotContain("Pirate Hat", play.Screen);
			Assert.DoesNotContain("\"Drop\"", play.Screen);
		}

		[Fact]
		public void AStatPointIsSpentOnTheCharacterSheet()
		{
			// 900 XP takes a new hero to level 2 and gives it 5 stat points.
			Play play = Play.InTown().Console("exp 900").Do("click [CharIcon]");
			Assert.Contains("Stat Points: 5", play.Screen);
			play.Do("click Add Point");
			// Strength goes from 10 to 11 for the one point spent.
			Assert.Equal(11, play.Player.strengthStat);
			Assert.Contains("Stat Points: 4", play.Screen);
		}

		[Fact]
		public void AnEquippedSpellIsKeptThroughASaveAndCastInBothModes()
		{
			Play play = Play.InTown().Do("click [SpellIcon]", "click [spellIcons2]", "click Equip", "key Escape", "click [MenuIcon]", "click Save Game");
			Assert.Equal(2, play.Find<TapControl>("Player").activeSpell);
			Play again = new Play(4, play.Prefs);
			Assert.Equal(2, again.Find<TapControl>("Player").activeSpell);
			// The tap and joystick controls each hold their own activeSpell, and both must get the
			// saved spell back.
			Assert.Equal(2, again.Find<CameraRelativeControl>("Player").activeSpell);
		}

		[Fact]
		public void TappingTheGroundWalksTheHeroThere()
		{
			Play play = Play.InTown().Do("tap Damian", "wait 3");
			Assert.True(Vector3.Distance(play.Position("Player"), play.Position("Damian")) < 1.5f);
			// Walking keeps the hero on the ground plane, at a height of 0.
			Assert.Equal(0f, play.Position("Player").y);
		}

		[Fact]
		public void TheHeldJoystickWalksTheHero()
		{
			Play play = Play.InTown().Do("click [MenuIcon]", "click Options", "click Use Joystick Controls?", "key Escape");
			Assert.Equal(1, PlayerPrefs.GetInt("controlOption"));
			// The joystick is held at (1, 0) for 50 steps, which must carry the hero more than 4
			// units along z.
			play.Do("hold Joystick 1 0 50");
			Assert.True(play.Position("Player").z > 4);
			Assert.Contains("anim Body0:walk1", play.Screen);
			// A tap on the joystick makes the next hold run instead of walk.
			play.Do("tap Joystick", "hold Joystick 1 0 50");
			Assert.Contains("anim Body0:run", play.Screen);
		}

		[Fact]
		public void ADoubleTapRunsAndASingleTapWalks()
		{
			Play play = Play.InTown().Do("tap Luke");
			Assert.Contains("anim Body0:walk1", play.Screen);
			play.Do("tap Luke");
			Assert.Contains("anim Body0:run", play.Screen);
			play.Player.DeductHealth(play.Player.playerCurrentHP);
			play.Do("wait 0.1", "wait 1");
			// Once the hero is dead, no footstep sound must follow.
			Assert.DoesNotContain("steps", play.Screen);
		}

		[Fact]
		public void DamianSellsAnItemAndBuysItBack()
		{
			Play play = Play.InTown().Console("gold 100000").Do("tap Damian", "wait 3", "tap Damian", "click Yes Please!");
			Player p = play.Player;
			NPCHandler damian = play.Find<NPCHandler>("NPCHandler");
			string first = damian.damianItems.Split('|')[0];
			int price = int.Parse(first.Split(',')[3]);
			play.Do("click 6", "click Buy");
			// 100000 from the console plus the 250 starting gold gives 100250, and buying costs
			// field 3 of the first stock item.
			Assert.Equal(100250 - price, p.totalGold);
			Assert.Equal(first, p.playerItems.Split('|')[2]);
			play.Do("pick 5 1", "click 8", "click Sell");
			// Selling the bought item brings the bag back to its 2 starter items and pays some
			// gold.
			Assert.Equal(2, p.playerItems.Split('|').Length);
			Assert.True(p.totalGold > 100250 - price);
			play.Do("click [itemIcons55]", "pick 5 0", "click 6", "pick 5 1");
			// After switching tabs, the selection is not offered for sale.
			Assert.DoesNotContain("\"Sell\"", play.Screen);
		}

		[Fact]
		public void TheSecretDoorTalksToTheRingsWearerAndGivesTheHudBack()
		{
			Play play = Play.InTown();
			play.Player.AddItem("Ring of Secrets,21,5,0,0,1,100:20,1");
			play.Do("tap Secret Door", "wait 5", "tap Secret Door");
			Assert.Contains("Ring of Secrets! Splendid!", play.Screen);
			play.Do("click Drugs are bad");
			Assert.Contains("[InvIcon]", play.Screen);
		}

		[Fact]
		public void LukesGoldIsNotGivenWithoutAPurchase()
		{
			Play play = Play.InTown().Do("tap Luke", "wait 3", "tap Luke", "click Yes Please!", "pick 5 1", "pick 6 2", "click Purchase");
			Assert.Equal(250, play.Player.totalGold);
			Assert.Contains("gold1100k was not bought", play.Screen);
		}

		[Fact]
		public void TheDungeonDoorLeadsToTheSavedFloor()
		{
			Play play = Play.InTown().Do("tap Dungeon Door", "wait 4", "tap Dungeon Door", "click Enter the Dungeon");
			Assert.Equal(5, play.Level);
			Assert.Equal(1, play.Player.CurrentDungeonLevel);
		}

		[Fact]
		public void ShopsRefuseWithoutGoldOrRoomAndFarFolkDoNotAnswer()
		{
			Play play = Play.InTown().Do("tap Damian");
			// A single tap on a far NPC only walks toward them, so no shop is offered yet.
			Assert.DoesNotContain("Yes Please!", play.Screen);
			Player p = play.Player;
			p.totalGold = 1;
			play.Do("wait 3", "tap Damian", "click Yes Please!", "click 6", "click Buy");
			Assert.Equal(1, p.totalGold);
			Assert.Equal(2, p.playerItems.Split('|').Length);
			p.totalGold = 10000000;
			// 14 rocks fill the 2-item bag to 16, so the purchase is refused even with plenty of
			// gold.
			for (int i = 0; i < 14; i++) p.AddItem("Rock,1,8,1,0,1,0,0");
			play.Do("click 6", "click Buy");
			Assert.Equal(10000000, p.totalGold);
			Assert.Equal(16, p.playerItems.Split('|').Length);
		}

		[Fact]
		public void APickLeftAtOneShopIsNotSoldAtTheNext()
		{
			Play play = Play.InTown().Do("tap Damian", "wait 3", "tap Damian", "click Yes Please!", "click 8", "key Escape");
			// Damian's pick is left when his shop closes; the taps on Luke and Eric go unanswered,
			// and only Bart's shop is opened.
			play.Do("tap Luke", "wait 3", "tap Eric", "wait 3", "tap Bart", "wait 3", "tap Bart", "click Yes Please!");
			Assert.DoesNotContain("Value:", play.Screen);
			Assert.DoesNotContain("\"Buy\"", play.Screen);
			// The shop shows no item value, so Buy must not charge for the item left picked at
			// Damian's.
			play.Do("click Buy");
			Assert.Equal(250, play.Player.totalGold);
		}
	}
}
