/*
 * Opens a full-screen prompt when any collider enters this trigger and freezes game time while it
 * shows. Accepting saves through destiny and loads scene 7; declining closes it, plays sfx[0] and
 * resumes time.
 */
using UnityEngine;

public class Portal : MonoBehaviour 
{
	public Destiny destiny;
	public bool portalActive = false;
	public AudioClip[] sfx;
	public GUISkin skin;
	
	void OnTriggerEnter() {
		portalActive = true;
		PauseGame();
	}
	void OnGUI()
	{
		GUI.skin = skin;
		if(portalActive)
		{
			GUI.Window(0, new Rect(-5, -25, Screen.width + 10, Screen.height + 45), PortalWin, string.Empty);
		}
	}
	void PortalWin(int winID)
	{
		GUI.Label(new Rect(70, 100, Screen.width - 140, Screen.height - 200), 
		"You approach the dungeon portal, you feel its magical power prepare to teleport you to the" +
		" dungeon\n\nAre you sure you want to return to the dungeon?", "PlainText");
		if(GUI.Button(new Rect(70, Screen.height-70, 350, 64), "Enter the Dungeon"))
		{
			destiny.SaveGame();
			Application.LoadLevel(7);
            destiny.SaveGame();
		}
		if(GUI.Button(new Rect(Screen.width-260, Screen.height-70, 200, 64), "No"))
		{
			portalActive = false;
			AudioSource.PlayClipAtPoint(sfx[0], GameObject.Find("Camera").transform.position);
			UnPauseGame();
		}
	}
	void PauseGame() {
		// OnGUI still runs at a time scale of zero, so the buttons keep responding while the game
		// is paused.
		Time.timeScale = 0;
	}
	void UnPauseGame() {
		Time.timeScale = 1;
	}
}
