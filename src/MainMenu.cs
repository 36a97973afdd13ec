/*
 * Drives the title screen through the integer Menus, read on every OnGUI pass: -1 draws the demo
 * notice, 0 the main menu with a scrolling ticker, and 1 the options window. Start runs first and
 * resets the time scale and restores the saved volume. It also upgrades older save strings held on
 * the Player, seeds storage and control keys in PlayerPrefs, and then waits on a web request whose
 * text becomes the ticker message. The window callbacks change Menus and deleteConfirm, so the
 * next OnGUI pass draws the new screen.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MainMenu : MonoBehaviour {
	
	public Destiny destiny;
	public Player player;
	public GUISkin skin;
	public GUIStyle SmallWhiteText;
	/// <summary>
	/// Screen selector read by OnGUI: -1 is the demo notice, 0 the main menu and 1 the options
	/// window; any other value draws nothing.
	/// </summary>
	public int Menus;
	public Texture DestinyLogo;
	public Texture FBLogo;
	/// <summary>
	/// Ticker text, which stays null until the download at the end of Start completes, so the label
	/// is empty until then.
	/// </summary>
	string message;
	public float scrollSpeed;
	public Texture marqueeBG;
	public int OptionsInt;
	public string[] OptionsStrings = new string[] { "Graphics", "Audio" };
	public AudioClip[] sfx;
	public Texture lolBG;
	/// <summary>
	/// Delete button state: 0 offers the button, 1 shows Confirm and Cancel, and 2 shows the done
	/// label. Nothing here resets it from 2, so it stays there for the life of this component.
	/// </summary>
	int deleteConfirm = 0;
	/// <summary>
	/// Filled only by the format upgrade in Start; entries are appended, so the list must start
	/// empty.
	/// </summary>
	public List<string> newItems;
	public List<string> newEquipment;

	public Rect creditsRect = new Rect(0, 10, Screen.width, Screen.height);

	/// <summary>
	/// Ticker position: OnGUI moves x right and, once it passes the screen's right edge, sets it to
	/// minus its width so the text re-enters from the left.
	/// </summary>
	private Rect messageRect = new Rect( 0, 0, Screen.width, 32 );
	
	IEnumerator Start() {
		Time.timeScale = 1f;
		if(Destiny.isDemo)
			Menus = -1;
		// The playerName key marks an existing save; without one the volume falls back to full.
		if(PlayerPrefs.HasKey("playerName"))
			AudioListener.volume = PlayerPrefs.GetFloat("volume");
		else
			AudioListener.volume = 1f;
		// Equipment is a pipe-separated list of slots; a non-empty list with another slot count
		// gets four empty slots appended, so 8 slots become 12.
		if(player.playerEquipped != "" && player.playerEquipped.Split('|').Length != 12)
		{
			Debug.Log("Updated save data to new format!");
			player.playerEquipped += "||||";
			destiny.SaveGame();
		}
		if(!PlayerPrefs.HasKey("controlOption"))
		{
			PlayerPrefs.SetInt("controlOption", 0);
			PlayerPrefs.Save();
		}
		// One-time upgrade guarded by the updatedItems flag. Each comma-separated record gets ",1"
		// when its seventh field splits into exactly two semicolon parts, and ",0" otherwise, so
		// "a;b" gives ",1". Empty item entries are dropped, but empty equipment entries are kept
		// so slot positions survive.
		if(PlayerPrefs.GetInt("updatedItems") != 1 && PlayerPrefs.HasKey("playerName"))
		{
			var items = player.playerItems.Split('|'); 
			var equip = player.playerEquipped.Split('|');
			foreach(string item in items)
			{
				if(item == "")
					continue;
				var itemData = item.Split(',');
				if(itemData[6].Split(';').Length == 2)
					newItems.Add(item + ",1");
				else
					newItems.Add(item + ",0");
			}
			foreach(string equipment in equip)
			{
				if(equipment != "")
				{
					var equipData = equipment.Split(',');
					if(equipData[6].Split(';').Length == 2)
						newEquipment.Add(equipment + ",1");
					else
						newEquipment.Add(equipment + ",0");
				}
				else newEquipment.Add("");
			}
			// The joined strings go back onto the Player before SaveGame, so the upgraded format
			// is what gets saved.
			player.playerItems = String.Join("|", newItems.ToArray());
			player.playerEquipped = String.Join("|", newEquipment.ToArray());
			Debug.Log("Upgraded Player Inventory and Equipment to new Format!");
			PlayerPrefs.SetInt("updatedItems", 1);
			destiny.SaveGame();
		}
		// Storage states and chests are seeded empty only when the first status key is absent.
		if(!PlayerPrefs.HasKey("storage1status"))
		{
			PlayerPrefs.SetInt("storage1status", 0);
			PlayerPrefs.SetInt("storage2status", 0);
			PlayerPrefs.SetInt("storage3status", 0);
			PlayerPrefs.SetString("chest1", "");
			PlayerPrefs.SetString("chest2", "");
			PlayerPrefs.SetString("chest3", "");
		}
		// Yielding suspends Start until the download finishes; OnGUI keeps drawing the menu in the
		// meantime.
		WWW www = new WWW("http://www.studio.example/destinyticker.html");
		yield return www;
		message = www.text;
	}
	
	void OnGUI() {
		if(skin != null)
			GUI.skin = skin;
		// The window rectangle overhangs every screen edge, pushing the window's frame and title
		// area off-screen.
		if(Menus == -1)
			GUI.Window(0, new Rect(-5, -25, Screen.width + 10, Screen.height + 45), DemoWin, "");
		if(Menus == 0) {
			messageRect.x += Time.deltaTime * scrollSpeed;
		if ( messageRect.x > Screen.width )
			messageRect.x = -messageRect.width;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, 32), marqueeBG);
		GUI.Label( messageRect, message, SmallWhiteText );
		GUI.DrawTexture(new Rect(50, 75, DestinyLogo.width, DestinyLogo.height), DestinyLogo);
		GUI.DrawTexture(new Rect(0, Screen.height - 200, 320, 200), lolBG);
		// An existing save offers Continue, which loads scene index 9; otherwise New Game loads
		// scene index 2.
		if(PlayerPrefs.HasKey("playerName")) {
			if(GUI.Button(new Rect(10, Screen.height - 190, 300, 70), "Continue Game"))
				Application.LoadLevel(9);
		}
		else {
		if(GUI.Button(new Rect(10, Screen.height - 190, 300, 70), "New Game"))
			Application.LoadLevel(2);
		}
		if(GUI.Button(new Rect(10, Screen.height - 130, 300, 70), "Options")) {
			Menus = 1;
			AudioSource.PlayClipAtPoint(sfx[0], GameObject.FindGameObjectWithTag("MainCamera").transform.position);
		}
		if(GUI.Button(new Rect(10, Screen.height - 70, 300, 70), "Exit"))
			Application.Quit();
		if(GUI.Button(new Rect(Screen.width - 75, Screen.height - 75, 64, 64), FBLogo, "PlainText"))
			Application.OpenURL("http://www.facebook.com/destinyrpg");
		}
		if(Menus == 1) {
			GUI.Window(0, new Rect(-5, -25, Screen.width + 10, Screen.height + 45), OptionsWin, "");
		}
	}
	
	void OptionsWin(int windowID) {
		if(GUI.Button(new Rect(Screen.width - 180, Screen.height - 65, 150, 64), "Return")) {
			Menus = 0;
			// The slider changes AudioListener.volume live, but it is stored only here, so leaving
			// through Credits does not save it.
			PlayerPrefs.SetFloat("volume", AudioListener.volume);
			PlayerPrefs.Save();
			AudioSource.PlayClipAtPoint(sfx[0], GameObject.FindGameObjectWithTag("MainCamera").transform.position);
		}
		GUI.Box(new Rect(Screen.width - 340, 100, 300, Screen.height - 170), "");
		if(GUI.Button(new Rect(Screen.width - 330, 110, 280, 60), "Credits")) {
			Application.LoadLevel(10);
		}
		if(deleteConfirm == 0) {
			if(GUI.Button(new Rect(Screen.width - 330, 180, 280, 60), "Delete Saved Data")) {
				deleteConfirm = 1;
				AudioSource.PlayClipAtPoint(sfx[0], GameObject.FindGameObjectWithTag("MainCamera").transform.position);
			}
		}
		else if(deleteConfirm == 1) {
			if(GUI.Button(new Rect(Screen.width - 330, 180, 135, 60), "Confirm")) {
				// Removes every PlayerPrefs key, including playerName, so the main menu shows New
				// Game on its next pass.
				PlayerPrefs.DeleteAll();
				AudioSource.PlayClipAtPoint(sfx[0], GameObject.FindGameObjectWithTag("MainCamera").transform.position);
				deleteConfirm = 2;
			}
			if(GUI.Button(new Rect(Screen.width - 330 + 140, 180, 135, 60), "Cancel")) {
				deleteConfirm = 0;
				AudioSource.PlayClipAtPoint(sfx[0], GameObject.FindGameObjectWithTag("MainCamera").transform.position);
			}
		}
		else if(deleteConfirm == 2)
			GUI.Label(new Rect(Screen.width - 250, 180, 135, 60), "Data Deleted!", "PlainText");
		GUI.Label(new Rect(Screen.width - 325, 250, 270, 60), "NOTE: The 'Delete Saved Data' button will delete all your save game data forever! Only use this option if you want to do this (typically that would mean you would like to start a new game!)", "LegendaryText");
		GUI.Label(new Rect(60, 100, 250, 40), "Volume:", "PlainText");
		// The slider keeps the volume within 0 to 1.
		AudioListener.volume = GUI.HorizontalSlider(new Rect(60, 140, Screen.width - 430, 40), AudioListener.volume, 0.0f, 1.0f);
		GUI.Box(new Rect(60, 190, Screen.width - 430, Screen.height - 210), "");
		if(GUI.Button(new Rect(70, 200, Screen.width - 450, 60), "WellaTec on Facebook"))
			Application.OpenURL("http://www.facebook.com/CytaBex");
		if(GUI.Button(new Rect(70, 265, Screen.width - 450, 60), "Destiny on Facebook"))
			Application.OpenURL("http://www.facebook.com/destinyrpg");
		if(GUI.Button(new Rect(70, 330, Screen.width - 450, 60), "Email Us!"))
			Application.OpenURL("mailto:mobile@studio.example");
		if(Destiny.isDemo)
		{
			if(GUI.Button(new Rect(70, 395, Screen.width - 450, 60), "Purchase Destiny"))
			{
				// Any platform other than Android gets the iTunes store link.
				if(Application.platform == RuntimePlatform.Android)
					Application.OpenURL("market://details?id=com.wellatec.destiny");
				else
					Application.OpenURL("itms://itunes.com/apps/destinyrpg");
			}
		}
	}
	
	void DemoWin(int windowID) {
		GUI.Label(new Rect(Screen.width/2-65, 90, 140, 50), "Demo Version", "PlainText");
		GUI.Label(new Rect(50, 150, Screen.width - 100, Screen.height - 200), "This is the demo version of Destiny, in order for you to take full advantage of the game, and travel beyond level 5 of the dungeon, you must purchase the game! You will also unlock the more content such as: \n\n   - Unlimited dungeon levels to play on! The game NEVER ends! \n   - Access to an UNLIMITED amount of randomly generated items! \n   - Riches to collect and legendary monsters to fight in the depths of the dungeon! \n   - Access to awesome DLC that is constantly adding content to your playing experience! \n   - And pleasure in knowing that you're supporting the developers!\n\n Destiny can be purchased from Google Play now for only $4.99! Would you like to buy now?", "LightText");
		if(GUI.Button(new Rect(50, Screen.height - 75, 250, 64), "Buy now!"))
		{
			if(Application.platform == RuntimePlatform.Android)
				Application.OpenURL("market://details?id=com.wellatec.destiny");
			else
				Application.OpenURL("itms://itunes.com/apps/destinyrpg");
		}
		if(GUI.Button(new Rect(Screen.width - 290, Screen.height - 75, 250, 64), "Maybe later"))
		{
			// Menus is set to -1 only in Start, so once dismissed the notice does not return until
			// the scene loads again.
			Menus = 0;
			AudioSource.PlayClipAtPoint(sfx[0], GameObject.FindGameObjectWithTag("MainCamera").transform.position);
		}
	}
}
