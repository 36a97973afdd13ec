/*
 * Shows a loading screen with a randomly chosen gameplay hint and, on start, forwards to another
 * scene chosen by the scene index this one was loaded as. The hint index is drawn once in Start,
 * so the same hint stays on screen until the next scene replaces this one. OnGUI draws a
 * background inset from the screen edges, the hint over its middle and a fixed loading label at
 * the bottom right.
 */
using UnityEngine;
using System;

public class LoadingScreen : MonoBehaviour {
	
	/// <summary>
	/// Index into hints; set once in Start and read on every OnGUI call.
	/// </summary>
	public int hintrnd;
	
	public Texture2D loadingbg;
	public GUISkin skin;
	public GUIStyle WhiteText;
	public GUIStyle WhiteTextSmall;
	
	/// <summary>
	/// Start draws from the array's length, so hints can be added or removed without changing the
	/// index range.
	/// </summary>
	string[] hints = {"Make sure to check back at shops often as their goods are constantly being restocked with new, and more often then not, more powerful items!",
		"No matter what anybody tells you, there is NO secret level in Destiny... or is there?",
		"Looking for new content to enhance your Destiny playing experience? Check out Luke' Emporium to see the currently available DLC!",
		"Too lazy to tap on coins to pick them up? You can also simply walk over coins on the ground to pick them up!",
		"Make sure you explore dungeons entirely to gain all the loot you possibly can!",
		"Monsters a little too hard? Travel upwards to fight easier monsters until you reach a higher level!",
		"Inventory getting full? You can sell your junk items in the town, or trash them straight from the inventory",
		"Have feedback for the development team? Send us your thoughts, we would love to hear them! feedback@gamestudio.example",
		"Be careful when opening up things like chests, while the rewards can be fantastic, sometimes they might be traps!",
		"Never enter the dungeon without health potions, without proper preparations, death is a certainty!",
		"If you're a mage, remember, in order to change your active spell, you need to access the spellbook menu!",
		"Remember to assign your stat and skill points when you level up to gain the maximum combat effectiveness of your character!",
		"Injured and tired? Feel free to visit Eric in town to get patched up and fully rested!",
		"Did you know that you can gain combat experience from Callum in town? ... for a price of course!",
		"Be careful as you approach level 75 of the dungeon, there you will face Tyler the Creator! (pun intended)",
		"In a hurry to get somewhere? Double tap on the screen to make your character sprint!",
		"Enjoying Destiny? Make sure to like us on Facebook to get updates, news, and the chance to win prizes in our giveaways!",
		"Need to quickly get back to town? Simply press 'Go to Town' in the games pause menu!",
		"Don't forget to save your game often!",
		"Want to get around town easier? You can swim in the lake to travel around easier!",
		"Need new armor or weapons? Take a gander at Damian's smithy next to the Dungeon gate!",
		"Like Destiny? Make sure to give us a 5-star rating and review on the marketplace!",
		"It is wise to keep your learning skill up, as this will help you level up faster as you progress in the game!",
		"The Luck skill greatly effects the amount of gold dropped from enemies, keeping this skill up will ensure a good stream of income!",
		"The Barter skill reduces the price of buying items, and increase the gold made from selling items!",
		"It is wise to determine your play style before focusing skill points to a specific a weapon skill or play style! And keeping your chosen skill high is essential!",
		"The Block skill reduces the amount of damage you take, therefore it is wise to upgrade this skill whenever possible!",
		"Using magic? If so, remember to keep your arcane skill up as this will make your spells more efficent and much more deadly!",
		"The Strength stat is the main stat for melee combat, if your character has a melee style, upgrade this stat all the time!",
		"The Magic stat is the main stat for magic spells, if your character has a magic style, upgrade this stat all the time!",
		"Vitality is the most important stat in the game, is determines the life power of your character, do not overlook the importantance of this stat!",
		"Dexterity is the main stat for ranged combat whether it be with bows or crossbows! if your character has an archer style, keep this stat high!",
		"Basic goods such as health and mana potions can be bought from Bart in town",
		"Looking for a quest? Speak to either David or Billy in town, they will always have work for you provided you're not already doing something for them!"
	};
	
	public void Start(){
		// timeScale is a global setting, so a value left by an earlier scene would otherwise carry
		// over.
		Time.timeScale = 1;
		
		// The integer overload excludes the upper bound, so with 34 hints the index is 0 to 33.
		hintrnd = UnityEngine.Random.Range(0, this.hints.Length);
		
		// Scenes 6, 7, 8 and 9 forward to 3, 5, 1 and 4; in any other scene Start issues no load
		// and this screen stays up.
		if(Application.loadedLevel == 6){
			Application.LoadLevel(3);
		}
		
		if(Application.loadedLevel == 7){
			Application.LoadLevel(5);
		}
		
		if(Application.loadedLevel == 8){
			Application.LoadLevel(1);
		}
		
		if(Application.loadedLevel == 9){
			Application.LoadLevel(4);
		}
	}
	
	public void OnGUI(){
		// Every rectangle is computed from the screen size on each call, so the layout follows
		// resolution changes; the background leaves a 100-pixel margin on each side.
		GUI.DrawTexture(new Rect(100,100,Screen.width-200,Screen.height-200),loadingbg);
		// The hint sits in a 150-pixel-high box that starts 100 pixels above mid-screen and is
		// inset 150 pixels from each side.
		GUI.Label(new Rect(150,Screen.height/2-100,Screen.width-300,150),hints[hintrnd],WhiteTextSmall);
		
		// Anchored to the bottom-right corner; at 1280×720 it starts at x 1170, y 670.
		GUI.Label(new Rect(Screen.width-110,Screen.height-50,125,64),"Loading...", WhiteText);
	}
	
}
