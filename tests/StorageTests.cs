/*
 * Tests the town's storage chest, which must be bought for 1000 gold before it holds items.
 * AtTheChest sets the hero's gold and opens the chest; tab 1 of picker 5 is the bag and tab 0 is
 * the chest. Moves are refused when the bag or the chest is full or the chest is locked.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class StorageTests
	{
		/// <summary>
		/// This is the hat exactly as the starter bag holds it.
		/// </summary>
		const string Hat = "Pirate Hat of Pillaging,55,1,0,0,1,17:10,1";

		static Play AtTheChest(int gold)
		{
			Play play = Play.InTown();
			play.Player.totalGold = gold;
			return play.Do("tap Storage Chest", "wait 4", "tap Storage Chest");
		}

		[Fact]
		public void AStoredItemLeavesTheBagShowsInTheChestAndComesBack()
		{
			Play play = AtTheChest(5000).Do("click Buy Chest: 1,000 Gold");
			Player p = play.Player;
			// Buying the chest costs 1000 of the 5000 gold.
			Assert.Equal(4000, p.totalGold);
			play.Do("pick 5 1", "click [itemIcons55]", "click Store");
			Assert.Equal(Hat, p.storage1);
			Assert.DoesNotContain("Pirate Hat", p.playerItems);
			play.Do("pick 5 0", "click [itemIcons55]");
			Assert.Contains("Pirate Hat of Pillaging", play.Screen);
			play.Do("click Take");
			Assert.Equal("", p.storage1);
			Assert.EndsWith(Hat, p.playerItems);
		}

		[Fact]
		public void ALockedChestStaysLockedWithoutGoldAndStoresNothing()
		{
			Play play = AtTheChest(999).Do("click Buy Chest: 1,000 Gold");
			Player p = play.Player;
			// 999 is one short of the chest's price, so the gold and the locked status stay as
			// they were.
			Assert.Equal(999, p.totalGold);
			Assert.Equal(0, PlayerPrefs.GetInt("storage1status"));
			play.Do("pick 5 1", "click [itemIcons55]", "click Store");
			Assert.Equal("", p.storage1);
			Assert.EndsWith(Hat, p.playerItems);
		}

		[Fact]
		public void AFullBagTakesNothingFromTheChestButStoresIntoIt()
		{
			Play play = AtTheChest(5000).Do("click Buy Chest: 1,000 Gold", "pick 5 1", "click [itemIcons55]", "click Store");
			Player p = play.Player;
			// The bag held 1 item after the hat was stored; 15 rocks fill it to the limit of 16.
			for (int i = 0; i < 15; i++) p.AddItem("Rock,1,8,1,0,1,0,0");
			play.Do("pick 5 0", "click [itemIcons55]", "click Take");
			Assert.Equal(Hat, p.storage1);
			Assert.Equal(16, p.playerItems.Split('|').Length);
			play.Do("pick 5 1", "click [itemIcons1]", "click Store");
			Assert.Equal(15, p.playerItems.Split('|').Length);
			// 16 stored hats fill the chest, so storing a rock must be refused and leave the bag
			// at 15.
			p.storage1 = string.Join("|", System.Linq.Enumerable.Repeat(Hat, 16));
			play.Do("click [itemIcons1]", "click Store");
			Assert.Equal(15, p.playerItems.Split('|').Length);
		}
	}
}
