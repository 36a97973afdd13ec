/*
 * Runs a character creation screen. Start spawns the chosen body prefab, attaches a hair prefab
 * under a bone found by name and paints a generated texture onto the body. OnGUI, together with
 * its OptionsWin window callback, lets the player step through skins and hair, blend a hair color
 * and type a name. Update applies the slider-driven rotation and the hair color every frame.
 * Pressing Continue writes a complete fresh save to PlayerPrefs (appearance, name, items, stats,
 * skills, abilities, quests and options), flushes it to disk and loads the next scene by build
 * index.
 */
using UnityEngine;
using System.Globalization;

public class CharacterCustomization : MonoBehaviour 
{
	public Destiny destiny;
	public GUISkin skin;
	public Texture2D NameBG;
	/// <summary>
	/// Shown as the initial text of the name box; if the player never edits it, this exact text is
	/// saved as the player name.
	/// </summary>
	public string DesiredName = "*ENTER NAME*";
	
	/// <summary>
	/// Body and hair instances currently on screen; both are replaced as selections change, and
	/// Update reads them every frame.
	/// </summary>
	GameObject character;
	GameObject hair;

    /// <summary>
    /// Overwritten in Start by a scene lookup for an object named hairMount, so a value assigned in
    /// the Inspector does not survive.
    /// </summary>
    public Transform hairBone;
	public GameObject playerGO;
	
	public GameObject[] genderOps;
	public GameObject[] hairOps;
	public Texture2D[] faceOps;
	public Texture2D shirtOps;
	public Texture2D gloveOps;
	public Texture2D pantOps;
	public Texture2D bootOps;
    /// <summary>
    /// Color stops for the hair slider; OptionsWin reads indices 0, 1 and 2, so at least three
    /// entries are required.
    /// </summary>
    public Color[] clr;
    /// <summary>
    /// Recomputed from the slider on every GUI pass, applied to the hair material in Update and
    /// saved in the playerConfig string.
    /// </summary>
    public Color Hairclr;
	
	// Variables.
	float HairColor;
    /// <summary>
    /// Slider value from 1 down to 0 that Update writes straight into the y component of the body's
    /// rotation quaternion.
    /// </summary>
    float playerRot=1;
	/// <summary>
	/// All selection indices start at 0, so the first entry of each option array is what appears
	/// when the scene opens.
	/// </summary>
	int selectedGender;
	public int selectedFace;
	int selectedHair;
	int selectedShirt;
	int selectedGloves;
	int selectedPants;
	int selectedBoots;
	
	void Start()
	{
		// Time.timeScale persists across scene loads, so resetting it here keeps the preview
		// running at normal speed whatever an earlier scene left it at.
		Time.timeScale = 1;
        character = Instantiate(genderOps[selectedGender], playerGO.transform.position, playerGO.transform.rotation) as GameObject;
        // Looked up after the body is spawned; if no active object named hairMount exists, Find
        // returns null and reading transform throws.
        hairBone = GameObject.Find("hairMount").transform;
        hair = Instantiate(hairOps[selectedHair], hairBone.position, hairBone.rotation) as GameObject;
        // Parenting to the bone makes the hair follow the body as it rotates.
        hair.transform.parent = hairBone.transform;
        // The body texture combines the selected face with the fixed shirt, pant, glove and boot
        // textures; the same call is repeated whenever the face or body changes.
        character.GetComponentInChildren<SkinnedMeshRenderer>().material.mainTexture = BuildHero.GenerateTexture(faceOps[selectedFace], shirtOps, pantOps, gloveOps, bootOps);
	}
	
	void OnGUI()
	{
		// GUI.skin has to be set during each OnGUI pass for the controls drawn below to use it.
		GUI.skin = skin;
		
		// The options window fills the rightmost 400 pixels; its rect starts 75 pixels above the
		// screen and ends 10 below it, and OptionsWin draws its contents.
		GUI.Window(0, new Rect(Screen.width - 400, -75, 400, Screen.height + 85), OptionsWin, string.Empty);
		GUI.DrawTexture(new Rect(0, 0, Screen.width - 375, 64), NameBG);
		// Input is capped at 26 characters; assigning the returned string back to DesiredName each
		// frame is what keeps the typed text.
		DesiredName = GUI.TextArea(new Rect(10, 10, Screen.width - 400, 42), DesiredName, 26);
		// Passing 1 as the minimum and 0 as the maximum reverses the slider, so the left end
		// yields 1 and the right end 0.
		playerRot = GUI.HorizontalSlider(new Rect(20, Screen.height - 100, Screen.width - 430, 20), playerRot, 1, 0);
		GUI.DrawTexture(new Rect(0, Screen.height - 75, Screen.width - 375, 75), NameBG);
		
		// Runs once per click and overwrites any earlier save under the same keys. The
		// playerConfig string joins the gender, face and hair indices, four fixed numbers and the
		// hair color with commas. The color channels are joined with '|' and formatted with the
		// invariant culture, so a locale decimal comma cannot clash with the comma separator: red
		// 0.5 is always written 0.5, never 0,5.
		if (GUI.Button(new Rect(0, Screen.height - 64, Screen.width - 400, 64), "Continue"))
		{
			//Player Config.
			PlayerPrefs.SetString("playerConfig", selectedGender.ToString() + "," + selectedFace.ToString() + "," + selectedHair.ToString() + "," + 89.ToString() + "," + 30.ToString() + "," + 63.ToString() + "," + 3.ToString() + "," + Hairclr.r.ToString(CultureInfo.InvariantCulture) + "|" + Hairclr.g.ToString(CultureInfo.InvariantCulture) + "|" + Hairclr.b.ToString(CultureInfo.InvariantCulture));
			
			//Player Data.
			PlayerPrefs.SetString("playerName", DesiredName);
			
			// Demo builds start with one item; full builds append a second item after a '|'
			// separator.
			if(Destiny.isDemo)
				PlayerPrefs.SetString("playerItems", "Steel Waraxe,1,7,100,0,1,0:10,0");
			else
				PlayerPrefs.SetString("playerItems", "Steel Waraxe,1,7,100,0,1,0:10,0|Pirate Hat of Pillaging,55,1,0,0,1,17:10,1");
			
			// Eleven '|' separators give twelve empty slots when split; the attack code splits an
			// equipped string the same way and reads slot 7 as the weapon.
			PlayerPrefs.SetString("playerEquipped", "|||||||||||");		
			// Dungeon progress and both potion counts reset for every new character.
			PlayerPrefs.SetInt("CurrentDungeonLevel", 1);
			PlayerPrefs.SetInt("healthPots", 5);
			PlayerPrefs.SetInt("manaPots", 5);
			
			
			// This one exact, case-sensitive name selects a preset with very high stats, skills
			// and abilities; every other name gets the starting values in the else branch.
			if(DesiredName == "Morgan Avery Quinn Hale")
	        {
	             //Stats.
	            PlayerPrefs.SetInt("playerLevel", 100);
	            // The preset uses 9999999 for current and maximum HP and MP, 9999 for each stat
	            // and 999 for each skill.
	            PlayerPrefs.SetInt("playerXP", 24137891);
	            PlayerPrefs.SetInt("playerCurrentHP", 9999999);
	            PlayerPrefs.SetInt("playerMaxHP", 9999999);
	            PlayerPrefs.SetInt("playerCurrentMP", 9999999);
	            PlayerPrefs.SetInt("playerMaxMP", 9999999);
	            PlayerPrefs.SetInt("playerSkillPoint", 0);
	            PlayerPrefs.SetInt("playerStatPoint", 0);
	            PlayerPrefs.SetInt("playerAbilityPoint", 0);
	            PlayerPrefs.SetInt("strengthStat", 9999);
	            PlayerPrefs.SetInt("dexterityStat", 9999);
	            PlayerPrefs.SetInt("vitalityStat", 9999);
	            PlayerPrefs.SetInt("magicStat", 9999);	
	            PlayerPrefs.SetInt("totalGold", int.MaxValue);
	            //Skills.
	            PlayerPrefs.SetInt("swordSkill", 999);
	            PlayerPrefs.SetInt("axeSkill", 999);
	            PlayerPrefs.SetInt("hammerSkill", 999);
	            PlayerPrefs.SetInt("luckSkill", 999);
	            PlayerPrefs.SetInt("barterSkill", 999);
	            PlayerPrefs.SetInt("bowSkill", 999);
	            PlayerPrefs.SetInt("learningSkill", 999);
	            PlayerPrefs.SetInt("attackMagicSkill", 999);
	            PlayerPrefs.SetInt("defenseMagicSkill", 999);
	            PlayerPrefs.SetInt("luckSkill", 999);
	            PlayerPrefs.SetInt("barterSkill", 999);
	            PlayerPrefs.SetInt("bowSkill", 999);
	            PlayerPrefs.SetInt("learningSkill", 999);
	            PlayerPrefs.SetInt("critStrikeSkill", 999);
	            //Abilities.	
				PlayerPrefs.SetInt("igniteAbility", 6);
	            // Abilities in the preset are set to 6, and the last four to 7, against 0 or 1 for
	            // a normal new character.
	            PlayerPrefs.SetInt("waterStrikeAbility", 6);
	            PlayerPrefs.SetInt("hurlRockAbility", 6);
	            PlayerPrefs.SetInt("waterShieldAbility", 6);
	            PlayerPrefs.SetInt("fireballAbility", 6);
	            PlayerPrefs.SetInt("iceShardAbility", 6);
	            PlayerPrefs.SetInt("tangleAbility", 6);
	            PlayerPrefs.SetInt("earthShieldAbility", 6);
	            PlayerPrefs.SetInt("fireStrikeAbility", 6);
	            PlayerPrefs.SetInt("hailAbility", 6);
	            PlayerPrefs.SetInt("spikesAbility", 6);
	            PlayerPrefs.SetInt("fireShieldAbility", 6);
	            PlayerPrefs.SetInt("magmaWaveAbility", 7);
	            PlayerPrefs.SetInt("tsunamiAbility", 7);
	            PlayerPrefs.SetInt("earthquakeAbility", 7);
	            PlayerPrefs.SetInt("protectAbility", 7);
	        }
			else
			{
	            //Stats.
	            PlayerPrefs.SetInt("playerLevel", 1);
	            // A normal character starts at level 1 with no unspent points, all four stats at
	            // 10 and 250 gold.
	            PlayerPrefs.SetInt("playerXP", 0);
	            PlayerPrefs.SetInt("playerCurrentHP", 300);
	            PlayerPrefs.SetInt("playerMaxHP", 250);
	            PlayerPrefs.SetInt("playerCurrentMP", 100);
	            PlayerPrefs.SetInt("playerMaxMP", 100);
	            PlayerPrefs.SetInt("playerSkillPoint", 0);
	            PlayerPrefs.SetInt("playerStatPoint", 0);
	            PlayerPrefs.SetInt("playerAbilityPoint", 0);
	            PlayerPrefs.SetInt("strengthStat", 10);
	            PlayerPrefs.SetInt("dexterityStat", 10);
	            PlayerPrefs.SetInt("vitalityStat", 10);
	            PlayerPrefs.SetInt("magicStat", 10);	
	            PlayerPrefs.SetInt("totalGold", 250);
	            //Skills.
	            PlayerPrefs.SetInt("swordSkill", 0);
	            PlayerPrefs.SetInt("axeSkill", 0);
	            PlayerPrefs.SetInt("hammerSkill", 0);
	            PlayerPrefs.SetInt("attackMagicSkill", 0);
	            PlayerPrefs.SetInt("defenseMagicSkill", 0);
	            PlayerPrefs.SetInt("luckSkill", 0);
	            PlayerPrefs.SetInt("barterSkill", 0);
	            PlayerPrefs.SetInt("bowSkill", 0);
	            PlayerPrefs.SetInt("learningSkill", 0);
	            PlayerPrefs.SetInt("critStrikeSkill", 0);
	            //Abilities.
	            PlayerPrefs.SetInt("igniteAbility", 1);
	            // Only the first four abilities start at 1; all the others start at 0.
	            PlayerPrefs.SetInt("waterStrikeAbility", 1);
	            PlayerPrefs.SetInt("hurlRockAbility", 1);
	            PlayerPrefs.SetInt("waterShieldAbility", 1);
	            PlayerPrefs.SetInt("fireballAbility", 0);
	            PlayerPrefs.SetInt("iceShardAbility", 0);
	            PlayerPrefs.SetInt("tangleAbility", 0);
	            PlayerPrefs.SetInt("earthShieldAbility", 0);
	            PlayerPrefs.SetInt("fireStrikeAbility", 0);
	            PlayerPrefs.SetInt("hailAbility", 0);
	            PlayerPrefs.SetInt("spikesAbility", 0);
	            PlayerPrefs.SetInt("fireShieldAbility", 0);
	            PlayerPrefs.SetInt("magmaWaveAbility", 0);
	            PlayerPrefs.SetInt("tsunamiAbility", 0);
	            PlayerPrefs.SetInt("earthquakeAbility", 0);
	            PlayerPrefs.SetInt("protectAbility", 0);
			}
			
			//Quests.
			PlayerPrefs.SetString("questData", ";100000;25000;1;75;;Tyler the Creator;Defeat Tyler the Creator;2;0;0");
			
			// These three flags also start at 0, so a new character begins without them set.
			PlayerPrefs.SetInt("likedCS", 0);
			PlayerPrefs.SetInt("likedDestiny", 0);
			PlayerPrefs.SetInt("reviewed", 0);
			
			//Options.
			PlayerPrefs.SetFloat("volume", 1f);
			// The options and all three storage slots are reset as well, so a new character does
			// not inherit an earlier save's storage.
			PlayerPrefs.SetInt("updatedItems", 1);
			PlayerPrefs.SetString("storage1", string.Empty);
			PlayerPrefs.SetString("storage2", string.Empty);
			PlayerPrefs.SetString("storage3", string.Empty);
			
			// Save writes the keys to disk before the scene change, so the new save does not
			// depend on the game closing normally later.
			PlayerPrefs.Save();
			
			// Loads the scene at build index 9 in the build settings.
			Application.LoadLevel(9);
		}
	}
	
	/// <summary>
	/// Window callback passed to GUI.Window. Its coordinates are relative to the window, and it
	/// runs on every OnGUI pass, so the hair color at its end is recomputed every frame.
	/// </summary>
	void OptionsWin(int windowID)
	{
		//Face change.
		if (GUI.Button(new Rect(50, 160, 60, 60), "<"))
		{
            // Stepping clamps rather than wraps: pressing '<' at index 0 stays at 0, and the
            // texture is still rebuilt.
            selectedFace--;
			
			if (selectedFace < 0)
                selectedFace = 0;
			
			character.GetComponentInChildren<SkinnedMeshRenderer>().material.mainTexture = BuildHero.GenerateTexture(faceOps[selectedFace], shirtOps, pantOps, gloveOps, bootOps);
		}
		
		GUI.Label(new Rect(180, 170, 100, 60), "Skin", "PlainText");

		if (GUI.Button(new Rect(290, 160, 60, 60), ">"))
		{
            selectedFace++;
			
			// With 5 faces, pressing '>' at index 4 gives 5, which is clamped back to 4.
			if (selectedFace >= faceOps.Length)
                selectedFace = faceOps.Length - 1;
			
			character.GetComponentInChildren<SkinnedMeshRenderer>().material.mainTexture = BuildHero.GenerateTexture(faceOps[selectedFace], shirtOps, pantOps, gloveOps, bootOps);
		}
		
		//Hair change.
		if (GUI.Button(new Rect(50, 220, 60, 60), "<"))
		{
            selectedHair--;
			
			if (selectedHair < 0)
                selectedHair = 0;
			
            // Destroy only takes effect at the end of the frame, but the reference is replaced
            // immediately, so Update colors the new hair.
            Destroy(hair);
            hair = Instantiate(hairOps[selectedHair], hairBone.position, hairBone.rotation) as GameObject;
            hair.transform.parent = hairBone.transform;
		}
		
		GUI.Label(new Rect(180, 230, 100, 60), "Hair", "PlainText");

		if (GUI.Button(new Rect(290, 220, 60, 60), ">"))
		{
			selectedHair++;
			
			if (selectedHair >= hairOps.Length)
                selectedHair = hairOps.Length - 1;
			
			Destroy(hair);
            hair = Instantiate(hairOps[selectedHair], hairBone.position, hairBone.rotation) as GameObject;
            hair.transform.parent = hairBone.transform;
		}

        //Hair color change.
        GUI.Label(new Rect(50, 300, 300, 40), "Hair Color:", "PlainText");
        
        // The hair slider ranges from 0 to 100.
        HairColor = GUI.HorizontalSlider(new Rect(50, 350, 300, 20), HairColor, 0, 100);

        // The range is split into two halves. A value of 25 gives t = 0.5 between clr[0] and
        // clr[1]; 75 gives (75 - 50) / 50 = 0.5 between clr[1] and clr[2]; exactly 50 falls in the
        // second half and yields clr[1].
        if (HairColor < 50)
            Hairclr = Color.Lerp(clr[0], clr[1], HairColor / 50);
        else
            Hairclr = Color.Lerp(clr[1], clr[2], (HairColor-50) / 50);
	}
	
	/// <summary>
	/// Rebuilds the body for gender selection 0 or 1: it destroys the current body, spawns the
	/// matching gender prefab at the player marker, spawns hair with the current hair index under
	/// hairBone and reapplies the face texture. With id 0 and any other selection, the body is
	/// destroyed and nothing is spawned.
	/// </summary>
	void Change(int id, int selection)
	{
		if (id == 0)
		{
			Destroy(character);
			
			if (selection == 0)
			{
				character = Instantiate(genderOps[0], playerGO.transform.position, playerGO.transform.rotation) as GameObject;
                hair = Instantiate(hairOps[selectedHair], hairBone.position, hairBone.rotation) as GameObject;
                hair.transform.parent = hairBone.transform;
				character.GetComponentInChildren<SkinnedMeshRenderer>().material.mainTexture = BuildHero.GenerateTexture(faceOps[selectedFace], shirtOps, pantOps, gloveOps, bootOps);
			}
			
			else if (selection == 1)
			{
				character = Instantiate(genderOps[1], playerGO.transform.position, playerGO.transform.rotation) as GameObject;
                hair = Instantiate(hairOps[selectedHair], hairBone.position, hairBone.rotation) as GameObject;
                hair.transform.parent = hairBone.transform;
				character.GetComponentInChildren<SkinnedMeshRenderer>().material.mainTexture = BuildHero.GenerateTexture(faceOps[selectedFace], shirtOps, pantOps, gloveOps, bootOps);
			}
		}
	}
	
	void Update()
	{
		// Only y comes from the slider; x, z and w are copied from the current rotation, so the
		// quaternion is built component by component rather than from an angle.
		character.transform.rotation = new Quaternion(character.transform.rotation.x, playerRot, character.transform.rotation.z, character.transform.rotation.w);

        // Unity's == treats a destroyed object as null, so this also covers destroyed hair: the
        // mount is looked up again instead of coloring. Reading material gives each hair its own
        // material instance to color.
        if (hair == null)
        {
            hairBone = GameObject.Find("hairMount").transform;
        }
		else
            hair.GetComponent<MeshRenderer>().material.color = Hairclr;
	}
}
