/*
 * Scrolls a block of credits text upward over a full-screen background and loads another scene
 * while Escape is held.
 */
using UnityEngine;

public class Credits : MonoBehaviour {
	// Resources
	public GUISkin skin;
	public GUIStyle cred;
	public Texture credBg;
	
	string credString = "Concept Beltanix Presents:\nDestiny\n\nOur Team:\n\nProject Lead:\nAlex Marlow\n\nProgrammers:\nAlex Marlow\n\nArtists:\nJordan Pell\n\nQA Testing:\nSam Rourke\nDana Rourke\n\nMany thanks to:\n\nOpenGameArt.org Community Members:\nPixelWanderer\nLeafSmith\nQuillmoth\nTarnfield\nK3ttle\nMorgan Tessier\nPiet Vandal\nRafael Ostrow\nCorvid7\nEvan Thistle\nMiraLune\nTom V.\nSisal\nVexelbox\nZarnik\nPaul.r.t\nAnd anyone else we might have missed!\nWe love you guys!\n\nFreesound.org Community Members:Reedcat\nMossOwl\nWendle\nHallowbrook\nRelicbyte\nNoahTones\n\nUnity Technologies\nBlender Foundation\nNorthgate.example\nLumen Forge\nIvy Carden\nRosa Lindqvist\nOwen Hartley\nFelix Dunmore\nGreta Valko\nAnton Kessel\nScribelark\nLouis Fenwick\nHarborlight - http://www.harborlight.example\nOur friends and family\nAnd most of all... You, our players!\n\n(c) 2007-2011 Concept Beltanix, LLC. All Rights Reserved.\n\nQuestions/Comments? Email us!\nmobile@studio.example";
	/// <summary>
	/// Starts just below the bottom edge of the screen; the 2000-pixel height leaves room for the
	/// whole text while it scrolls up.
	/// </summary>
	Rect messageRect = new Rect(0, Screen.height, Screen.width, 2000);
	
	void OnGUI() {
		GUI.skin = skin;
	    // Moves the text up 20 pixels per second of game time. OnGUI runs once per GUI event, so
	    // this step is added on every event rather than once per frame.
	    messageRect.y += Time.deltaTime * -20;
		
		GUI.DrawTexture(new Rect(0, -50, Screen.width, Screen.height + 100), credBg);
		GUI.Label(messageRect, credString, cred);
		
		if(Input.GetKey(KeyCode.Escape)){
			Application.LoadLevel(8);
		}
	}
}
