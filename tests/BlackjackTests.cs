/*
 * Plays the blackjack table on level 11 with a new hero's save, and checks that each round changes
 * the hero's gold by the amount the screen announces. Every test starts from Table, which has
 * already bet 40 of the hero's 250 gold and so leaves 210 on hand.
 */
using Xunit;

namespace Tests
{
	public class BlackjackTests
	{
		static Play Table() { return new Play(11, Play.NewHero().Prefs).Do("slide 1 40", "click Bet 40"); }

		[Fact]
		public void AStoodRoundPaysWhatItShows()
		{
			Play play = Table();
			Player p = play.Player;
			Assert.Equal(210, p.totalGold);
			Assert.Contains("\"You: ", play.Screen);
			play.Do("click Stand");
			// After the bet the hero holds 210: a win adds the 40 stake plus 40 for 290, a push
			// returns the 40 for 250, and a loss leaves 210.
			int expected = play.Screen.Contains("You win 80 gold!") ? 290 : play.Screen.Contains("Push!") ? 250 : 210;
			Assert.Contains("Dealer: ", play.Screen);
			Assert.Equal(expected, p.totalGold);
			play.Do("click Continue");
			Assert.Contains("Bet 40", play.Screen);
		}

		[Fact]
		public void AHandOver21LosesTheBet()
		{
			Play play = Table();
			for (int i = 0; i < 12 && !play.Screen.Contains("Bust!"); i++) play.Do("click Hit");
			Assert.Contains("Bust! You lose 40 gold.", play.Screen);
			Assert.Equal(210, play.Player.totalGold);
			Assert.DoesNotContain("\"Stand\"", play.Screen);
		}

		[Fact]
		public void ATieReturnsTheBet()
		{
			Play play = Table();
			Player p = play.Player;
			int before = 250;
			for (int round = 0; round < 200 && !play.Screen.Contains("Push!"); round++)
			{
				// The gold is read before the next bet is placed, because a push gives the 40 back
				// and so ends at that amount.
				if (round > 0) { before = p.totalGold; play.Do("click Continue", "click Bet 40"); }
				play.Do("click Stand");
			}
			Assert.Contains("Push! Your 40 gold is returned.", play.Screen);
			Assert.Equal(before, p.totalGold);
		}
	}
}
