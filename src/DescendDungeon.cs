using UnityEngine;
using System;

/// <summary>
/// Descend dungeon.
/// Script to handle the descending of the player down to a new dungeon level.
/// </summary>
public class DescendDungeon : MonoBehaviour {
	// Resources
	public GUISkin skin;
	
	// Components
	public Player player;
	public Destiny destiny;
	
	/// <summary>
	/// Set when the stairs' trigger is entered; the prompt is drawn until it is dismissed.
	/// </summary>
	public bool inDescendTrigger = false;
	
	// Setup
	void Start(){
		player = GameObject.Find("PlayerScript").GetComponent<Player>();
		destiny = GameObject.Find("Destiny").GetComponent<Destiny>();
	}
	
	// OnEntrance trigger
	public void OnTriggerEnter(){
		inDescendTrigger = true;
		// A timeScale of 0 freezes time-driven play while the prompt is open; OnGUI still runs, so
		// the buttons keep working.
		PauseGame();
		
	}
	
	public void OnGUI() {
		GUI.skin = skin;
		if(inDescendTrigger){
			// The window extends past every screen edge so it covers the whole screen and hides
			// its own frame.
			GUI.Window(0, new Rect(-5, -25, Screen.width + 10, Screen.height + 45), DescWin, string.Empty);
		}
	}
	
	public void DescWin(int windowID){
	player = GameObject.Find("PlayerScript").GetComponent<Player>();
	
		// In demo builds, from floor 5 on, the only choices are buying or backing out.
		if(Destiny.isDemo && player.CurrentDungeonLevel >= 5){
			
			GUI.Label(new Rect(100, 110, Screen.width - 200, 40), "As you approach the staircase leading down to the next floor of the dungeon, a magical barrier appears preventing you from venturing further in the dungeon!\n\nIn order to descend past level 5 in the dungeon, you must purchase the full version of Destiny!", "PlainText");
			
			if(GUI.Button(new Rect(70, Screen.height - 70, 350, 64), "Buy Full Version")){
				if(Application.platform == RuntimePlatform.Android){
					Application.OpenURL("market://details?id=APP_PACKAGE_ID");
				} else {
					Application.OpenURL("itms://itunes.com/apps/APP_STORE_NAME");
				}
			}
			
			if(GUI.Button(new Rect(Screen.width - 260, Screen.height - 70, 200, 64), "Maybe Later.")){
				inDescendTrigger = false;
				UnPauseGame();
			}
			
		} else {
			GUI.Label(new Rect(100, 110, Screen.width - 200, 40), "As you approach the staircase leading down to the next floor of the dungeon, you hear a faint whisper warning you of the dangers ahead\n\nAre you sure you want to descend to the next level of the dungeon?", "PlainText");
			
			if(GUI.Button(new Rect(50, Screen.height - 70, 300, 64), "Yes")){
				// The floor is raised before SaveGame so the new floor is the one stored.
				player.CurrentDungeonLevel = player.CurrentDungeonLevel + 1;
				Application.LoadLevel(7);
				destiny.SaveGame();
			}
			
			if(GUI.Button(new Rect(350, Screen.height - 70, 300, 64), "No")){
				// Backing out restores normal time.
				inDescendTrigger = false;
				UnPauseGame();
			}
		}
	}
	
	/// <summary>
	/// Pauses the game
	/// </summary>
	private void PauseGame(){
		Time.timeScale = 0;
	}
	
	/// <summary>
	/// Un pauses the game
	/// </summary>
	private void UnPauseGame(){
		Time.timeScale = 1;
	}
}
