/*
 * Draws the game's immediate-mode HUD and its full-screen menus, and passes their button presses
 * on to the player, spell, save and control components. The integer Menus works as a state
 * machine: every GUI pass, OnGUI either draws the in-game bars (0) or opens one window function.
 * These are inventory (1), character sheet (2), pause (3), spellbook and quests (4), developer
 * console (5), death screen (6) and review prompt (-1). Each window returns Menus to 0 when Escape
 * is held or a close button is pressed, and PauseGame and UnPauseGame bracket the windows that
 * stop time. Inventory, equipment and quest data are re-split from the player's delimited strings
 * on every draw, so only the selected-item text fields carry state between passes. Start must run
 * before the first OnGUI, because it resolves the scene components that the window code
 * dereferences.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class HUD : MonoBehaviour {
	//Cached Components
	public Destiny destiny;
	public Player player;
	/// <summary>
	/// Its position is copied into tc.targetLocation whenever a menu opens, so the tap controller's
	/// destination becomes the spot the player already stands on.
	/// </summary>
	public Transform playerPrefab;
	public GUISkin skin;

	//Textures
	public Texture coinStack;
	public Texture InvIcon;
	public Texture CharIcon;
	public Texture SpellIcon;
	public Texture MenuIcon;
	public Texture HealthBar;
	public Texture ManaBar;
	public Texture PlayerBar;
	/// <summary>
	/// Background strip drawn behind the developer console's text field and Submit button.
	/// </summary>
	public Texture lolbg;
	
	//Menu Ints
	public int Menus;
	/// <summary>
	/// 0 shows the pause list and 1 the options panel; holding Escape in the pause window always
	/// sets it back to 0.
	/// </summary>
	public int PauseMenus;
	public int IAPMenus;

	private float savedTimeScale;
	public int SettingsInt;
	public string[] SettingsStrings = new string[]{
		"Graphics",
		"Audio"
	};
	/// <summary>
	/// Console input; on Submit it is split on spaces, acted on, then cleared.
	/// </summary>
	public string cmd=string.Empty;
	public int cheatMode;
	
	/// <summary>
	/// Toolbar index in the character window: 0 shows stats with Add Point buttons, any other value
	/// shows skills.
	/// </summary>
	public int CharSelection;
	public string[] CharSelectionItems = new string[]{
		"Stats",
		"Skills"
	};
	
	//GUI Styles
	public GUIStyle smallButton;
	public GUIStyle goldFont;
	public GUIStyle lvlfont;
	public GUIStyle deadFont;
	public Texture EmptyInvIcon;
	public GUIStyle InvButton;
	
	//Private vars
	private int gamePaused;
	
	//Equipment Fields
	public Camera EquipCam;
	/// <summary>
	/// canInteract is set false whenever a menu opens and true again when it closes.
	/// </summary>
	public Interactor inter;
	public TapControl tc;
	public Spells spells;
	/// <summary>
	/// BuildChar is called after every stat or skill point is spent, so the hero is rebuilt from
	/// the new values at once.
	/// </summary>
	BuildHero bh;
	private int totalDmg;
	private int totalDef;

	/// <summary>
	/// Indexed directly by QualitySettings.masterTextureLimit, so the limit must stay in 0..3.
	/// </summary>
	private string[] TextureSettingOps = new string[]{"High", "Medium", "Low", "Minimal"};
	/// <summary>
	/// Indexed by antiAliasing/2: 0→"Off", 2→index 1, 4→index 2, 8→index 4; the options cycle never
	/// sets 6, so index 3 is never read.
	/// </summary>
	private string[] AASettingOps = new string[]{"Off", "2X Multi-Sampling", "4X Multi-Sampling", "", "8X Multi-Sampling"};
	public int hotkeyedSlot;
	public int hotkeyIcon;
	/* InvItems */
	
	//World inv
	private int InvRows = 4; 
	private int InvCols = 4;
	
	public int slotIconID;
	/// <summary>
	/// Field initializers run once when the component is created, so the cell size is fixed from
	/// the resolution at that moment: at 1280x720 a cell is 160 wide and 720/4-30 = 150 tall.
	/// </summary>
	private int ButtonWidth = Screen.width / 8;
	private int ButtonHeight = Screen.height / 4 - 30;


	/// <summary>
	/// Grid index of the selected bag item, passed to player.Use and player.RemoveItem.
	/// </summary>
	public int slotID;
	/// <summary>
	/// Indexed by field 1 of an item record in both the bag and the equipment slots.
	/// </summary>
	public Texture[] itemIcons;
	public string itemName=string.Empty;
	public string itemType;
	public int itemValue;
	public int itemQuan;
	public string itemStats;
	public GUIStyle QuanLabel;
	public string[] InvOps = new string[]{
		"Bag",
		"Equipment"
	};
	
	public int InvPage;
	
	//world sfx
	public AudioClip[] invsfx;
	
	//Player equipped stuff
	public Texture EquipmentBG;
	/// <summary>
	/// Details of the item already equipped in the slot that the selected bag item would occupy,
	/// shown under it for comparison; the name stays empty when that slot is empty.
	/// </summary>
	public string playerItemName = string.Empty; 
	public string playerItemType = string.Empty; 
	public int playerItemValue;
	public string playerItemStats;
	
	/* EQ */
	
	//InvButtonStyles
	public GUIStyle[] InvButtonz;
	/// <summary>
	/// Empty-slot icons indexed by equipment slot number, read for slots 0–7 (left and right
	/// columns).
	/// </summary>
	public Texture[] eqEmptyIcoL;
	public string EquipName=string.Empty;
	public string EquipStats;
	/// <summary>
	/// Equipment slot number of the selected worn item, passed to player.Unequip.
	/// </summary>
	public int EqSlotID;
	public string EquipType;
	public int EquipValue;
	
	/* Magic */
	
	//Active Icon
	public int SelectedSpell;
	//Spell Icons (match spell names for efficiency)
	public Texture[] spellIcons;
	public string[] spellNames;
	public string[] spellDescs;
	public int[] spellMaxLevels;
	public int[] spellRequiredLevels;
	public int[] spellCost;
	public int[] spellDamage;
	public int activeSpell;
	
	
	public string spellDesc = string.Empty;
	public string spellCostS = string.Empty;
	public string spellDamageS = string.Empty;
	public string spellName = string.Empty;
	
	public int SpellMenus;
	
	/// <summary>
	/// Quest list as last parsed from player.questData; Abandon Quest removes entry questID from
	/// this array rather than from a fresh split.
	/// </summary>
	private string[] quests;
	private int questID;
	public string questName=string.Empty;
	public string questInfo=string.Empty;
	public string questStatus=string.Empty;
	public string questRewards=string.Empty;
	/// <summary>
	/// Set when the selected quest's giver code is neither "0" nor "1", and hides the Abandon Quest
	/// button.
	/// </summary>
	private bool isMainQuest;
	
	
	/// <summary>
	/// Full-screen overlay whose alpha Update sets from missing health every frame.
	/// </summary>
	public GUITexture bloodGUI1;
    GUITexture hotkeybar;
	private Rect bloodRect;
	
	public string s1=string.Empty;
	
	//Controller Switchboard
	private bool useJoystick;
	private bool autoRun;
	public ControllerSwitch conswit;
	/// <summary>
	/// Enabled only while the Equipment page is open; its ImageTest texture is drawn as the hero
	/// preview.
	/// </summary>
	public CamController cc;
	//Event Listeners
	void Start(){
		// Time.timeScale is global and survives scene loads, and several menus set it to 0, so a
		// new scene starts it back at 1.
		Time.timeScale=1f;
		//GetLocalVariables
		inter = GameObject.Find("Camera").GetComponent<Interactor>();
		tc = GameObject.Find("Player").GetComponent<TapControl>();
		spells = GameObject.Find("Spells").GetComponent<Spells>();
		hotkeybar = GameObject.Find("hotkeyBar").GetComponent<GUITexture>();
		bh = GameObject.Find("Player").GetComponent<BuildHero>();
		
		// Restores the saved spell hotkey into the tap controller, the joystick camera controller
		// and the cast icon, the same writes the spellbook's Equip button makes.
		tc.activeSpell = player.spellHotkey;
		conswit.camControl.activeSpell = player.spellHotkey;
		tc.spellCast.texture = spellIcons[player.spellHotkey];
		
		// Negative half-screen offsets centre a screen-sized rectangle on the GUITexture's
		// position.
		bloodRect = new Rect(-Screen.width/2, -Screen.height/2, Screen.width, Screen.height);
		bloodGUI1.pixelInset = bloodRect;
		// Random.Range with int arguments excludes the upper bound, so it yields 1, 2 or 3 and the
		// review prompt appears on about one load in three of scene 4, only until "reviewed" is
		// set.
		if(Application.loadedLevel==4 && PlayerPrefs.GetInt("reviewed")==0 && UnityEngine.Random.Range(1,4)==1) {
			Menus=-1;
		}
		//Control CHeck
		if(PlayerPrefs.GetInt("controlOption")==0) {
			useJoystick = false;
		} else {
			useJoystick = true;
		}
		//Autorun Check
		if(PlayerPrefs.GetInt("autorun")==0) {
			autoRun = false;
		} else {
			autoRun = true;
		}
	}
	
	/// <summary>
	/// Unity calls OnGUI several times per frame (layout, repaint and input events), so the state
	/// changes below can happen in any of these passes and are all idempotent per pass.
	/// </summary>
	public void OnGUI(){
		GUI.skin = skin;
		// Hotkey widgets owned by the tap controller would otherwise draw over the full-screen
		// windows.
		if(Menus!=0) {
			tc.spellCast.enabled=false;
			tc.itemHotkey.enabled=false;
			tc.manaHotkey.enabled=false;
			tc.hotkeyBar.enabled=false;
		}else{
			tc.spellCast.enabled=true;	
			tc.itemHotkey.enabled=true;
			tc.manaHotkey.enabled=true;
			tc.hotkeyBar.enabled=true;
		}
		// The review prompt calls PauseGame on every pass it is shown; UnPauseGame runs from
		// either of its buttons.
		if(Menus==-1) {
				PauseGame();
				GUI.Window(0, new Rect(-5,-25,Screen.width+10,Screen.height+45), ReviewWin, "");
		}
		if(Menus==0) { //INGAME BARS
			// The death screen takes over from the next pass; the bars still finish drawing on
			// this one.
			if(player.isDead) {
				Menus=6;
			}
			// Menus 1 never calls PauseGame, so in scene 5 enemies are stopped by disabling every
			// AI component on objects tagged ENEMY; InvWin's Escape path enables them again.
			if(GUI.Button(new Rect(Screen.width - 70, 10, 50, 50), InvIcon, "PlainText")) {
				//If in dungeon, disable ai
				if(Application.loadedLevel==5) {
					GameObject[] aiUnits = GameObject.FindGameObjectsWithTag("ENEMY");
					foreach(GameObject obj in aiUnits) {
						obj.GetComponent<AI>().enabled=false;	
						Debug.Log("Disabled AI unit!");
					}
				}
				tc.targetLocation =playerPrefab.position;
				Menus=1;	
				AudioSource.PlayClipAtPoint(invsfx[2], GameObject.Find("Camera").transform.position);
				inter.canInteract=false;
				// Only tap control is switched off while the bag is open; in joystick mode tc
				// stays enabled.
				if(PlayerPrefs.GetInt("controlOption")==0) {
					tc.enabled=false;
				}
				// Tells the animation controller the bag is open; Update also keeps the idle
				// animation playing in that state.
				tc.animationController.inInv = true;
			}
			if(GUI.Button(new Rect(Screen.width - 140, 10, 50, 50), CharIcon, "PlainText")) {
				Menus=2;
				AudioSource.PlayClipAtPoint(invsfx[2], GameObject.Find("Camera").transform.position);
				inter.canInteract=false;
				tc.targetLocation =playerPrefab.position;
			}
			if(GUI.Button(new Rect(Screen.width - 210, 10, 50, 50), SpellIcon, "PlainText")) {
				Menus=4;
				AudioSource.PlayClipAtPoint(invsfx[2], GameObject.Find("Camera").transform.position);
				inter.canInteract=false;
				tc.targetLocation =playerPrefab.position;
			}
			// && binds tighter than ||, so this reads as (Menu key held and not paused) or (menu
			// button pressed and not paused).
			if(Input.GetKey(KeyCode.Menu) && gamePaused==0 || (GUI.Button(new Rect(Screen.width - 280, 10, 50, 50), MenuIcon, "PlainText")) && gamePaused==0) {
				Menus=3;
				AudioSource.PlayClipAtPoint(invsfx[2], GameObject.Find("Camera").transform.position);
				gamePaused=1;	
				inter.canInteract=false;
				tc.targetLocation =playerPrefab.position;
			}
			
			//Items
			GUI.Label(new Rect(70, Screen.height - 45, 150, 40), player.totalGold.ToString("n0"), goldFont);
			
			GUI.DrawTexture(new Rect(0, Screen.height - 64, 64, 64), coinStack);
			
			GUI.DrawTexture(new Rect(10, 10, 275, 110), PlayerBar);
			GUI.Label(new Rect(10, 25, 105, 60), player.playerLevel.ToString(), deadFont);
			
			GUI.Label(new Rect(50, 85, 30,20), "LVL", lvlfont);
			
			// Bar width is 145 pixels scaled by the current/max ratio: 50 of 200 HP gives 145*0.25
			// = 36.25; the float casts keep the ratio from truncating to 0.
			GUI.DrawTexture(new Rect(115, 27, 145*((float)player.playerCurrentHP/(float)player.playerMaxHP), 11), HealthBar);
			GUI.DrawTexture(new Rect(115, 45, 145*((float)player.playerCurrentMP/(float)player.playerMaxMP), 11), ManaBar);
			
			// Location caption depends on the loaded scene index; scene 5 shows the player's
			// dungeon level number.
			if(Application.loadedLevel==5) {
				GUI.Label(new Rect(Screen.width - 115, Screen.height - 45, 100, 40), "Level "+player.CurrentDungeonLevel.ToString(), goldFont);
			}else if(Application.loadedLevel==4) {
				GUI.Label(new Rect(Screen.width - 115, Screen.height - 45, 100, 40), "Oakvale", goldFont);
			}else if(Application.loadedLevel==13) {
				GUI.Label(new Rect(Screen.width - 170, Screen.height - 45, 185, 40), "Arena Dungeon", goldFont);
			}else if(Application.loadedLevel==14) {
				GUI.Label(new Rect(Screen.width - 115, Screen.height - 45, 100, 40), "Arena", goldFont);
			}
			
			
			GUI.Label(new Rect(Screen.width/2 - 25, Screen.height - 40, 35, 35), player.healthPots.ToString(), goldFont);
			
			GUI.Label(new Rect(Screen.width/2 + 45, Screen.height - 40, 35, 35), player.manaPots.ToString(), goldFont);
			
		}
		// Drawn without PauseGame, so time keeps running while the bag is open.
		if(Menus==1) { // Inv
		GUI.Window(0, new Rect(-5,-25,Screen.width+10,Screen.height+45), InvWin, "");			
		}
		if(Menus==2) {
			PauseGame();
			GUI.Window(0, new Rect(-5,-25,Screen.width+10,Screen.height+45), CharWin, "");
		}
		if(Menus==3) {
			PauseGame();
			// The pause window is narrower than the others, starting 200 pixels in from the left.
			GUI.Window(0, new Rect(200,-25,Screen.width-390,Screen.height+45), PauseWin, "");
		}
		if(Menus==4) {
			PauseGame();
			GUI.Window(0, new Rect(-5,-25,Screen.width+10,Screen.height+45), SpellBook, "");
		}
		
		// Holding F6 and Escape together opens the console in any menu state, except in demo
		// builds; tap control and interaction are switched off until Submit turns them back on.
		if(Input.GetKey(KeyCode.F6) && Input.GetKey(KeyCode.Escape) && !Destiny.isDemo) {
			//Enable Dev. Console!!
			Menus=5;
			tc.enabled=false;
			inter.enabled=false;
		}
		if(Menus==5) {
			GUI.DrawTexture(new Rect(0,Screen.height-60,Screen.width,60), lolbg);
			cmd = GUI.TextField(new Rect(20,Screen.height-40, (Screen.width-200),50), cmd, "LegendaryText");
			GUI.Label(new Rect(200,200,300,30), s1,"LegendaryText");
			GUI.Label(new Rect(Screen.width/2,Screen.height-100,Screen.width/2,30), "Destiny Developer Console - Copyright 2007-2011 Concept Beltanix, LLC.", lvlfont);
			if(GUI.Button(new Rect(Screen.width-170,Screen.height-55,150,64), "Submit")) {
				// The first word picks the command and the second is its argument: "gold 250"
				// calls AddGold(250), "exp 100" AddXP(100), "additem" passes the second word as
				// given; any other first word just closes the console.
				string[] cmdSplit = cmd.Split(new char[]{' '});
				if(cmdSplit[0]=="exit") {
					Application.Quit();
				}else if(cmdSplit[0]=="gold") {
					player.AddGold(Convert.ToInt32(cmdSplit[1]));
				}else if(cmdSplit[0]=="additem") {
					player.AddItem(cmdSplit[1]);
				}else if(cmdSplit[0]=="exp") {
					player.AddXP(Convert.ToInt32(cmdSplit[1]));
				}
				// Every Submit, recognised or not, clears the input and returns to the in-game
				// HUD.
				cmd=string.Empty;
				Menus=0;
				tc.enabled=true;
				inter.enabled=true;
			}
		}
		if(Menus==6) {
			// The death screen hides every hotkey widget and disables control and interaction,
			// leaving the return button as the only way out.
			tc.itemHotkey.enabled=false;
			tc.spellCast.enabled=false;
			tc.manaHotkey.enabled=false;
			hotkeybar.enabled=false;
			inter.enabled=false;
			tc.enabled=false;
			GUI.Label(new Rect(0,100,Screen.width,60), "Your hero has perished.", deadFont);
			
			if(GUI.Button(new Rect(200,Screen.height-150, Screen.width-400,70), "Return to Town")) {
				//Lose an eighth of gold
				int loseGold = player.totalGold/8;
				player.DeductGold(loseGold);
				//And 1/16th xp
				int loseXP = player.playerXP/16;
				player.DeductXP(loseXP);
				player.playerCurrentHP = player.playerMaxHP/2;
				destiny.SaveGame();
				Application.LoadLevel(4);	
			}
		}
	}
	
	/// <summary>
	/// Bag and equipment window; page 0 lists bag items with Use/Equip/Drop, page 1 shows worn gear
	/// on a camera-rendered preview with Unequip.
	/// </summary>
	private void InvWin(int windowID) {
		// Undoes everything the inventory button set up: page reset, preview camera off,
		// interaction and tap control restored, animation flag cleared, and in scene 5 the ENEMY
		// AI components re-enabled.
		if(Input.GetKey(KeyCode.Escape)){
			InvPage=0;
			EquipCam.enabled=false;
			cc.enabled=false;
			Menus=0;
			AudioSource.PlayClipAtPoint(invsfx[2], GameObject.Find("Camera").transform.position);
			inter.canInteract=true;	
			if(PlayerPrefs.GetInt("controlOption")==0) {
				tc.enabled=true;
			}
			tc.animationController.inInv = false;
			if(Application.loadedLevel==5) {
				GameObject[] aiUnits = GameObject.FindGameObjectsWithTag("ENEMY");
				foreach(GameObject obj in aiUnits) {
					obj.GetComponent<AI>().enabled=true;	
					Debug.Log("enabled AI unit!");
				}
			}
		}
		
		InvPage = GUI.Toolbar(new Rect(ButtonWidth*4+60, 100, Screen.width-ButtonWidth*4-100, 50), InvPage, InvOps);
		GUI.Box(new Rect(ButtonWidth*4+60, 150, Screen.width-ButtonWidth*4-100, Screen.height-175), "");
		// Bag items are separated by '|' and each item's fields by ','; field 0 is the name, 1 the
		// icon index, 2 the type code, 3 the value, 4 a quantity flag, 5 the quantity, 6 the stats
		// list and 7 the button style index.
		string[] inventory = player.playerItems.Split(new char[]{'|'});
		if(InvPage==0) { //ITEM PAGE	
		
		// Leaving the Equipment page for the Item page turns the preview camera and its controller
		// off again.
		if(EquipCam.enabled == true) {
			EquipCam.enabled = false;
			cc.enabled =false;
		}
		
		int invNumber = 0;
		
		/* Additional Informative Details about Items */
		if(itemName != string.Empty) {
			GUI.Label(new Rect(ButtonWidth*4+75, 160, Screen.width, 20), itemName, "InvItemLabel");
			GUI.Label(new Rect(ButtonWidth*4+75, 190, Screen.width-550, 20), itemType, "LightText");
			GUI.Label(new Rect(ButtonWidth*4+75, 220, Screen.width-550, 20), "Value: "+itemValue, "LightText");
			GUI.Label(new Rect(ButtonWidth*4+75, 240, Screen.width-550, 50), itemStats, "LightText");
			
			if(playerItemName != string.Empty){
			 GUI.Label(new Rect(ButtonWidth*4+75, 285, Screen.width-550, 20), playerItemName, "InvItemLabel");
			 GUI.Label(new Rect(ButtonWidth*4+75, 315, Screen.width-550, 20), itemType+" (Currently Equipped)", "LightText");
			 GUI.Label(new Rect(ButtonWidth*4+75, 345, Screen.width-550, 20), "Value: "+playerItemValue.ToString("n0"), "LightText");
			 GUI.Label(new Rect(ButtonWidth*4+75, 365, Screen.width-550, 50), playerItemStats, "LightText");
			}
			
			// Consumables get Use and any other type except "Quest Item" gets Equip, both through
			// player.Use; quest items only get Drop.
			if(itemType=="Consumable"){
			 if(GUI.Button(new Rect(ButtonWidth*4+60, Screen.height-70, (Screen.width-ButtonWidth*4-100)/2, 50), "Use")){
			 player.Use(slotID);
			 AudioSource.PlayClipAtPoint(invsfx[4], GameObject.Find("Camera").transform.position);
			   itemName=string.Empty;
			
			 }
			}else if(itemType!="Quest Item"){
			 if(GUI.Button(new Rect(ButtonWidth*4+60, Screen.height-70, (Screen.width-ButtonWidth*4-100)/2, 50), "Equip")){
			  player.Use(slotID);
			  AudioSource.PlayClipAtPoint(invsfx[0], GameObject.Find("Camera").transform.position);
			  itemName=string.Empty;			
			 }
			}
			// Drop removes the item by grid slot and saves straight away.
			if(GUI.Button(new Rect(ButtonWidth*4+60+(Screen.width-ButtonWidth*4-100)/2, Screen.height-70, (Screen.width-ButtonWidth*4-100)/2, 50), "Drop")){
			  	player.RemoveItem(slotID);
			  	AudioSource.PlayClipAtPoint(invsfx[3], GameObject.Find("Camera").transform.position);
			  	itemName=string.Empty;
				destiny.SaveGame();
			 }
		}
		
		// Cells are walked row by row with invNumber counting them, so the first 16 items fill the
		// grid; the empty-string check matters because splitting an empty string still yields one
		// empty element.
		for(int Row=0; Row<InvRows; Row++) {
			for(int Col=0; Col<InvCols; Col++) {
				string[] tmpEq = player.playerEquipped.Split(new char[]{'|'});
				
				if(invNumber < inventory.Length && player.playerItems != string.Empty) {
					//This takes each item and adds it to an array
					string[] details = inventory[invNumber].Split(new char[]{','});

				 
				 // Both the icon and the button style come straight from the item record, so those
				 // fields must be valid indices into itemIcons and InvButtonz.
				 if(GUI.Button(new Rect(50+Col*ButtonWidth, 100+Row*ButtonHeight, ButtonWidth, ButtonHeight), itemIcons[Convert.ToInt32(details[1])], InvButtonz[Convert.ToInt32(details[7])])) {
				 AudioSource.PlayClipAtPoint(invsfx[3], GameObject.Find("Camera").transform.position);
				 //Clears out the buffer, otherwise we'll get overlap!
				 itemStats=string.Empty;
				 playerItemStats=string.Empty;
				 playerItemName=string.Empty;	
				
				 // Row-major index: row 2, column 1 gives 1 + 2*4 = 9, the same as invNumber for
				 // that cell.
				 slotID = (Col + Row * InvCols);		  
				 itemName = details[0];
				 // The type code is also used below as an index into the equipped list, so an
				 // item's type code is the equipment slot it would occupy.
				 itemType = player.GetType(Convert.ToInt32(details[2])); 
				 int tmpNum = Convert.ToInt32(details[2]);
				 itemValue = Convert.ToInt32(details[3]);
				 slotIconID = Convert.ToInt32(details[1]);
				
				//Now we're simply going to split up the stats
				string[] tmpAttr = details[6].Split(new char[]{';'});
				
				foreach(string tmp in tmpAttr) {
				 string[] tmpNum2 = tmp.Split(new char[]{':'});
				 if(tmpNum2[0]==("0") ) { 
				  itemStats = itemStats +"Damage: "+tmpNum2[1]+"\n"; 
				 }  if(tmpNum2[0]==("1") ) { 
				  itemStats = itemStats +"Defence: "+tmpNum2[1]+"\n"; 
				 }  if(tmpNum2[0]==("2") ) { 
				  itemStats = itemStats +"Strength: "+tmpNum2[1]+"\n"; 
				 } if(tmpNum2[0]==("3") ) { 
				  itemStats = itemStats +"Magic: "+tmpNum2[1]+"\n"; 
				 } if(tmpNum2[0]==("4") ) { 
				  itemStats = itemStats +"Dexterity: "+tmpNum2[1]+"\n"; 
				 } if(tmpNum2[0]==("5") ) { 
				  itemStats = itemStats +"Vitality: "+tmpNum2[1]+"\n"; 
				 } if(tmpNum2[0]==("10") ) { 
				  itemStats = itemStats +"Fire Dmg/Def: "+tmpNum2[1]+"\n"; 
				 } if(tmpNum2[0]==("11") ) { 
				  itemStats = itemStats +"Shock Dmg/Def: "+tmpNum2[1]+"\n"; 
				 } if(tmpNum2[0]==("12") ) { 
				  itemStats = itemStats +"Earth Dmg/Def: "+tmpNum2[1]+"\n"; 
				 } if(tmpNum2[0]==("13") ) { 
				  itemStats = itemStats +"Water Dmg/Def: "+tmpNum2[1]+"\n"; 
				 } if(tmpNum2[0]==("14") ) { 
				  itemStats = itemStats +"Barter: "+tmpNum2[1]+"\n"; 
				 } if(tmpNum2[0]==("15") ) { 
				  itemStats = itemStats +"Learning: "+tmpNum2[1]+"\n"; 
				 } if(tmpNum2[0]==("16") ) { 
				  itemStats = itemStats +"Bow: "+tmpNum2[1]+"\n"; 
				 } if(tmpNum2[0]==("17") ) { 
				  itemStats = itemStats +"Luck: "+tmpNum2[1]+"\n"; 
				 } if(tmpNum2[0]==("18") ) { 
				  itemStats = itemStats +"Crit. Strike: "+tmpNum2[1]+"\n"; 
				 } if(tmpNum2[0]==("19") ) { 
				  itemStats = itemStats +"Attack Magic: "+tmpNum2[1]+"\n"; 
				 } if(tmpNum2[0]==("20") ) { 
				  itemStats = itemStats +"Blocking: "+tmpNum2[1]+"\n"; 
				 }  if(tmpNum2[0]==("6") ){
				  itemStats += "Health: 500\n";
				 }  if(tmpNum2[0]==("7") ){
				  itemStats += "Mana: 250\n"; 
				 }
				
				}
				
					//Now we do the same for the users equipped gear..
					string[] tmpE = tmpEq[tmpNum].Split(new char[]{','});
					if(tmpEq[tmpNum] != string.Empty) {
						playerItemName = tmpE[0];
						playerItemValue = Convert.ToInt32(tmpE[3]);

						string[] tmpAttr2 = tmpE[6].Split(new char[]{';'});
				
						foreach(string tmp in tmpAttr2) {
							string[] tmpNum2 = tmp.Split(new char[]{':'});
							if(tmpNum2[0]==("0") ) { 
								playerItemStats = playerItemStats +"Damage: "+tmpNum2[1]+"\n"; 
							}  if(tmpNum2[0]==("1") ) { 
								playerItemStats = playerItemStats +"Defence: "+tmpNum2[1]+"\n"; 
							}  if(tmpNum2[0]==("2") ) { 
								playerItemStats = playerItemStats +"Strength: "+tmpNum2[1]+"\n"; 
							} if(tmpNum2[0]==("3") ) { 
								playerItemStats = playerItemStats +"Magic: "+tmpNum2[1]+"\n"; 
							} if(tmpNum2[0]==("4") ) { 
								playerItemStats = playerItemStats +"Dexterity: "+tmpNum2[1]+"\n"; 
							} if(tmpNum2[0]==("5") ) { 
								playerItemStats = playerItemStats +"Vitality: "+tmpNum2[1]+"\n"; 
							} if(tmpNum2[0]==("10") ) { 
								playerItemStats = playerItemStats +"Fire Dmg/Def: "+tmpNum2[1]+"\n"; 
							} if(tmpNum2[0]==("11") ) { 
								playerItemStats = playerItemStats +"Shock Dmg/Def: "+tmpNum2[1]+"\n"; 
							} if(tmpNum2[0]==("12") ) { 
								playerItemStats = playerItemStats +"Earth Dmg/Def: "+tmpNum2[1]+"\n"; 
							} if(tmpNum2[0]==("13") ) { 
								playerItemStats = playerItemStats +"Water Dmg/Def: "+tmpNum2[1]+"\n"; 
							} if(tmpNum2[0]==("14") ) { 
								playerItemStats = playerItemStats +"Barter: "+tmpNum2[1]+"\n"; 
							} if(tmpNum2[0]==("15") ) { 
								playerItemStats = playerItemStats +"Learning: "+tmpNum2[1]+"\n"; 
							} if(tmpNum2[0]==("16") ) { 
								playerItemStats = playerItemStats +"Bow: "+tmpNum2[1]+"\n"; 
							} if(tmpNum2[0]==("17") ) { 
								playerItemStats = playerItemStats +"Luck: "+tmpNum2[1]+"\n"; 
							} if(tmpNum2[0]==("18") ) { 
								playerItemStats = playerItemStats +"Crit. Strike: "+tmpNum2[1]+"\n"; 
							} if(tmpNum2[0]==("19") ) { 
								playerItemStats = playerItemStats +"Attack Magic: "+tmpNum2[1]+"\n"; 
							} if(tmpNum2[0]==("20") ) { 
								playerItemStats = playerItemStats +"Blocking: "+tmpNum2[1]+"\n"; 
							} if(tmpNum2[0]==("21") ){
							 playerItemStats += "Health: 250\n";
				 			}  if(tmpNum2[0]==("22") ){
							 playerItemStats += "Health: 500\n";
				 			}  if(tmpNum2[0]==("23") ){
							 playerItemStats += "Health: 1000\n";
				 			}  if(tmpNum2[0]==("24") ){
							 playerItemStats += "Health: 2500\n";
				 			}  if(tmpNum2[0]==("25") ){
							 playerItemStats += "Mana: 250\n";
				 			}  if(tmpNum2[0]==("26") ){
							 playerItemStats += "Mana: 500\n";
				 			}  if(tmpNum2[0]==("27") ){
							 playerItemStats += "Mana: 1000\n";
				 			}  if(tmpNum2[0]==("28") ){
							 playerItemStats += "Mana: 2500\n";
				 			}
				
				}
				
					}
				
				 } if(details[4] == "1") {
				   itemQuan = Convert.ToInt32(details[5]);
				   GUI.Label(new Rect(50+Col*ButtonWidth, 100+Row*ButtonHeight, ButtonWidth, ButtonHeight), details[5], QuanLabel);
				 }
				} else {
				 // Unused cells draw as empty styled labels so the grid keeps its shape.
				 GUI.Label(new Rect(50+Col*ButtonWidth, 100+Row*ButtonHeight, ButtonWidth, ButtonHeight), "", InvButton);
				}
				invNumber++;
			}
		}
		}
		// Opening the Equipment page turns on the preview camera and its controller; the Item page
		// turns them off again.
		if(InvPage==1) {
		if(EquipCam.enabled != true){
			EquipCam.enabled = true;
			cc.enabled=true;
		}
		GUI.Box(new Rect(ButtonWidth+55, 100, ButtonWidth*2-10, Screen.height-(125+ButtonHeight)), "");
		GUI.DrawTexture(new Rect(ButtonWidth+65, 110, ButtonWidth*2-30, Screen.height-(145+ButtonHeight)), cc.ImageTest);
		/* Additional Informative Details about Items */
		if(EquipName != string.Empty) {
			GUI.Label(new Rect(ButtonWidth*4+75, 160, Screen.width-550, 20), EquipName, "InvItemLabel");
			GUI.Label(new Rect(ButtonWidth*4+75, 200, Screen.width-550, 20), EquipType, "LightText");
			GUI.Label(new Rect(ButtonWidth*4+75, 240, Screen.width-550, 20), "Value: "+EquipValue, "LightText");
			GUI.Label(new Rect(ButtonWidth*4+75, 260, Screen.width-550, 50), EquipStats, "LightText");
			if(GUI.Button(new Rect(ButtonWidth*4+60, Screen.height-80, (Screen.width-ButtonWidth*4-100)/2, 64), "Unequip")) {
			    player.Unequip(EqSlotID);
			    AudioSource.PlayClipAtPoint(invsfx[0], GameObject.Find("Camera").transform.position);
			    EquipName=string.Empty;		
			}
		}
		// Put all equipment elements inside of a group:
		GUI.BeginGroup( new Rect(50, 100, Screen.width /2, Screen.height-120), "" );
		
			// Worn gear is one '|'-separated list indexed by slot: 0–3 fill the left column, 4–7
			// the right column at x = ButtonWidth*3, and 10–11 the bottom row.
			string[] tmpEq = player.playerEquipped.Split(new char[]{'|'});
		
		int i=0;
		int j=4;
		int k=10;
		totalDef = 0;
		totalDmg = 0;
		//LEFT SIDE EQU
  		for(int r=0;r<4;r++) {
		//If there's an item equipped in this slot..
		if(tmpEq[i] != string.Empty){
			//Then we'll go ahead and grab all those details
			string[] tmpEqD = tmpEq[i].Split(new char[]{','});
			
			 //Now we're simply going to split up the stats
			 string[] tmpEqA = tmpEqD[6].Split(new char[]{';'});
			 // Clicking a worn item fills the Equip* fields, and they stay shown until another
			 // slot is clicked or Unequip clears the name.
			 if(GUI.Button(new Rect(0, r*ButtonHeight, ButtonWidth, ButtonHeight), itemIcons[Convert.ToInt32(tmpEqD[1])], InvButtonz[Convert.ToInt32(tmpEqD[7])])) {
			 AudioSource.PlayClipAtPoint(invsfx[3], GameObject.Find("Camera").transform.position);
			 EquipStats=string.Empty;
			
			 EqSlotID = i;
			 EquipName = tmpEqD[0];
			 EquipValue = Convert.ToInt32(tmpEqD[3]);
			 EquipType = player.GetType(Convert.ToInt32(tmpEqD[2]));
			 
			 foreach(string tmp in tmpEqA) {
				 string[] tmpStat = tmp.Split(new char[]{':'});
				 if(tmpStat[0]==("0") ) { 
				  EquipStats = EquipStats +"Damage: "+tmpStat[1]+"\n"; 
				 }  if(tmpStat[0]==("1") ) { 
				  EquipStats = EquipStats +"Defence: "+tmpStat[1]+"\n"; 
				 }  if(tmpStat[0]==("2") ) { 
				  EquipStats = EquipStats +"Strength: "+tmpStat[1]+"\n"; 
				 } if(tmpStat[0]==("3") ) { 
				  EquipStats = EquipStats +"Magic: "+tmpStat[1]+"\n"; 
				 } if(tmpStat[0]==("4") ) { 
				  EquipStats = EquipStats +"Dexterity: "+tmpStat[1]+"\n"; 
				 } if(tmpStat[0]==("5") ) { 
				  EquipStats = EquipStats +"Vitality: "+tmpStat[1]+"\n"; 
				 } if(tmpStat[0]==("10") ) { 
				  EquipStats = EquipStats +"Fire Dmg/Def: "+tmpStat[1]+"\n"; 
				 } if(tmpStat[0]==("11") ) { 
				  EquipStats = EquipStats +"Shock Dmg/Def: "+tmpStat[1]+"\n"; 
				 } if(tmpStat[0]==("12") ) { 
				  EquipStats = EquipStats +"Earth Dmg/Def: "+tmpStat[1]+"\n"; 
				 } if(tmpStat[0]==("13") ) { 
				  EquipStats = EquipStats +"Water Dmg/Def: "+tmpStat[1]+"\n"; 
				 } if(tmpStat[0]==("14") ) { 
				  EquipStats = EquipStats +"Barter: "+tmpStat[1]+"\n"; 
				 } if(tmpStat[0]==("15") ) { 
				  EquipStats = EquipStats +"Learning: "+tmpStat[1]+"\n"; 
				 } if(tmpStat[0]==("16") ) { 
				  EquipStats = EquipStats +"Bow: "+tmpStat[1]+"\n"; 
				 } if(tmpStat[0]==("17") ) { 
				  EquipStats = EquipStats +"Luck: "+tmpStat[1]+"\n"; 
				 } if(tmpStat[0]==("18") ) { 
				  EquipStats = EquipStats +"Crit. Strike: "+tmpStat[1]+"\n"; 
				 } if(tmpStat[0]==("19") ) { 
				  EquipStats = EquipStats +"Attack Magic: "+tmpStat[1]+"\n"; 
				 } if(tmpStat[0]==("20") ) { 
				  EquipStats = EquipStats +"Blocking: "+tmpStat[1]+"\n"; 
				 } if(tmpStat[0]==("21") ){
				  EquipStats += "Health: 250\n";
				 }  if(tmpStat[0]==("22") ){
				  EquipStats += "Health: 500\n";
				 }  if(tmpStat[0]==("23") ){
				  EquipStats += "Health: 1000\n";
				 }  if(tmpStat[0]==("24") ){
				  EquipStats += "Health: 2500\n";
				 }  if(tmpStat[0]==("25") ){
				  EquipStats += "Mana: 250\n";
				 }  if(tmpStat[0]==("26") ){
				  EquipStats += "Mana: 500\n";
				 }  if(tmpStat[0]==("27") ){
				  EquipStats += "Mana: 1000\n";
				 }  if(tmpStat[0]==("28") ){
				  EquipStats += "Mana: 2500\n";
				 }
				
			 }
			}
			
			} else {
			 GUI.Label(new Rect(0, r*ButtonHeight, ButtonWidth, ButtonHeight), eqEmptyIcoL[i], InvButton);
			}
			i++;
			}
		//RIGHT SIDE EQUIP
  		for(int r=0;r<4;r++) {
		//If there's an item equipped in this slot..
		if(tmpEq[j] != string.Empty){
			//Then we'll go ahead and grab all those details
			string[] tmpEqD = tmpEq[j].Split(new char[]{','});
				if(GUI.Button(new Rect(ButtonWidth*3, r*ButtonHeight, ButtonWidth, ButtonHeight), itemIcons[Convert.ToInt32(tmpEqD[1])], InvButtonz[Convert.ToInt32(tmpEqD[7])])) {
			 AudioSource.PlayClipAtPoint(invsfx[3], GameObject.Find("Camera").transform.position);
			 EquipStats=string.Empty;
			
			 EqSlotID = j;
			 EquipName = tmpEqD[0];
			 EquipValue = Convert.ToInt32(tmpEqD[3]);
			 EquipType = player.GetType(Convert.ToInt32(tmpEqD[2]));
			 //Now we're simply going to split up the stats
			 string[] tmpEqA = tmpEqD[6].Split(new char[]{';'});
			 foreach(string tmp in tmpEqA) {
				 string[] tmpStat = tmp.Split(new char[]{':'});
				 if(tmpStat[0]==("0") ) { 
				  EquipStats = EquipStats +"Damage: "+tmpStat[1]+"\n"; 
				 }  if(tmpStat[0]==("1") ) { 
				  EquipStats = EquipStats +"Defence: "+tmpStat[1]+"\n"; 
				 }  if(tmpStat[0]==("2") ) { 
				  EquipStats = EquipStats +"Strength: "+tmpStat[1]+"\n"; 
				 } if(tmpStat[0]==("3") ) { 
				  EquipStats = EquipStats +"Magic: "+tmpStat[1]+"\n"; 
				 } if(tmpStat[0]==("4") ) { 
				  EquipStats = EquipStats +"Dexterity: "+tmpStat[1]+"\n"; 
				 } if(tmpStat[0]==("5") ) { 
				  EquipStats = EquipStats +"Vitality: "+tmpStat[1]+"\n"; 
				 } if(tmpStat[0]==("6") ){
				  EquipStats += "Health: 250\n";
				 }  if(tmpStat[0]==("7") ){
				  EquipStats += "Health: 1000\n";
				 }if(tmpStat[0]==("8") ){
				  EquipStats += "Mana: 250\n";
				 }  if(tmpStat[0]==("9") ){
				  EquipStats += "Mana: 1000\n";
				 }
				}
				}
			} else {
			 GUI.Label(new Rect(ButtonWidth*3, r*ButtonHeight, ButtonWidth, ButtonHeight), eqEmptyIcoL[j], InvButton);
			}
			j++;
		}
		//Bottom Equip
		for(int r=0;r<2;r++) {
		//If there's an item equipped in this slot..
		if(tmpEq[k] != string.Empty){
			//Then we'll go ahead and grab all those details
			string[] tmpEqD = tmpEq[k].Split(new char[]{','});
			
			 if(GUI.Button(new Rect(ButtonWidth*(r+1), ButtonHeight*3, ButtonWidth, ButtonHeight), itemIcons[Convert.ToInt32(tmpEqD[1])], InvButtonz[Convert.ToInt32(tmpEqD[7])])) {
			 AudioSource.PlayClipAtPoint(invsfx[3], GameObject.Find("Camera").transform.position);
			 EquipStats=string.Empty;
			
			 EqSlotID = k;
			 EquipName = tmpEqD[0];
			 EquipValue = Convert.ToInt32(tmpEqD[3]);
			 EquipType = player.GetType(Convert.ToInt32(tmpEqD[2]));
			 //Now we're simply going to split up the stats
			 string[] tmpEqA = tmpEqD[6].Split(new char[]{';'});
			 foreach(string tmp in tmpEqA) {
				 string[] tmpStat = tmp.Split(new char[]{':'});
				 if(tmpStat[0]==("0") ) { 
				  EquipStats = EquipStats +"Damage: "+tmpStat[1]+"\n"; 
				 }  if(tmpStat[0]==("1") ) { 
				  EquipStats = EquipStats +"Defence: "+tmpStat[1]+"\n"; 
				 }  if(tmpStat[0]==("2") ) { 
				  EquipStats = EquipStats +"Strength: "+tmpStat[1]+"\n"; 
				 } if(tmpStat[0]==("3") ) { 
				  EquipStats = EquipStats +"Magic: "+tmpStat[1]+"\n"; 
				 } if(tmpStat[0]==("4") ) { 
				  EquipStats = EquipStats +"Dexterity: "+tmpStat[1]+"\n"; 
				 } if(tmpStat[0]==("5") ) { 
				  EquipStats = EquipStats +"Vitality: "+tmpStat[1]+"\n"; 
				 } if(tmpStat[0]==("6") ){
				  EquipStats += "Health: 250\n";
				 }  if(tmpStat[0]==("7") ){
				  EquipStats += "Health: 1000\n";
				 }  if(tmpStat[0]==("8") ){
				  EquipStats += "Mana: 250\n";
				 }  if(tmpStat[0]==("9") ){
				  EquipStats += "Mana: 1000\n";
				 }
				}
				}
			} else {
			 // Empty bottom slots draw a blank styled label rather than an eqEmptyIcoL icon.
			 GUI.Label(new Rect(ButtonWidth*(r+1), ButtonHeight*3, ButtonWidth, ButtonHeight), "", InvButton);
			}
			k++;
			}
		
		// End the group we started at the top
		GUI.EndGroup();
		}
	}
	/*==================================================*/
	/* Player Controlled HUD Elements */
	
	
	private void CharWin(int windowID) {
		
		//Char windows should be in a box..
		GUI.Box(new Rect(50, 100, Screen.width/2-100, Screen.height-125), player.playerName);
		//with basic stats..
		GUI.Label(new Rect(70, 150, 400, 40), "Level: "+ player.playerLevel, "PlainText");
		GUI.Label(new Rect(70, 190, 400, 40), "EXP: "+ player.playerXP, "PlainText");
		GUI.Label(new Rect(70, 230, 400, 64), "Health: "+ player.playerCurrentHP+"/"+player.playerMaxHP, "PlainText");
		GUI.Label(new Rect(70, 270, 400, 64), "Mana: "+ player.playerCurrentMP+"/"+player.playerMaxMP, "PlainText");
		GUI.Label(new Rect(70, 310, 400, 40), "Gold: "+ player.totalGold, "PlainText");
		//and a selection of stats and skills!
		
		GUI.Box(new Rect(Screen.width/2-40, 100, Screen.width - (Screen.width/2 - 40) - 40, Screen.height - 165), "");
		CharSelection = GUI.Toolbar(new Rect(Screen.width/2-40, 100, Screen.width - (Screen.width/2 - 40) - 40, 50), CharSelection, CharSelectionItems);
		
		if(CharSelection==0) {
			GUI.Label(new Rect(Screen.width/2, Screen.height - 50, 200, 64), "Stat Points: "+ player.playerStatPoint, "PlainText");
			GUI.Label(new Rect(Screen.width/2 - 20, 160, 200, 40), "Strength: "+ player.strengthStat, "PlainText");
			// Because && short-circuits, the Add Point button is not even drawn unless at least
			// one stat point is left.
			if(player.playerStatPoint>=1 && GUI.Button(new Rect(Screen.width/2 + 150, 150, 175, 64), "Add Point")) {
				// Each spend is followed by BuildChar so the hero reflects the new value at once;
				// the character window keeps time paused meanwhile.
				player.IncreaseStrength(1,1);
				AudioSource.PlayClipAtPoint(invsfx[3], GameObject.Find("Camera").transform.position);
				bh.BuildChar();
			}
			GUI.Label(new Rect(Screen.width/2 - 20, 220, 200, 40), "Magic: "+ player.magicStat, "PlainText");
			if(player.playerStatPoint>=1 && GUI.Button(new Rect(Screen.width/2 + 150, 214, 175, 64), "Add Point")) {
				player.IncreaseMagic(1,1);
				AudioSource.PlayClipAtPoint(invsfx[3], GameObject.Find("Camera").transform.position);
				bh.BuildChar();
			}
			GUI.Label(new Rect(Screen.width/2 - 20, 285, 200, 40), "Dexterity: "+ player.dexterityStat, "PlainText");
			if(player.playerStatPoint>=1 && GUI.Button(new Rect(Screen.width/2 + 150, 278, 175, 64), "Add Point")) {
				player.IncreaseDexterity(1,1);
				AudioSource.PlayClipAtPoint(invsfx[3], GameObject.Find("Camera").transform.position);
				bh.BuildChar();
			}
			GUI.Label(new Rect(Screen.width/2 - 20, 350, 200, 40), "Vitality: "+ player.vitalityStat, "PlainText");
			if(player.playerStatPoint>=1 && GUI.Button(new Rect(Screen.width/2 + 150, 342, 175, 64), "Add Point")) {
				player.IncreaseVitality(1,1);
				AudioSource.PlayClipAtPoint(invsfx[3], GameObject.Find("Camera").transform.position);
				bh.BuildChar();
			}
		} else {
			GUI.Label(new Rect(Screen.width/2, Screen.height - 50, 200, 64), "Skill Points: "+ player.playerSkillPoint, "PlainText");
			GUI.Label(new Rect(Screen.width/2 -20, 160, 175, 25), "Sword Skill: "+ player.swordSkill, "LightText");
			// Skill buttons follow the same pattern, gated on skill points rather than stat
			// points.
			if(player.playerSkillPoint>=1 && GUI.Button(new Rect(Screen.width/2 + 85, 150, 50, 50), "+",smallButton)) {
				player.IncreaseSwordSkill(1,1);
				AudioSource.PlayClipAtPoint(invsfx[3], GameObject.Find("Camera").transform.position);
				bh.BuildChar();
			}
			GUI.Label(new Rect(Screen.width/2 -20, 210, 175, 25), "Axe Skill: "+ player.axeSkill, "LightText");
			if(player.playerSkillPoint>=1 && GUI.Button(new Rect(Screen.width/2 + 85, 200, 50, 50), "+",smallButton)) {
				player.IncreaseAxeSkill(1,1);
				AudioSource.PlayClipAtPoint(invsfx[3], GameObject.Find("Camera").transform.position);
				bh.BuildChar();
			}
			GUI.Label(new Rect(Screen.width/2 -20, 260, 175, 25), "Hammer Skill: "+ player.hammerSkill, "LightText");
			if(player.playerSkillPoint>=1 && GUI.Button(new Rect(Screen.width/2 + 85, 250, 50, 50), "+",smallButton)) {
				player.IncreaseHammerSkill(1,1);
				AudioSource.PlayClipAtPoint(invsfx[3], GameObject.Find("Camera").transform.position);
				bh.BuildChar();
			}
			GUI.Label(new Rect(Screen.width/2 -20, 310, 175, 25), "Arcane Skill: "+ player.attackMagicSkill, "LightText");
			if(player.playerSkillPoint>=1 && GUI.Button(new Rect(Screen.width/2 + 85, 300, 50, 50), "+",smallButton)) {
				player.IncreaseAttackMagic(1,1);
				AudioSource.PlayClipAtPoint(invsfx[3], GameObject.Find("Camera").transform.position);
				bh.BuildChar();
			}
			GUI.Label(new Rect(Screen.width/2 -20, 360, 175, 25), "Block Skill: "+ player.defenseMagicSkill, "LightText");
			if(player.playerSkillPoint>=1 && GUI.Button(new Rect(Screen.width/2 + 85, 350, 50, 50), "+",smallButton)) {
				player.IncreaseDefenseMagic(1,1);
				AudioSource.PlayClipAtPoint(invsfx[3], GameObject.Find("Camera").transform.position);
				bh.BuildChar();
			}
			
			GUI.Label(new Rect(Screen.width-225, 160, 175, 25), "Luck Skill: "+ player.luckSkill, "LightText");
			if(player.playerSkillPoint>=1 && GUI.Button(new Rect(Screen.width-115, 150, 50, 50), "+",smallButton)) {
				player.IncreaseLuckSkill(1,1);
				AudioSource.PlayClipAtPoint(invsfx[3], GameObject.Find("Camera").transform.position);
				bh.BuildChar();
			}
			
			GUI.Label(new Rect(Screen.width-225, 210, 175, 25), "Barter Skill: "+ player.barterSkill, "LightText");
			if(player.playerSkillPoint>=1 && GUI.Button(new Rect(Screen.width-115, 200, 50, 50), "+",smallButton)) {
				player.IncreaseBarterSkill(1,1);
				AudioSource.PlayClipAtPoint(invsfx[3], GameObject.Find("Camera").transform.position);
				bh.BuildChar();
			}
			GUI.Label(new Rect(Screen.width-225, 260, 175, 25), "Bow Skill: "+ player.bowSkill, "LightText");
			if(player.playerSkillPoint>=1 && GUI.Button(new Rect(Screen.width-115, 250, 50, 50), "+",smallButton)) {
				player.IncreaseBowSkill(1,1);
				AudioSource.PlayClipAtPoint(invsfx[3], GameObject.Find("Camera").transform.position);
				bh.BuildChar();
			}
			GUI.Label(new Rect(Screen.width-225, 310, 175, 25), "Learning Skill: "+ player.learningSkill, "LightText");
			if(player.playerSkillPoint>=1 && GUI.Button(new Rect(Screen.width-115, 300, 50, 50), "+",smallButton)) {
				player.IncreaseLearningSkill(1,1);
				AudioSource.PlayClipAtPoint(invsfx[3], GameObject.Find("Camera").transform.position);
				bh.BuildChar();
			}
			GUI.Label(new Rect(Screen.width-225, 360, 175, 25), "Crit. Strike Skill: "+ player.critStrikeSkill, "LightText");
			if(player.playerSkillPoint>=1 && GUI.Button(new Rect(Screen.width-115, 350, 50, 50), "+",smallButton)) {
				player.IncreaseCritSkill(1,1);
				AudioSource.PlayClipAtPoint(invsfx[3], GameObject.Find("Camera").transform.position);
				bh.BuildChar();
			}
		}
			// Escape is the only way out of the character sheet; it unpauses and restores
			// interaction.
			if(Input.GetKey(KeyCode.Escape)){
				Menus=0;
				UnPauseGame();
				AudioSource.PlayClipAtPoint(invsfx[2], GameObject.Find("Camera").transform.position);
				inter.canInteract=true;
			}
	}
	
	/// <summary>
	/// Pause menu: PauseMenus 0 lists Resume, Options, Save, Go to Town (dungeon only) and Quit,
	/// and 1 shows the volume, texture, anti-aliasing and control options.
	/// </summary>
	private void PauseWin(int windowID) {
		GUI.Label(new Rect(Screen.width/2 - 260, 90, 150, 50), "Game Paused", "PlainText");
		
		// This Escape check and the one at the end both read the held key in the same pass, so
		// Escape closes the whole menu and also applies and saves the options.
		if(Input.GetKey(KeyCode.Escape)){
				Menus=0;
				UnPauseGame();
				AudioSource.PlayClipAtPoint(invsfx[2], GameObject.Find("Camera").transform.position);
				gamePaused=0;	
				inter.canInteract=true;
			}
		if(PauseMenus==0) {
			if(GUI.Button(new Rect(50, 150, Screen.width-490, 55), "Resume Game")) {
				UnPauseGame();
				Menus=0;	
				AudioSource.PlayClipAtPoint(invsfx[2], GameObject.Find("Camera").transform.position);
				gamePaused=0;	
				inter.canInteract=true;
			}
			if(GUI.Button(new Rect(50, 210, Screen.width-490, 55), "Options")) {
				PauseMenus=1;
				AudioSource.PlayClipAtPoint(invsfx[2], GameObject.Find("Camera").transform.position);
			}
			if(GUI.Button(new Rect(50, 270, Screen.width-490, 55), "Save Game")) {
				destiny.SaveGame();
			}
			// Go to Town is offered only in scene 5; it saves first, then loads scene 9.
			if(Application.loadedLevel ==5){
				if(GUI.Button(new Rect(50, 330, Screen.width-490, 55), "Go to Town")) {
					destiny.SaveGame();
					Application.LoadLevel(9);
				}
			}
			// Quit to Menu loads scene 8 without calling SaveGame.
			if(GUI.Button(new Rect(50, 390, Screen.width-490, 55), "Quit to Menu")) {
				Application.LoadLevel(8);
			}
			
		}
		if(PauseMenus==1) {
			GUI.Box(new Rect(50, 125, Screen.width-490, Screen.height-150), "");
			GUI.Label(new Rect(65, 130, Screen.width-490, 32), "Volume:", "PlainText");

			// Writes the global listener volume directly; nothing here stores it in PlayerPrefs.
			AudioListener.volume = GUI.HorizontalSlider (new Rect (60, 170, Screen.width-510, 20), AudioListener.volume, 0F, 1F);
			
			GUI.Label(new Rect(65, 200, Screen.width-490, 30), "Texture Quality: (Slow!)", "PlainText");
			// Each press steps the limit 0→3→2→1→0, so the label cycles High, Minimal, Low,
			// Medium, High; the new limit is stored under "textqualsetting".
			if(GUI.Button(new Rect(50, 240, Screen.width-490, 50), TextureSettingOps[QualitySettings.masterTextureLimit])) {
				Debug.Log(QualitySettings.masterTextureLimit);
				if(QualitySettings.masterTextureLimit==0) {
					QualitySettings.masterTextureLimit=3;
				}else{
					QualitySettings.masterTextureLimit-=1;
				}
				PlayerPrefs.SetInt("textqualsetting", QualitySettings.masterTextureLimit);
			}
			
			GUI.Label(new Rect(65, 290, Screen.width-490, 30), "Anti-aliasing:", "PlainText");
			// Each press steps anti-aliasing 0→2→4→8→0 and stores it under "aasetting".
			if(GUI.Button(new Rect(50, 330, Screen.width-490, 50), AASettingOps[QualitySettings.antiAliasing/2])) {
				
				if(QualitySettings.antiAliasing==8) {
					QualitySettings.antiAliasing=0;
				}else if(QualitySettings.antiAliasing==0) {
					QualitySettings.antiAliasing=2;
				}else{
					QualitySettings.antiAliasing*=2;
				}
				PlayerPrefs.SetInt("aasetting", QualitySettings.antiAliasing);
			}
			
			// The toggles only change the fields; the control scheme and auto-run are applied and
			// saved when Escape is held.
			useJoystick = GUI.Toggle(new Rect(65, 390, Screen.width-490, 20), useJoystick, "Use Joystick Controls?");
			autoRun = GUI.Toggle(new Rect(65, 420, Screen.width-490, 20), autoRun, "Enable Auto-Run?");
		}
		if(Input.GetKey(KeyCode.Escape)){
			PauseMenus=0;
			 AudioSource.PlayClipAtPoint(invsfx[2], 
				GameObject.Find("Camera").transform.position);
			// ControllerSwitch swaps input schemes at once, and the choice is stored so Start and
			// the inventory checks read it later.
			if(useJoystick) {
				PlayerPrefs.SetInt("controlOption", 1);
				conswit.UseJoystick();
			}else{
				PlayerPrefs.SetInt("controlOption",0);
				conswit.UseTapControl();
			}
			
			if(autoRun) {
				PlayerPrefs.SetInt("autorun", 1);
				player.autorun=true;
			}else{
				PlayerPrefs.SetInt("autorun",0);
				player.autorun=false;
			}
			PlayerPrefs.Save();
			}
		
	}
	
	/// <summary>
	/// Spellbook and quest log, sharing one window through a two-tab toolbar.
	/// </summary>
	private void SpellBook(int windowID) {
		string[] menuItems = new string[]{"Spellbook", "Quests"};
		SpellMenus = GUI.Toolbar(new Rect(ButtonWidth*4+60, 100, Screen.width-ButtonWidth*4-100, 60), SpellMenus, menuItems);
		GUI.Box(new Rect(ButtonWidth*4+60, 160, Screen.width-ButtonWidth*4-100, Screen.height-210), "");
		if(SpellMenus==0) {
			GUI.Label(new Rect(ButtonWidth*4+75, Screen.height-45, Screen.width-490, 64), "Ability Points: "+player.playerAbilityPoint.ToString(), "PlainText");
			GUI.Label(new Rect(ButtonWidth*4+75, 170, Screen.width-500, 64), spellName, "PlainText");
			GUI.Label(new Rect(ButtonWidth*4+75, 210, Screen.width-ButtonWidth*4-120, 64), spellDesc, "LightText");
			GUI.Label(new Rect(ButtonWidth*4+75, 290, Screen.width-500, 64), spellCostS, "LightText");
			GUI.Label(new Rect(ButtonWidth*4+75, 310, Screen.width-500, 64), spellDamageS, "LightText");
			
			// The level line and buttons appear only after a spell in the grid has been clicked.
			if(spellName != string.Empty){
			GUI.Label(new Rect(Screen.width-150, 170, 100, 64), "Level "+player.GetAbilityLevel(SelectedSpell).ToString()+"/"+spellMaxLevels[SelectedSpell], "PlainText");
			// Upgrade needs an ability point, a player level at or above the spell's required
			// level, and an ability level below the spell's max; with no points nothing is shown
			// in that place.
			if(player.playerAbilityPoint>0) {
			if(spellRequiredLevels[SelectedSpell]<=player.playerLevel) {
				if(player.GetAbilityLevel(SelectedSpell) >= spellMaxLevels[SelectedSpell]) {
					GUI.Label(new Rect(ButtonWidth*4+75, Screen.height-95, (Screen.width-ButtonWidth*4-100)/2, 64), "Ability Maxed", "PlainText");
				}else{
			if(GUI.Button(new Rect(ButtonWidth*4+60, Screen.height-105, (Screen.width-ButtonWidth*4-100)/2, 64), "Upgrade")) {
				AudioSource.PlayClipAtPoint(invsfx[3], GameObject.Find("Camera").transform.position);	
				// One ability point is spent per upgrade, raising the spell one level.
				player.DeductAbilityPoint(1);
				player.IncreaseAbility(SelectedSpell, 1);
				Debug.Log("Upgraded spell: "+SelectedSpell);
			}
			}
			}else{
			 GUI.Label(new Rect(ButtonWidth*4+75, Screen.height-95, (Screen.width-ButtonWidth*4-100)/2, 64), "Locked till Lvl "+spellRequiredLevels[SelectedSpell], "PlainText");
			}
			}
			// Only spells with at least one level can be equipped; Equip writes the same three
			// hotkey fields and cast icon that Start restores from player.spellHotkey.
			if(player.GetAbilityLevel(SelectedSpell) >= 1) {
			if(GUI.Button(new Rect(ButtonWidth*4+60+(Screen.width-ButtonWidth*4-100)/2, Screen.height-105, (Screen.width-ButtonWidth*4-100)/2, 64), "Equip")) {
				AudioSource.PlayClipAtPoint(invsfx[3], GameObject.Find("Camera").transform.position);	
				Debug.Log("Equipped spell: "+SelectedSpell);
				tc.activeSpell=SelectedSpell;
				conswit.camControl.activeSpell=SelectedSpell;
				player.spellHotkey=SelectedSpell;
				tc.spellCast.texture=spellIcons[SelectedSpell];
			}
			}
			}
			
			// 16 spell cells use the same row-major index as the bag: row 1, column 2 is spell 6.
			for(int Row=0; Row<InvRows; Row++) {
			for(int Col=0; Col<InvCols; Col++) {
				int i = (Col + Row * InvCols);		
				 if(GUI.Button(new Rect(50+Col*ButtonWidth, 100+Row*ButtonHeight, ButtonWidth, ButtonHeight), spellIcons[(i)], InvButton)) {
				  AudioSource.PlayClipAtPoint(invsfx[3], GameObject.Find("Camera").transform.position);
				  SelectedSpell = i;
				  //Update desc
				  spellName = spellNames[i];
				  spellDesc = spellDescs[i];
				  // Mana cost drops by the magic stat and by 2 per ability level, floored at 10:
				  // cost 30, magic 12, level 3 gives 30-12-6 = 12; cost 20, magic 15, level 2
				  // gives 1, shown as 10.
				  int lvlCost = spellCost[i]-(player.magicStat*1)-(player.GetAbilityLevel(SelectedSpell))*2;
				  // Damage adds the magic stat, twice the attack magic skill and twice the ability
				  // level: 40 + 12 + 2*5 + 2*3 = 68.
				  int dmgCost = spellDamage[i]+(player.magicStat*1)+(player.attackMagicSkill*2)+(player.GetAbilityLevel(SelectedSpell))*2;
				  if(lvlCost<10) {
				  	lvlCost=10;
				  }
				  if(player.GetAbilityLevel(SelectedSpell) >= 1) {
					spellCostS = "Mana Cost: "+lvlCost;
					spellDamageS = "Damage: "+dmgCost;
				  }else{
					spellCostS = "Mana Cost: "+lvlCost;
					spellDamageS = "Damage: "+dmgCost;
				  }
				}
			}
			}
			
		}
		if(SpellMenus==1) {
			GUI.Box(new Rect(50, 140, ButtonWidth*4, Screen.height-160), "");
			GUI.Label(new Rect(ButtonWidth*4+70, 170, Screen.width-ButtonWidth*4-120, 60), questName, "PlainText");
			GUI.Label(new Rect(ButtonWidth*4+70, 210, Screen.width-ButtonWidth*4-120, 60), questStatus, "LegendaryText");
			GUI.Label(new Rect(ButtonWidth*4+70, 240, Screen.width-ButtonWidth*4-120, 300), questInfo, "LegendaryText");
			GUI.Label(new Rect(ButtonWidth*4+70, 350, Screen.width-ButtonWidth*4-120, 300), questRewards, "LegendaryText");
			// Abandon removes entry questID from the array parsed on an earlier pass and writes
			// the rest back, '|'-joined, into player.questData.
			if(questName!=string.Empty && isMainQuest==false) {
				if(GUI.Button(new Rect(ButtonWidth*4+50, Screen.height-50, 200, 55), "Abandon Quest")) {
					List<string> myList = new List<string>(quests);
            		myList.RemoveAt(questID);
            		string[] arr = myList.ToArray();
					player.questData = string.Join("|", arr);
					// The selection goes with the quest, so a second click can't remove another.
					questName = string.Empty;
				}
			}
			string[] qType = new string[]{
				"Main Quest",
				"Quest from Crystal",
				"Quest from David"
			};
			//Get quests
			if(player.questData != string.Empty){
				quests = player.questData.Split(new char[]{'|'});
				int index=0;
				
				foreach(string tmp in quests) {
					// Quest fields are separated by ';'. Field 1 is the gold, 2 the XP, 3 the kind
					// ("1" for defeat), 4 the dungeon level, 5 the item, 6 the target, 7 the
					// title, 8 the giver code, 9 the completion flag and 10 the place it was given.
					string[] tmpQ = tmp.Split(new char[]{';'});
					// Each quest gets a 100-pixel-tall button labelled with its title field,
					// stacked from y = 150.
					if(GUI.Button(new Rect(50, 150+index*100, ButtonWidth*4, 100), tmpQ[7])) {
						
						questName = tmpQ[7];
						//Quest Info
						if(tmpQ[3]=="1") {
						  questInfo = "I must find and defeat "+tmpQ[6]+" who can be found on level "+tmpQ[4]+" of the dungeon";
						}else{
						  questInfo = "I must find and retrieve "+tmpQ[5]+" which can be found on level "+tmpQ[4]+" of the dungeon, but I must be careful as "+tmpQ[6]+" is guarding it!";
						}
						// Completion flag "0" is incomplete and any other value is complete.
						if(tmpQ[9]=="0") {
							questStatus = "Incomplete";
						}else {
							questStatus = "Complete, collect reward!";
						}
						// Giver codes "0" and "1" are side quests that can be abandoned; any other
						// code marks the quest as main and hides Abandon.
						if(tmpQ[8]=="0") {
							questStatus+=" - Given by: Billy";
							isMainQuest=false;
						}else if (tmpQ[8]=="1") {
							questStatus+=" - Given by: David";
							isMainQuest=false;
						}else{
							questStatus+=" - Given by: Rey";
							isMainQuest=true;
						}
						// Records the quest's position in the list so Abandon can remove that
						// entry.
						questID = index;
						Debug.Log(questID);
						//Quest Rewards
						questRewards = "Gold Reward: "+tmpQ[1]+"\n"+"Experience Reward: "+tmpQ[2];
					}
					index += 1;
				}
			}
		}
		if(Input.GetKey(KeyCode.Escape)){
				Menus=0;
				UnPauseGame();
				AudioSource.PlayClipAtPoint(invsfx[2], GameObject.Find("Camera").transform.position);
				inter.canInteract=true;
			}
	}
	
	/// <summary>
	/// Review prompt window, opened from Start and kept paused by OnGUI until one of its two
	/// buttons is pressed.
	/// </summary>
	private void ReviewWin(int windowID) {
		
		GUI.Label(new Rect(60,100,Screen.width-100,Screen.height-200), "Enjoying Destiny? If so, please make sure to give us a 5 star rating and review!\n\nAnd as a token of our thanks for reviewing and rating our game, we will give you a bonus of 500 gold to keep your adventures going!", "PlainText");
		if(GUI.Button(new Rect(50,Screen.height-75,250,64), "Rate & Review")) {
			// 500 gold is granted once; setting "reviewed" to 1 stops Start from showing the
			// prompt again.
			player.AddGold(500);
			
			Menus=0;
			PlayerPrefs.SetInt("reviewed",1);
			PlayerPrefs.Save();
			UnPauseGame();
			// Android builds open the demo or full listing depending on Destiny.isDemo; every
			// other platform opens a single store address.
			if(Application.platform==RuntimePlatform.Android) {
				if(Destiny.isDemo==true) {
					Application.OpenURL("market://details?id=com.example.destinydemo");
				}else{
					Application.OpenURL("market://details?id=com.example.destiny");
				}
			} else {
				Application.OpenURL("itms://itunes.com/apps/destinyrpg");
			}
		}
		// Maybe later leaves "reviewed" at 0, so the prompt can come back on a later load of scene
		// 4 with the same one-in-three chance.
		if(GUI.Button(new Rect(Screen.width-290,Screen.height-75,250,64), "Maybe later")) {
				UnPauseGame();	
				Menus=0;
				GameObject.FindWithTag("MainCamera").audio.PlayOneShot(invsfx[2]);
			}
	}
	
	
	
	
	
	
	
	/// <summary>
	/// Blood overlay alpha is refreshed every frame from current health, whichever menu is open.
	/// </summary>
	void Update() {
		//Blood
		Color tmpColor = bloodGUI1.color;
		tmpColor.a = BloodAlpha(100f);
		bloodGUI1.color = tmpColor;
		// With the bag open under tap control, the idle animation is cross-faded each frame so the
		// hero stands still.
		if(Menus==1) {
			if(PlayerPrefs.GetInt("controlOption")==0) {
				tc.animationController.animationTarget.CrossFade("idle1");
			}
		}
	}
	
	/// <summary>
	/// Returns 1 - 100*HP/(start*MaxHP) clamped to [0,1]; with start 100 this is 1 - HP/MaxHP, so
	/// 50 of 200 HP gives 0.75, full health 0, and HP above max clamps to 0.
	/// </summary>
	float BloodAlpha(float start) {
		float blooda = 1.0f - (100*player.playerCurrentHP / (start * player.playerMaxHP));
		return Mathf.Clamp(blooda, 0.0f, 1.0f);
	}
	
	
	/// <summary>
	/// Called on every GUI pass while a pausing window is open; repeated calls only set the same
	/// two values again.
	/// </summary>
	void PauseGame() {
		Time.timeScale=0f;
		gamePaused = 1;
	}
	/// <summary>
	/// Restores normal speed and lets the Menu key and menu button open the pause window again.
	/// </summary>
	void UnPauseGame() {
		Time.timeScale=1f;
		gamePaused = 0;
	}
}
