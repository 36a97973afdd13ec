/*
 * Covers the scenes around play: the splash, the main menu and its options, the intro, the loading
 * screens, the credits and hero creation, each started directly by its level number. Ticker stands
 * in for the network by making itself the HttpClient default proxy, so the menu's news download
 * reaches a local socket. Every test that uses Ticker restores a plain WebProxy and stops the
 * listener in a finally block, so later tests do not send requests to a dead port.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class FrontEndTests
	{
		[Fact]
		public void SplashShowsThePurchaseWindowAndNayQuits()
		{
			Play play = new Play(0);
			Assert.Contains("cracked or pirated", play.Screen);
			play.Do("click Purchase yer booty!");
			Assert.Contains("opened: market://details", play.Screen);
			play.Do("click Nay!");
			// Choosing Nay on the purchase window ends the host.
			Assert.True(play.Host.Ended);
		}

		[Fact]
		public void NewGameWithoutASaveStartsTheIntro()
		{
			Play play = new Play(1);
			Assert.DoesNotContain("Continue Game", play.Screen);
			play.Do("click New Game");
			Assert.Equal(2, play.Level);
		}

		[Fact]
		public void ContinueGameWithASaveGoesThroughLoadingToTown()
		{
			string prefs = Play.NewHero().Prefs;
			Play play = new Play(1, prefs).Do("click Continue Game");
			Assert.Equal(4, play.Level);
			Assert.Equal("Aria", play.Player.playerName);
		}

		/// <summary>A server here that the game's downloads go to, as their proxy: it answers
		/// with that page, or never when there is none.</summary>
		static TcpListener Ticker(string page)
		{
			// Port 0 lets the operating system choose a free loopback port, which is read back for
			// the proxy address below.
			TcpListener server = new TcpListener(IPAddress.Loopback, 0);
			server.Start();
			new Thread(() =>
			{
				try
				{
				using (TcpClient client = server.AcceptTcpClient())
				using (NetworkStream s = client.GetStream())
				{
					// The request is read but never parsed; any single request gets the same
					// answer.
					s.Read(new byte[4096], 0, 4096);
					// With no page the connection stays open and silent, so the game's download
					// never completes.
					if (page == null) Thread.Sleep(Timeout.Infinite);
					byte[] body = Encoding.UTF8.GetBytes(page);
					// Content-Length counts the UTF-8 bytes of the body, not its characters, and
					// Connection: close ends the exchange after this one reply.
					byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
					s.Write(head, 0, head.Length);
					s.Write(body, 0, body.Length);
				}
				}
				catch (SocketException) { }
			}) { IsBackground = true }.Start();
			HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
			return server;
		}

		[Fact]
		public void TheTickerShowsThePageServedHere()
		{
			TcpListener server = Ticker("News from the test server");
			try
			{
				Play play = new Play(1).Do("wait 1");
				Assert.Contains("\"News from the test server\" <SmallWhiteText>", play.Screen);
			}
			finally { HttpClient.DefaultProxy = new WebProxy(); server.Stop(); }
		}

		[Fact]
		public void OptionsKeepTheVolumeAndDeleteTheSaveOnlyWhenConfirmed()
		{
			Play play = new Play(1, Play.NewHero().Prefs).Do("click Options", "slide 4 0.25", "click Return");
			Assert.Equal(0.25f, PlayerPrefs.GetFloat("volume"));
			// The save file stores each pref as a tab-separated line that begins with a type
			// letter, here f for a float.
			Assert.Contains("f\tvolume\t0.25", File.ReadAllText(play.Prefs));
			play.Do("click Options", "click Delete Saved Data", "click Cancel");
			Assert.True(PlayerPrefs.HasKey("playerName"));
			play.Do("click Delete Saved Data", "click Confirm");
			Assert.False(PlayerPrefs.HasKey("playerName"));
			Assert.Contains("Data Deleted!", play.Screen);
			play.Do("click Credits");
			Assert.Equal(10, play.Level);
		}

		[Fact]
		public void IntroContinuesTwiceThenCreation()
		{
			Play play = new Play(2).Do("click Continue");
			Assert.Contains("In my journey", play.Screen);
			Assert.Equal(2, play.Level);
			play.Do("click Continue");
			Assert.Equal(3, play.Level);
		}

		[Fact]
		public void LoadingScreensForwardToTheirLevels()
		{
			// Each pair is a loading screen level and the level that it forwards to without any
			// input.
			int[][] routes = { new[] { 6, 3 }, new[] { 7, 5 }, new[] { 8, 1 }, new[] { 9, 4 } };
			foreach (int[] r in routes)
				Assert.Equal(r[1], new Play(r[0]).Level);
		}

		[Fact]
		public void CreationSavesTheHeroAndTheTownBuildsItWithTheChosenFace()
		{
			CultureInfo device = CultureInfo.CurrentCulture, comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
			comma.NumberFormat.NumberDecimalSeparator = ",";
			// Creation and the town load run under a culture that uses a comma as the decimal
			// separator; the hair colour must still come out as exactly the chosen values.
			CultureInfo.CurrentCulture = comma;
			Play play;
			try { play = new Play(3).Do("type 6 Aria", "click 2", "click 4", "click Continue", "wait 0.5"); }
			finally { CultureInfo.CurrentCulture = device; }
			Assert.Equal(new Color(0.1f, 0.07f, 0.05f), GameObject.Find("Hair1(Clone)").GetComponent<MeshRenderer>().material.color);
			Assert.Equal(4, play.Level);
			Assert.Equal("Aria", PlayerPrefs.GetString("playerName"));
			string[] config = PlayerPrefs.GetString("playerConfig").Split(',');
			Assert.Equal("1", config[1]);
			Assert.Equal("1", config[2]);
			Assert.Equal(250, play.Player.totalGold);
			BuildHero hero = play.Find<BuildHero>("Player");
			Texture2D skin = (Texture2D)GameObject.Find("Mesh").GetComponent<SkinnedMeshRenderer>().material.mainTexture;
			// The second face texture (index 1) must be on the skin, and the first must not be.
			Assert.Equal(hero.faceTextures[1].GetPixel(0, 0), skin.GetPixel(0, 0));
			Assert.NotEqual(hero.faceTextures[0].GetPixel(0, 0), skin.GetPixel(0, 0));
		}

		[Fact]
		public void CreditsEscapeGoesBackToTheMenu()
		{
			Play play = new Play(10);
			Assert.Contains("Concept Beltanix Presents", play.Screen);
			play.Do("key Escape");
			Assert.Equal(1, play.Level);
		}

		[Fact]
		public void AnOldBagIsUpgradedOnceAndOldEquipmentPaddedToTwelve()
		{
			Play old = new Play();
			PlayerPrefs.SetString("playerName", "Old");
			PlayerPrefs.SetString("playerItems", "Steel Waraxe,1,7,100,0,1,0:10|Ring,114,5,50,0,1,2:3;17:1");
			// Seven separators make eight slots, which is fewer than the twelve that the load pads
			// this list to.
			PlayerPrefs.SetString("playerEquipped", "|||||||");
			PlayerPrefs.Save();
			// The news request is never answered, so Continue Game must reach the town without
			// waiting for it.
			TcpListener server = Ticker(null);
			try { Assert.Equal(4, new Play(1, old.Prefs).Do("click Continue Game").Level); }
			finally { HttpClient.DefaultProxy = new WebProxy(); server.Stop(); }
			// Each old item gains one trailing field, 0 for the axe and 1 for the ring.
			Assert.Equal("Steel Waraxe,1,7,100,0,1,0:10,0|Ring,114,5,50,0,1,2:3;17:1,1", PlayerPrefs.GetString("playerItems"));
			Assert.Equal(12, PlayerPrefs.GetString("playerEquipped").Split('|').Length);
			// Loading the already upgraded save a second time must not append another field.
			new Play(1, old.Prefs);
			Assert.Equal("Steel Waraxe,1,7,100,0,1,0:10,0|Ring,114,5,50,0,1,2:3;17:1,1", PlayerPrefs.GetString("playerItems"));
		}
	}
}
