/*
 * Runs the town's NPC dialogues, shops, quest givers and storage trunk as Unity immediate-mode GUI
 * windows, and in scene index 5 it rolls combat stats for the object it sits on. Outside code
 * calls one of the Init methods, which raises that NPC's Active flag, freezes time, plays an
 * opening clip and disables the camera's Interactor. OnGUI then draws the matching full-screen
 * window every frame until a close path clears the flag, restores time and enables the Interactor
 * again. Shop stock, the bag, equipped gear, quests and chests are all '|'-separated strings of
 * ','- or ';'-separated fields, which the code splits, edits and joins again in place. The Player
 * object owns the bag, gold and quest log. Every shop window shares the same selection fields
 * (slotID, BuyitemName, itemName and their value and stats strings), so a click in one grid sets
 * state that the details panel reads on that frame and on later ones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NPCHandler : MonoBehaviour
{
	
	//////////////////////////////////////////////////////
	//													//
	//					VAR DECLARATION					//
	//													//
	//////////////////////////////////////////////////////
	
	public GUISkin skin;
	/// <summary>
	/// Start finds these by name, which replaces any value set in the Inspector. qg is only looked
	/// up when scene index 4 is loaded.
	/// </summary>
	public Player player;
	public Destiny destiny;
	public QuestGenerator qg;
	
	/// <summary>
	/// Quest offers drawn from the QuestGenerator in Start for scene index 4. Each is a ';' record
	/// whose field 0 is the offer text, field 1 the gold and field 2 the experience shown before
	/// the player accepts. Accepting copies the record into player.questData with three more fields
	/// added.
	/// </summary>
	public string crystalQuest;
	public string davidQuest;
	
	/// <summary>
	/// One flag per window. OnGUI draws a window for every flag that is set, each Init method sets
	/// one flag, and each close path clears it again.
	/// </summary>
	public bool CallumActive;
	public bool DamianActive;
	public bool LukeActive;
	public bool ViolaActive;
	public bool ChaseActive;
	public bool KristinActive;
	public bool DungeonDoorActive;
	public bool SecretActive;
	public bool CrystalActive;
	public bool DavidActive;
	public bool ReyActive;
	public bool ArenaActive;
	public bool BeggarActive;
	/// <summary>
	/// The Crystal and David quest scans set this every frame. It is true when the found record's
	/// field 3 is "0", and then completing the quest also needs the named item and removes it from
	/// the bag.
	/// </summary>
	public bool itemQuest;
	/// <summary>
	/// Once InitLOL sets this, nothing here clears it, so OnGUI keeps drawing the face texture over
	/// tagged objects from then on.
	/// </summary>
	public bool hazLolz;
	public bool trunkActive;
	
	/// <summary>
	/// Index, in the split quest log, of the record found by the last Crystal or David scan; the
	/// completion step removes that index. ReyWin uses a local of the same name and leaves this
	/// field alone.
	/// </summary>
	public int questID;
	/// <summary>
	/// Health and mana pools and the four stats. The defaults stay in every scene except index 5,
	/// where Start derives MaxHealth from Vital and MaxMana from Magic.
	/// </summary>
	public int MaxHealth = 100;
	public int Health = 100;
	public int MaxMana = 100;
	public int Mana = 100;
	public int Str = 1;
	public int Magic = 1;
	public int Dex = 1;
	public int Vital = 1;
	
	public int mobID;
	/// <summary>
	/// Start checks this before the name-based stat branches. The four common names only roll their
	/// stats when it is false, and any other name with it true gets the boss roll.
	/// </summary>
	public bool isBoss;

	/// <summary>
	/// Name of the shop item picked on a Buy page, and of the bag item picked on a Sell or Bag
	/// page. Each click clears the other name, so at most one is non-empty, and that decides which
	/// details panel appears.
	/// </summary>
	public string BuyitemName = string.Empty;
	public string itemName = string.Empty;
	/// <summary>
	/// Name and stats of the item equipped in the same slot as the picked shop item, shown beneath
	/// it for comparison. Both stay empty when that slot holds nothing.
	/// </summary>
	public string playerItemName = string.Empty;
	public string playerItemType = string.Empty;

	/// <summary>
	/// Experience value rolled once in Start from the dungeon level and the player's learning
	/// skill.
	/// </summary>
	public int XPAmt;
	
	public bool alive = true;
	/// <summary>
	/// Page of the current NPC window: 0 is the greeting text and 1 is the shop grid. Each Init
	/// method resets it to 0 except InitSecret.
	/// </summary>
	private int Menus;
	
		// Texture/GUI var
	private int InvRows = 4;
	private int InvCols = 4;
	/// <summary>
	/// InvButton styles an empty cell. InvButtonz is indexed by an item record's field 7 to style a
	/// filled cell.
	/// </summary>
	public GUIStyle InvButton;
	public GUIStyle[] InvButtonz;
	/// <summary>
	/// Computed once from the screen size when the component is created, then used for every grid
	/// cell and for the x offset of the details panel, which is ButtonWidth*4, just right of the
	/// grid. At 1024 by 768 a cell is 128 wide and 768/4-30 = 162 high.
	/// </summary>
	private int ButtonWidth = Screen.width / 8;
	private int ButtonHeight = Screen.height / 4 - 30;
	public Texture goldBG;
	public Texture goldIcon;
	public Texture lulzFace;
	public Texture bsod;
	/// <summary>
	/// Grid index of the last clicked cell, shared by the Buy, Sell and Bag grids. Buy removes that
	/// index from the shop stock, while Sell and Store act on that index of the bag.
	/// </summary>
	public int slotID;
	public GUIStyle QuanLabel;
	
	/// <summary>
	/// Indexed by each record's field 1 to get the cell's icon.
	/// </summary>
	public Texture[] itemIcons;
	/// <summary>
	/// Toolbar labels whose chosen index goes into InvPage. Index 0 shows the shop's goods, and
	/// index 1 shows the player's bag (or the gold bundles in LukeWin).
	/// </summary>
	private string[] InvOps = new string[] {"Buy", "Sell"};
	private string[] LukeOps = new string[] {"DLC", "Gold"};
	
	/// <summary>
	/// Every shop shares this and no Init method resets it, so a shop reopens on the page last used
	/// in any shop.
	/// </summary>
	public int InvPage;
	
	/// <summary>
	/// Shop stock as '|'-joined item records. Start rolls the damian and chase stock, kristin's is
	/// fixed, and a purchase removes the bought record. None of it is saved here, so the stock is
	/// rebuilt each time Start runs.
	/// </summary>
	public string damianItems;
	public string kristinItems;
	/// <summary>
	/// The windows read each item record this way: field 0 is the name, 1 the icon index, 2 the
	/// type id (also the index into the equipped list), 3 the base value, 4 "1" for a stack, 5 the
	/// stack count, 6 a ';' list of code:amount stats and 7 the cell style index.
	/// </summary>
	public string chaseItems;
	
	/// <summary>
	/// Parallel arrays indexed by DLCSelected. When DLCOps is empty, LukeWin shows the no-DLC text
	/// instead of the list, so it never reads the other arrays.
	/// </summary>
	private int DLCSelected;
	private string[] DLCOps = new string[] {}; // Name of DLC Item
	private string[] DLCIDs = new string[] {"arenadlc"}; // PROD ID of DLC Item
	private string[] DLCDiscs = new string[] {"The Arena DLC options unlocks the Arena which allows players to fight a never ending wave of enemies that results in a both intense and rewarding extention that is sure to please any gamer!", "Tired of pwning n00bz in the dungeon and want to take a both relaxing and profitable break from the mass slaughter of innocent necromancers and dark knights? Fishing ought to do the trick!"}; // Description of DLC Item
	private string[] DLCPrices = new string[] {}; // Prices of DLC Item
	
	/// <summary>
	/// Index into the four parallel Gold arrays, set by the selection grid on Luke's gold page.
	/// </summary>
	private int GoldSelected;
	private string[] GoldOps = new string[] {"250,000 Gold", "525,000 Gold", "1,100,000 Gold", "2,250,000 Gold"}; // Name of Gold Item
	private string[] GoldIDs = new string[] {"gold250k", "gold525k", "gold1100k", "gold2250000"}; // PROD ID of Gold Item
	private string[] GoldDiscs = new string[] {"A Coinpurse filled with 250,000 Gold, Guaranteed to keep your adventures going!", "A Coinpurse filled with 525,000 Gold, Guaranteed to keep your adventures going!", "A Coinpurse filled with 1,100,000 Gold, Guaranteed to keep your adventures going!", "A Coinpurse filled with 2,250,000 Gold, Guaranteed to keep your adventures going!"}; // Description of Gold Item
	private string[] GoldPrices = new string[] {"$0.99", "$1.99", "$3.99", "$7.99"}; // Prices of Gold Item
	
	
	/// <summary>
	/// Chest index, 0 to 2, chosen on the trunk's Stash page. The Bag page also uses it to pick
	/// which chest receives a stored item.
	/// </summary>
	private int StorageSelected;
	/// <summary>
	/// 0 shows the chests and 1 shows the bag.
	/// </summary>
	private int StoragePage;
	private string[] storagePageOps = new string[] {"Stash", "Bag"};
	private string[] storageBags = new string[] {"Chest 1", "Chest 2", "Chest 3"};
	private string chest1Items;
	private string chest2Items;
	private string chest3Items;
	/// <summary>
	/// Unlock flag per chest, where 1 means unlocked. Start loads it from PlayerPrefs, and buying a
	/// chest writes it back together with the prefs.
	/// </summary>
	private int[] storageStatus = new int[3];
	/// <summary>
	/// Gold price to unlock each chest, shown with the "n0" format, which groups thousands, so
	/// 100000 shows as 100,000 under an English culture.
	/// </summary>
	private int[] storageCosts = new int[] {1000, 100000, 250000};
	
	
	/// <summary>
	/// Icon index of the item last picked on the trunk's Bag page.
	/// </summary>
	public int slotIconID;
	
	/// <summary>
	/// Details of the picked shop item. BuyitemValue is the barter-adjusted price charged on Buy,
	/// and itemData keeps the whole record so Buy can add it to the bag unchanged.
	/// </summary>
	public string BuyitemType;
	public int BuyitemValue;
	public int BuyitemQuan;
	public string BuyitemStats;
	
	/// <summary>
	/// Details of the picked bag item. In the shops itemValue is the barter-adjusted sale price; on
	/// the trunk's Bag page it is the record's raw value.
	/// </summary>
	public string itemType;
	public int itemValue;
	public int itemQuan;
	public string itemStats;
	public string itemData;
	/// <summary>
	/// Unadjusted field 3 of the picked shop item; the charge itself uses BuyitemValue.
	/// </summary>
	public int itemCost;
	public int playerItemValue;
	public string playerItemStats;
	
	/// <summary>
	/// Start adds ig as a new component instead of finding one, so each NPCHandler gets its own
	/// ItemGenerator.
	/// </summary>
	public Interactor inter;
	public ItemGenerator ig;
	public HUD hud;
	
	public AudioClip[] storeSfx; /// 		0: Store Page
								///			1: Buy/Sell
								///			2: Close Store
								///			3: Select Item
	                    		///			4: Open Callum
						        ///		    5: Open Damian
						        ///			6: Open Kristin/Chase
						        ///			10:Inventory Full Noise
						        ///			11:Not enough gold Noise
	
	#region "Callum"
	
	public void InitCallum()
	{
		// Opening sequence shared by most Init methods: raise the window flag, start on the
		// greeting page, freeze time with timeScale 0, play the opening clip at the camera and
		// disable the camera's Interactor. The window's close buttons enable the Interactor again.
		CallumActive = true;
		Menus = 0;
		PauseGame();
		AudioSource.PlayClipAtPoint(storeSfx[4], GameObject.Find("Camera").transform.position);
		inter.enabled = false;
	}
	
	
	#endregion
	
	#region "Damian"
	
	public void InitDamian()
	{
		DamianActive = true;
		Menus = 0;
		// Clearing both names hides any details panel left from an earlier shop visit. slotID and
		// InvPage keep their old values.
		BuyitemName = itemName = string.Empty;
		PauseGame();
		AudioSource.PlayClipAtPoint(storeSfx[5], GameObject.Find("Camera").transform.position);
		inter.enabled = false;
	}
	
	
	#endregion
	
	#region "Luke"
	
	public void InitLuke()
	{
		LukeActive = true;
		Menus = 0;
		PauseGame();
		AudioSource.PlayClipAtPoint(storeSfx[5], GameObject.Find("Camera").transform.position);
		inter.enabled = false;
	}
	
	
	#endregion
	
	#region "Viola"
	
	public void InitViola()
	{
		ViolaActive = true;
		Menus = 0;
		PauseGame();
		AudioSource.PlayClipAtPoint(storeSfx[4], GameObject.Find("Camera").transform.position);
		inter.enabled = false;
	}
	
	
	#endregion
	
	#region "Chase"
	
	public void InitChase()
	{
		ChaseActive = true;
		Menus = 0;
		// As in InitDamian, clearing the picked names makes the details panel start hidden.
		BuyitemName = itemName = string.Empty;
		PauseGame();
		AudioSource.PlayClipAtPoint(storeSfx[6], GameObject.Find("Camera").transform.position);
		inter.enabled = false;
	}
	
	
	#endregion
	
	#region "Kristin"
	
		public void InitKristin()
		{
		KristinActive = true;
		Menus = 0;
		BuyitemName = itemName = string.Empty;
		PauseGame();
		AudioSource.PlayClipAtPoint(storeSfx[6], GameObject.Find("Camera").transform.position);
		inter.enabled = false;
		}
	
	
	#endregion
	
	#region "Dungeon Door"
	
	public void InitDunDoor()
	{
		DungeonDoorActive = true;
		Menus = 0;
		PauseGame();
		// Clip 2 is also the opening sound in the David, Rey, Arena, Beggar and Trunk openers, and
		// most windows play it again when they close.
		AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
		inter.enabled = false;
	}
	
	
	#endregion
	
	#region "Crystal"
	
	public void InitCrystal()
	{
		CrystalActive = true;
		Menus = 0;
		PauseGame();
		AudioSource.PlayClipAtPoint(storeSfx[4], GameObject.Find("Camera").transform.position);
		inter.enabled = false;
	}
	
	
	#endregion
	
	#region "David"
	
	public void InitDavid()
	{
		DavidActive = true;
		Menus = 0;
		PauseGame();
		AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
		inter.enabled = false;
	}
	
	
	#endregion
	
	#region "Rey"
	
	public void InitRey()
	{
		ReyActive = true;
		Menus = 0;
		PauseGame();
		AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
		inter.enabled = false;
	}
	
	
	#endregion
	
	#region "Arena"
	
	public void InitArena()
	{
		ArenaActive = true;
		Menus = 0;
		PauseGame();
		AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
		inter.enabled = false;
	}
	
	
	#endregion
	
	#region "Beggar"
	
	public void InitBeggar()
	{
		BeggarActive = true;
		Menus = 0;
		PauseGame();
		AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
		inter.enabled = false;
	}
	
	
	#endregion
	
	#region "LOL"
	public void InitLOL()
	{
		// Unlike the other Init methods, this one neither pauses nor disables the Interactor. It
		// only switches on the face overlay drawn at the end of OnGUI.
		hazLolz = true; // l0lz
	}
	#endregion
	
	/// <summary>
	/// Remembers the beggar's coin for this instance only. It is not saved, so it starts false
	/// again whenever this component is created.
	/// </summary>
	private bool gaveGold;
	
	#region "Secret"
	
	public void InitSecret()
	{
		SecretActive = true;
		PauseGame();
		// This opener skips the Menus reset and the opening clip. It sets hud.Menus to -2 instead,
		// and both close buttons in OnGUI set it back to 0.
		hud.Menus = -2;
		inter.enabled = false;
	}
	
	
	#endregion
	
	#region "Trunk"
	
	public void InitTrunk()
	{
		trunkActive = true;
		// Only Menus is reset here; the trunk keeps its page, chest choice and stash selection
		// across visits.
		Menus = 0;
		PauseGame();
		AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
		inter.enabled = false;
	}
	#endregion
	//////////////////////////////////////////////////////
	//													//
	//					FRAMEWORKISH STUFF				//
	//													//
	//////////////////////////////////////////////////////
	

	public int playerLevel;
	
	/// <summary>
	/// Looks up the shared scene objects by name, then branches on the loaded scene index. Index 4
	/// generates the two quest offers and the shop stock, and index 5 rolls this object's combat
	/// stats. Every scene rolls XPAmt and reads the chest unlock flags. GameObject.Find returns
	/// null for a missing name, and the GetComponent call on it then throws.
	/// </summary>
	void Start()
	{
		player = GameObject.Find("PlayerScript").GetComponent<Player>();
		destiny = GameObject.Find("Destiny").GetComponent<Destiny>();
		ig = gameObject.AddComponent<ItemGenerator>();
		hud = GameObject.Find("HUD").GetComponent<HUD>();
		// The int overload of Random.Range excludes the upper bound, so this is 8 to 15. Both
		// rolled shops get this same number of records.
		int random = UnityEngine.Random.Range(8,16);
		
		inter = GameObject.Find("Camera").GetComponent<Interactor>();
		// Read once, so later changes to the dungeon level do not affect the stats or XP rolled
		// below.
		playerLevel = player.CurrentDungeonLevel;
		
		if(Application.loadedLevel == 4)
		{
			qg = GameObject.Find("QuestGen").GetComponent<QuestGenerator>();
			// Each Generate call returns one quest record, so the two givers get independent
			// offers.
			davidQuest = qg.Generate();
			crystalQuest = qg.Generate();
			
			// Appends random records joined by '|' with no separator after the last one (i ==
			// random), so the string splits into exactly random entries; for random = 3 it reads
			// "a|b|c".
			for(int i = 1; i <= random; i++)
			{
				if(i == random)
				{
					// A coin flip, since Range(0,2) returns 0 or 1. On 1 the generator gets a
					// category from 0 to 4; otherwise it gets category 7.
					if(UnityEngine.Random.Range(0,2) == 1)
					{
						damianItems += ig.GenerateItem(UnityEngine.Random.Range(0,5));
					}
					else
					{
						damianItems += ig.GenerateItem(7);
					}
				}
				else
				{
					if(UnityEngine.Random.Range(0,2) == 1)
					{
						damianItems += ig.GenerateItem(UnityEngine.Random.Range(0,5)) + "|";
					}
					else
					{
						damianItems += ig.GenerateItem(7) + "|";
					}
				}
			}
			for(int i = 1; i <= random; i++)
			{
				if(i == random)
				{
					// Range(5,7) returns 5 or 6, so Chase's stock comes from those two categories
					// only.
					chaseItems += ig.GenerateItem(UnityEngine.Random.Range(5,7));
				}
				else
				{
					chaseItems += ig.GenerateItem(UnityEngine.Random.Range(5,7)) + "|";
				}
			}
			
			// Two fixed stock records. Their stats field holds the bare codes 6 and 7, which only
			// KristinWin's parser turns into text. KristinWin's Buy step compares the name field
			// to pick which potion counter rises.
			kristinItems = "Health Potion,113,8,200,0,1,6,0|Mana Potion,84,8,100,0,1,7,0";
		}
		else if(Application.loadedLevel == 5)
		{	
			// Stat rolls are keyed by the game object's name. Each product is formed before the
			// division, so integer division truncates the whole result: a roll of 12 at level 3
			// gives 36 / 4 = 9, and a roll of 3 at level 1 gives 0.
			if(gameObject.name == "Dark Knight" && !isBoss)
			{
				Str = UnityEngine.Random.Range(10,15) * playerLevel/4;
				Magic = UnityEngine.Random.Range(1,5) * playerLevel/4;
				Dex = UnityEngine.Random.Range(1,5) * playerLevel/4;
				Vital = UnityEngine.Random.Range(10,15) * playerLevel/4;
			}
			else if(gameObject.name == "Pyromage" && !isBoss)
			{
				Str = UnityEngine.Random.Range(1,5) * playerLevel/4;
				Magic = UnityEngine.Random.Range(10,15) * playerLevel/4;
				Dex = UnityEngine.Random.Range(1,5) * playerLevel/4;
				Vital = UnityEngine.Random.Range(1,5) * playerLevel/4;
			}
			else if(gameObject.name == "Bandit" && !isBoss)
			{
				Str = UnityEngine.Random.Range(1,5) * playerLevel/4;
				Magic = UnityEngine.Random.Range(1,5) * playerLevel/4;
				Dex = UnityEngine.Random.Range(10,15) * playerLevel/4;
				Vital = UnityEngine.Random.Range(5,10) * playerLevel/4;
			}
			else if(gameObject.name == "Giant Spider" && !isBoss)
			{
				Str = UnityEngine.Random.Range(10,15) * playerLevel/4;
				Magic = UnityEngine.Random.Range(1,5) * playerLevel/4;
				Dex = UnityEngine.Random.Range(1,5) * playerLevel/4;
				Vital = UnityEngine.Random.Range(5,7) * playerLevel/4;
			}
			else if(gameObject.name == "Tyler the Creator")
			{
				// This one name is matched whether or not isBoss is set. It divides by 2 instead
				// of 4, so a roll of 12 at level 10 gives 120 / 2 = 60.
				Str = UnityEngine.Random.Range(10,15) * playerLevel/2;
				Magic = UnityEngine.Random.Range(10,15) * playerLevel/2;
				Dex = UnityEngine.Random.Range(10,15) * playerLevel/2;
				Vital = UnityEngine.Random.Range(10,15) * playerLevel/2;
			}
			else if(isBoss && gameObject.name != "Tyler the Creator")
			{
				// Any other object with isBoss set gets 3 or 4 times the full level, so level 10
				// yields 30 or 40 per stat. A name that matches no branch keeps the defaults of 1,
				// which gives MaxHealth 20 and MaxMana 15 below.
				Str = UnityEngine.Random.Range(3,5) * playerLevel;
				Magic = UnityEngine.Random.Range(3,5) * playerLevel;
				Dex = UnityEngine.Random.Range(3,5) * playerLevel;
				Vital = UnityEngine.Random.Range(3,5) * playerLevel;
			}
			// A low level can floor Vital to 0, and this clamp keeps MaxHealth at 20 or more.
			// Magic has no clamp, so MaxMana can be 0.
			if(Vital <= 0)
			{
				Vital = 1;
			}
			
			// With Vital 9 and Magic 2, MaxHealth is 180 and MaxMana is 30, and both pools start
			// full.
			MaxHealth = Vital * 20;
			Health = MaxHealth;
			MaxMana = Magic * 15;
			Mana = MaxMana;
		}
		
		// The float Range(10f,15f) times the level is truncated by the cast before it is doubled.
		// A roll of 12.5 at level 4 gives 50, doubled to 100, plus 5 per learning point, so
		// learning 2 makes 110.
		XPAmt = (int)(UnityEngine.Random.Range(10f,15f)*playerLevel)*2+(player.learningSkill * 5);
		// PlayerPrefs.GetInt returns 0 for a missing key, so a chest that was never bought reads
		// as locked.
		storageStatus[0] = PlayerPrefs.GetInt("storage1status");
		storageStatus[1] = PlayerPrefs.GetInt("storage2status");
		storageStatus[2] = PlayerPrefs.GetInt("storage3status");
	}
	
	/// <summary>
	/// Draws one window per raised flag. Each uses window id 0 and a rect that extends past the
	/// screen edges, by 5 pixels left and right, 25 above and 20 below, so the window's frame sits
	/// off screen. The Secret dialogue and the face overlay are drawn directly rather than through
	/// a window function.
	/// </summary>
	void OnGUI()
	{
		// Set before any window so that named styles such as "PlainText" and "LightText" resolve
		// from this skin.
		GUI.skin = skin;
		if(CallumActive)
		{
			GUI.Window(0, new Rect(-5, -25, Screen.width+10, Screen.height+45), CallumWin, string.Empty);
		}
		if(DamianActive)
		{
			GUI.Window(0, new Rect(-5, -25, Screen.width+10, Screen.height+45), DamianWin, string.Empty);
		}
		if(LukeActive)
		{
			GUI.Window(0, new Rect(-5, -25, Screen.width+10, Screen.height+45), LukeWin, string.Empty);
		}
		if(ViolaActive)
		{
			GUI.Window(0, new Rect(-5, -25, Screen.width+10, Screen.height+45), ViolaWin, string.Empty);
		}
		if(ChaseActive)
		{
			GUI.Window(0, new Rect(-5, -25, Screen.width+10, Screen.height+45), ChaseWin, string.Empty);
		}
		if(KristinActive)
		{
			GUI.Window(0, new Rect(-5, -25, Screen.width+10, Screen.height+45), KristinWin, string.Empty);
		}
		if(DungeonDoorActive)
		{
			GUI.Window(0, new Rect(-5, -25, Screen.width+10, Screen.height+45), DungeonDoorWin, string.Empty);
		}
		if(SecretActive)
		{
			// The ring is ReyWin's quest reward. Without it this dialogue shows only the texture
			// below.
			if(player.CheckForItem("Ring of Secrets"))
			{
				GUI.Label(new Rect(70,100,Screen.width-140, Screen.height-200),"Ah great! I see you have the Ring of Secrets! Splendid! I am... well, to be frank - I am a talking door! I can reveal you to the Realm of Secrets where magical things happen! Would you like to go there? :D", "PlainText");
				if(GUI.Button(new Rect(70, Screen.height-70, 350, 64), "OF COURSE! DUHHHH C=") == true)
				{
					
				}
				if(GUI.Button(new Rect(Screen.width-260,Screen.height-70, 200, 64), "Drugs are bad") == true)
				{
					// Closing path for the ring holder: it restores hud.Menus, plays the closing
					// clip, enables the Interactor and unpauses.
					SecretActive = false;
					hud.Menus = 0;
					AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
					inter.enabled = true;
					UnPauseGame();
				}
			}
			else
			{
				// The texture covers the screen, and an invisible button of the same size lies
				// over it, so a click anywhere closes the dialogue.
				GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), bsod);
				if(GUI.Button(new Rect(0,0,Screen.width,Screen.height), string.Empty, "PlainText") == true)
				{
					hud.Menus = 0;
					SecretActive = false;
					AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
					inter.enabled = true;
					UnPauseGame();
				}
			}
		}
		if(CrystalActive)
		{
			GUI.Window(0, new Rect(-5, -25, Screen.width+10, Screen.height+45), CrystalWin, string.Empty);
		}
		if(DavidActive)
		{
			GUI.Window(0, new Rect(-5, -25, Screen.width+10, Screen.height+45), DavidWin, string.Empty);
		}
		if(ReyActive)
		{
			GUI.Window(0, new Rect(-5, -25, Screen.width+10, Screen.height+45), ReyWin, string.Empty);
		}
		if(ArenaActive)
		{
			GUI.Window(0, new Rect(-5, -25, Screen.width+10, Screen.height+45), ArenaWin, string.Empty);
		}
		if(BeggarActive)
		{
			GUI.Window(0, new Rect(-5, -25, Screen.width+10, Screen.height+45), BeggarWin, string.Empty);
		}
		// Runs every frame once InitLOL has set the flag, whether or not the game is paused.
		if(hazLolz)
		{
			GameObject[] lulz = GameObject.FindGameObjectsWithTag("LULZ");
			foreach(GameObject lol in lulz)
			{
				// WorldToScreenPoint measures y up from the bottom, while GUI rects measure down
				// from the top, hence Screen.height - y. The offsets centre the 50-pixel image
				// horizontally and lift it 40 pixels above the point, so an object at screen (300,
				// 200) on a 768-high screen gets a rect at (275, 528).
				Vector3 lolz = Camera.mainCamera.WorldToScreenPoint(lol.gameObject.transform.position);
				GUI.DrawTexture(new Rect(lolz.x - 25, Screen.height - lolz.y - 40, 50, 50),lulzFace);
			}
		}
		if(trunkActive)
		{
			GUI.Window(0, new Rect(-5, -25, Screen.width+10, Screen.height+45), TrunkWin, string.Empty);
		}
	}
	
	#region "Beggar Win"
	void BeggarWin(int winID)
	{
		// gaveGold picks the page. Before the gift the player can give a coin or leave; afterwards
		// only the thank-you page with a close button remains. Giving does not close the window,
		// so the thank-you page simply appears on the next frame.
		if(gaveGold)
		{
			GUI.Label(new Rect(70,100,Screen.width-140, Screen.height-200),"Thank you kind sir! I can now feed my family...\n\n...Right after I pay a visit to the tavern, of course!", "PlainText");
			if(GUI.Button(new Rect(Screen.width-260,Screen.height-70, 200, 64), "You're welcome!") == true)
			{
				BeggarActive = false;
				AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
				inter.enabled = true;
				UnPauseGame();
			}
		}
		else
		{
			GUI.Label(new Rect(70,100,Screen.width-140, Screen.height-200),"I am hungry sir! could you be so kind and spare me a coin?", "PlainText");
			if(GUI.Button(new Rect(70, Screen.height-70, 350, 64), "Here you go.") == true)
			{
				player.DeductGold(1);
				gaveGold = true;
			}
			if(GUI.Button(new Rect(Screen.width-260,Screen.height-70, 200, 64), "Get a Job.") == true)
			{
				BeggarActive = false;
				AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
				inter.enabled = true;
				UnPauseGame();
			}
		}
	}
	#endregion
	
	#region "Arena Win"
	void ArenaWin(int winID)
	{
		// Three states: a demo build offers the full game, a full build without the "arenadlc"
		// purchase offers the DLC, and an owner sees the enter and leave buttons. Every leave
		// button resets Menus, unpauses, clears the flag and enables the Interactor.
		if(Destiny.isDemo == false)
		{
			if(AndroidPurchases.HasPurchased("arenadlc"))
			{
				GUI.Label(new Rect(70,100,Screen.width-140, Screen.height-200),string.Empty, "PlainText");
				if(GUI.Button(new Rect(70, Screen.height-70, 200, 64), "Enter Arena") == true)
				{
				}
				if(GUI.Button(new Rect(Screen.width-260,Screen.height-70, 200, 64), "Leave") == true)
				{
					Menus = 0;
					UnPauseGame();
					ArenaActive = false;
					AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
					inter.enabled = true;
				}
			}
			else
			{
				GUI.Label(new Rect(70,100,Screen.width-140, Screen.height-200),"Buy the Arena DLC now to gain instant access to the Arena!\n\nIn the arena you can fight a never ending wave of enemies in this intense gamemode where you quickly earn both gold and experience all for a low price of only $0.99!\n\nWould you like to purchase the Arena DLC now?", "PlainText");
				if(GUI.Button(new Rect(70, Screen.height-70, 200, 64), "Buy Arena") == true)
				{
					// On Android the purchase goes through AndroidPurchases with the same product
					// id checked above. On any other platform this opens a store page instead.
					if(Application.platform == RuntimePlatform.Android)
					{
						AndroidPurchases.PurchaseItem("arenadlc");
					}
					else
					{
						Application.OpenURL("itms://store.example/apps/destinyrpg");
					}
				}
				if(GUI.Button(new Rect(Screen.width-260,Screen.height-70, 200, 64), "No thanks") == true)
				{
					Menus = 0;
					UnPauseGame();
					ArenaActive = false;
					AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
					inter.enabled = true;
				}
			}
		}
		else
		{
			GUI.Label(new Rect(70,100,Screen.width-140, Screen.height-200),"The Arena is a Downloadable Content feature of Destiny and can only be purchased on the full version of Destiny!\n\nWould you like to purchase Destiny?", "PlainText");
			if(GUI.Button(new Rect(70, Screen.height-70, 200, 64), "Buy Destiny") == true)
			{
				if(Application.platform == RuntimePlatform.Android)
				{
					Application.OpenURL("market://details?id=com.example.destiny");
				}
				else
				{
					Application.OpenURL("itms://store.example/apps/destinyrpg");
				}
			}
			if(GUI.Button(new Rect(Screen.width-260,Screen.height-70, 200, 64), "No thanks") == true)
			{
				Menus = 0;
				UnPauseGame();
				ArenaActive = false;
				AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
				inter.enabled = true;
			}
		}
	}
	#endregion
	
	#region "Crystal Win"
	void CrystalWin(int winID)
	{
		// Input.GetKey is true for every frame the key is held. Closing clears the flag, but the
		// rest of this frame's window is still drawn; OnGUI skips the window from the next frame
		// on.
		if(Input.GetKey(KeyCode.Escape))
		{
			Menus = 0;
			UnPauseGame();
			CrystalActive = false;
			AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
			inter.enabled = true;
		}
		
		// Scans the log for a record with giver id 0 and shows one of three pages. With no record
		// it shows the offer; while the quest is unfinished it shows a wait message; once it is
		// done, and for a fetch quest once the item is in the bag, it shows the reward page.
		bool questExists = false;
		bool hasItem = false;
		
		// questData is a '|' list of quest records, each a ';' list of fields. This method reads
		// field 1 as the gold reward, 2 as XP, 3 ("0" means an item quest), 5 as the item name, 8
		// as the giver (0 here) and 9 as the done flag; field 10 is where the record was given.
		string[] qd = player.questData.Split("|"[0]);
		// An empty log splits into one empty entry, so qd.Length is 1, not 0. The loop below skips
		// empty entries before reading their fields.
		string[] cq = crystalQuest.Split(";"[0]);
		
		// Only this giver's record sets the flags and questID, its place in the log; a done fetch
		// quest also needs its item in the bag.
		itemQuest = false;
		// If several records carry giver 0, the last one wins, because each match overwrites the
		// flags and questID.
		for(int q = 0; q < qd.Length; q++)
		{
			string[] tqd = qd[q].Split(";"[0]);
			if(qd[q] != string.Empty && tqd[8] == "0")
			{
				questExists = true;
				itemQuest = tqd[3] == "0";
				hasItem = tqd[9] == "1" && (itemQuest == false || player.CheckForItem(tqd[5]));
				questID = q;
			}
		}
		
		if(questExists == true)
		{
			if(hasItem == true)
			{
				// Splits the found record again to read the reward fields. Convert.ToInt32 throws
				// FormatException if field 1 or 2 is not a number.
				string[] csq = qd[questID].Split(";"[0]);
				
				GUI.Label(new Rect(70,100,Screen.width-140, Screen.height-200),"I see you have completed your task! That is very good news indeed! Here is your reward as promised.\n\nRewards:\nGold: " + csq[1] + "\nExperience: " + csq[2], "PlainText");
				if(GUI.Button(new Rect(Screen.width-260,Screen.height-70, 200, 64), "Complete Quest") == true)
				{
					if(itemQuest == true)
					{
						// Removes every inventory entry whose name matches the quest item.
						// currentItem follows each entry's place in the bag as others leave it.
						string[] items = player.playerItems.Split("|"[0]);
						int currentItem = 0;
						foreach (string itemd in items)
						{
							string[] itemo = itemd.Split(","[0]);
							if(itemo[0] == csq[5])
							{
								player.RemoveItem(currentItem);
								// The entries after it move up one place.
								currentItem -= 1;
								Debug.Log("Removed item!");
							}
							currentItem += 1;
						}
					}
					// Rewards are paid after the item removal and before the record is dropped,
					// all in the same click.
					player.AddGold(Convert.ToInt32(csq[1]));
					player.AddXP(Convert.ToInt32(csq[2]));
					
					
					// Removing the record drops the quest from the log; the others are found by
					// their place, so they move up with it.
					List<string> newQuests = new List<string>(qd); // Convert into a List, since lists are more "intuitive"
					newQuests.RemoveAt(questID); // Remove the item using removeAt so it removes based on index
					string[] backToArray = newQuests.ToArray(); // Convert back to an array
					player.questData = string.Join("|", backToArray); // Join back into one string
					
					
					CrystalActive = false;
					AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
					inter.enabled = true;
					UnPauseGame();
				}
			}
			else
			{
				GUI.Label(new Rect(70,100,Screen.width-140, Screen.height-200),"Come back when you're finished with the task I already gave you.", "PlainText");
				if(GUI.Button(new Rect(Screen.width-260,Screen.height-70, 200, 64), "Okay") == true)
				{
					CrystalActive = false;
					AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
					inter.enabled = true;
					UnPauseGame();
				}
			}
		}
		else
		{
			// Offer page: the text and both rewards come from the pending crystalQuest, generated
			// in Start.
			GUI.Label(new Rect(70,100,Screen.width-140, Screen.height-200),cq[0], "PlainText");
			GUI.Label(new Rect(70,290,Screen.width-140, 40), "Gold Reward: " + cq[1], "PlainText");
			GUI.Label(new Rect(70,330,Screen.width-140, 40), "Experience Reward: " + cq[2], "PlainText");
			if(GUI.Button(new Rect(Screen.width-260,Screen.height-70, 200, 64), "Refuse") == true)
			{
				CrystalActive = false;
				AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
				inter.enabled = true;
				UnPauseGame();
			}
			// Three entries means the log is full: the main quest and one from each giver.
			if(qd.Length != 3)
			{
				// Accepting does not close the window. On the next frame the scan finds the new
				// giver-0 record, and the wait page replaces the offer.
				if(GUI.Button(new Rect(70, Screen.height-70, 350, 64), "Accept") == true)
				{
					// Appends the giver id 0, the done flag 0, and the record's position; the first
					// record of an empty log needs no separator.
					player.questData += (player.questData == string.Empty ? crystalQuest + ";0;0;0" : "|" + crystalQuest + ";0;0;" + qd.Length.ToString());
				}
			}
			else
			{
				GUI.Label(new Rect(70,Screen.height-70,350, 64), "Quest Log is Full.", "PlainText");
			}
		}
	}
	#endregion
	
	#region "David Win"
	void DavidWin(int winID)
	{
		// Same flow as CrystalWin, but keyed to giver id 1 and the davidQuest offer; the record
		// field and log rules noted there apply here as well.
		if(Input.GetKey(KeyCode.Escape))
		{
			Menus = 0;
			UnPauseGame();
			DavidActive = false;
			AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
			inter.enabled = true;
		}
		
		bool questExists = false;
		bool hasItem = false;
		
		string[] qd = player.questData.Split("|"[0]);
		string[] cq = davidQuest.Split(";"[0]);
		
		itemQuest = false;
		for(int q = 0; q < qd.Length; q++)
		{
			string[] tqd = qd[q].Split(";"[0]);
			// Giver id "1" matches the ";1;" that Accept appends below, which is how this window
			// finds its own record among the others.
			if(qd[q] != string.Empty && tqd[8] == "1")
			{
				questExists = true;
				itemQuest = tqd[3] == "0";
				hasItem = tqd[9] == "1" && (itemQuest == false || player.CheckForItem(tqd[5]));
				questID = q;
			}
		}
		
		if(questExists == true)
		{
			if(hasItem == true)
			{
				string[] csq = qd[questID].Split(";"[0]);
				
				GUI.Label(new Rect(70,100,Screen.width-140, Screen.height-200),"I see you have completed your task! That is very good news indeed! Here is your reward as promised.\n\nRewards:\nGold: " + csq[1] + "\nExperience: " + csq[2], "PlainText");
				if(GUI.Button(new Rect(Screen.width-260,Screen.height-70, 200, 64), "Complete Quest") == true)
				{
					if(itemQuest == true)
					{
						string[] items = player.playerItems.Split("|"[0]);
						int currentItem = 0;
						foreach (string itemd in items)
						{
							string[] itemo = itemd.Split(","[0]);
							if(itemo[0] == csq[5])
							{
								player.RemoveItem(currentItem);
								// The entries after it move up one place.
								currentItem -= 1;
								Debug.Log("Removed item!");
							}
							currentItem += 1;
						}
					}
					player.AddGold(Convert.ToInt32(csq[1]));
					player.AddXP(Convert.ToInt32(csq[2]));
					
					
					List<string> newQuests = new List<string>(qd); // Convert into a List, since lists are more "intuitive"
					newQuests.RemoveAt(questID); // Remove the item using removeAt so it removes based on index
					string[] backToArray = newQuests.ToArray(); // Convert back to an array
					player.questData = string.Join("|", backToArray); // Join back into one string
					
					
					DavidActive = false;
					AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
					inter.enabled = true;
					UnPauseGame();
				}
			}
			else
			{
				GUI.Label(new Rect(70,100,Screen.width-140, Screen.height-200),"Come back when you're finished with the task I already gave you.", "PlainText");
				if(GUI.Button(new Rect(Screen.width-260,Screen.height-70, 200, 64), "Okay") == true)
				{
					DavidActive = false;
					AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
					inter.enabled = true;
					UnPauseGame();
				}
			}
		}
		else
		{
			GUI.Label(new Rect(70,100,Screen.width-140, Screen.height-200),cq[0], "PlainText");
			GUI.Label(new Rect(70,290,Screen.width-140, 40), "Gold Reward: " + cq[1], "PlainText");
			GUI.Label(new Rect(70,330,Screen.width-140, 40), "Experience Reward: " + cq[2], "PlainText");
			if(GUI.Button(new Rect(Screen.width-260,Screen.height-70, 200, 64), "Refuse") == true)
			{
				DavidActive = false;
				AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
				inter.enabled = true;
				UnPauseGame();
			}
			if(qd.Length != 3)
			{
				if(GUI.Button(new Rect(70, Screen.height-70, 350, 64), "Accept") == true)
				{
					// Same append as Crystal's with giver 1. An empty log gets the bare record
					// plus ";1;0;0". Otherwise it gets "|", the record, and the current entry
					// count as the position field, so a log of two entries stores 2.
					player.questData += (player.questData == string.Empty ? davidQuest + ";1;0;0" : "|" + davidQuest + ";1;0;" + qd.Length.ToString());
				}
			}
			else
			{
				GUI.Label(new Rect(70,Screen.height-70,350, 64), "Quest Log is Full.", "PlainText");
			}
		}
	}
	#endregion
	
	#region "Rey Win"
	void ReyWin(int winID)
	{
		// Looks for a record with giver id 2 and has no offer page: it only pays out a finished
		// record or asks the player to return. With no such record it shows only the closing text,
		// since this method never adds one.
		string[] qd = player.questData.Split("|"[0]);
		
		bool questExists = false;
		bool hasItem = false;
		// A local, so this window leaves the questID field untouched.
		int questID = 0;
		for(int q = 0; q < qd.Length; q++)
		{
			string[] tqd = qd[q].Split(";"[0]);
			if(qd[q] != string.Empty && tqd[8] == "2")
			{
				questExists = true;
				// Only the done flag counts, because this quest has no item check.
				hasItem = tqd[9] == "1";
				questID = q;
			}
		}
		
		if(questExists == true)
		{
			if(hasItem == true)
			{
				string[] csq = qd[questID].Split(";"[0]);
				GUI.Label(new Rect(70,100,Screen.width-140, Screen.height-200),"I have heard news that Tyler the Creator has been defeated, this is excellent news! Here is the lump sum of gold I promised as reward!\n\nAnd as an extra reward, here is a family heirloom of mine, the 'Ring of Secrets'! It is said to contain a very magical power you can't find anywhere else! But sadly I could never figure it out! Perhaps you'll have more luck!\n\nRewards:\nGold: " + csq[1] + "\nExperience: " + csq[2], "PlainText");
				if(GUI.Button(new Rect(Screen.width-260,Screen.height-70, 200, 64), "Complete Quest") == true)
				{
					player.AddGold(Convert.ToInt32(csq[1]));
					player.AddXP(Convert.ToInt32(csq[2]));
					// The reward adds the ring as a full item record, and that name is what
					// OnGUI's Secret dialogue checks for.
					player.AddItem("Ring of Secrets,21,9,0,0,1,100:20,0");
					
					
					List<string> newQuests = new List<string>(qd); // Convert into a List, since lists are more "intuitive"
					newQuests.RemoveAt(questID); // Remove the item using removeAt so it removes based on index
					string[] backToArray = newQuests.ToArray(); // Convert back to an array
					player.questData = string.Join("|", backToArray); // Join back into one string
					
					
					ReyActive = false;
					AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
					inter.enabled = true;
					UnPauseGame();
				}
			}
			else
			{
				// Shown while the record's done flag is anything other than "1". The Okay button
				// closes without changing the log.
				GUI.Label(new Rect(70,100,Screen.width-140, Screen.height-200),"Come back when you have defeated Tyler on level 75 of the dungeon!", "PlainText");
				if(GUI.Button(new Rect(Screen.width-260,Screen.height-70, 200, 64), "Okay") == true)
				{
					ReyActive = false;
					AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
					inter.enabled = true;
					UnPauseGame();
				}
			}
		}
		else
		{
			GUI.Label(new Rect(70,100,Screen.width-140, Screen.height-200),"You have already successfully defeated Tyler the Creator! I, nor this town is no longer in need of your services!\n\n... Unless of course you have some KFC for me, or perhaps some watermelon?", "PlainText");
			if(GUI.Button(new Rect(Screen.width-260,Screen.height-70, 200, 64), "What is KFC?") == true)
			{
				ReyActive = false;
				AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
				inter.enabled = true;
				UnPauseGame();
			}
		}
	}
	#endregion
	
	#region "Callum Win"
	void CallumWin(int winID)
	{
		// Barter divides the 1000 base price. Barter 10 gives 1000 / 1.5 = 666.67, which
		// Convert.ToInt32 rounds to 667. This local hides the itemCost field.
		int itemCost = Convert.ToInt32(1000f/(player.barterSkill * 0.05f + 1f));
		// Learning multiplies the 1000 base, so learning 10 gives 1500 experience per purchase.
		int xpAmt = Convert.ToInt32(1000f*(player.learningSkill * 0.05f + 1f));
		
		GUI.Label(new Rect(70,100,Screen.width-140, Screen.height-200),"Greetings fellow adventurer! My name is Callum, I am the towns strongest warrior, and was once an adventurer like you, but then I took a fireball to the knee.\n\n Now I just offer my experience to fellow adventures such as yourself... for a small fee of course! Interested?", "PlainText");
		if(GUI.Button(new Rect(70, Screen.height-70, 350, 64), xpAmt + " EXP for " + itemCost + " GOLD") == true)
		{
			// Each click buys one bundle if the gold covers it, and the window stays open. Clip 1
			// confirms the purchase; clip 11 plays when gold is short, and nothing changes.
			if(player.totalGold >= itemCost)
			{
				player.DeductGold(itemCost);
				player.AddXP(xpAmt);
				AudioSource.PlayClipAtPoint(storeSfx[1], GameObject.Find("Camera").transform.position);
			}
			else
			{
				AudioSource.PlayClipAtPoint(storeSfx[11], GameObject.Find("Camera").transform.position);
			}
		}
		if(GUI.Button(new Rect(Screen.width-260,Screen.height-70, 200, 64), "No thanks.") == true)
		{
			CallumActive = false;
			AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
			inter.enabled = true;
			UnPauseGame();
		}
	}
	#endregion
	
	//////////////////////////////////////////////////////
	//													//
	// 					DAMIAN							//
	//													//
	//////////////////////////////////////////////////////
	
	#region "Damian Win"
	void DamianWin( int winID )
	{
		// Two pages: Menus 0 greets, and Menus 1 shows a 16-cell grid on the left and a details
		// panel on the right, with a Buy/Sell toolbar. Buy moves the picked record out of
		// damianItems into the bag; Sell pays for one unit of the picked bag item. Escape closes
		// the window from either page, as in CrystalWin.
		if(Input.GetKey(KeyCode.Escape))
		{
			Menus = 0;
			UnPauseGame();
			DamianActive = false;
			AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
			inter.enabled = true;
		}
		if(Menus == 0)
		{
			GUI.Label(new Rect(70,100,Screen.width-140, Screen.height-200),"Hello good sir, My name is Damian, I am the towns weapon and armor smith, my goods are created with only the finest steel, would you like to browse my wares?", "PlainText");
			if(GUI.Button(new Rect(70, Screen.height-70, 200, 64), "Yes Please!") == true)
			{
				// Moving to page 1 keeps the window open, and the greeting is no longer drawn from
				// the next frame.
				Menus = 1;
				AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
			}
			if(GUI.Button(new Rect(Screen.width-260,Screen.height-70, 200, 64), "No thanks.") == true)
			{
				Menus = 0;
				UnPauseGame();
				DamianActive = false;
				AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
				inter.enabled = true;
			}
		}
		if(Menus == 1)
		{
			// Counts the grid cells drawn. It starts at 0 on either page, so cell n shows record
			// n.
			int invCount = 0;
			//Inventory Items
			string[] items = player.playerItems.Split("|"[0]);
			// The toolbar and box sit just right of the four-column grid and fill the rest of the
			// screen, less a 100-pixel margin.
			InvPage = GUI.Toolbar(new Rect(ButtonWidth*4+60, 100, Screen.width - ButtonWidth*4 - 100, 50), InvPage, InvOps);
			GUI.Box(new Rect(ButtonWidth*4+60, 150, Screen.width - ButtonWidth*4 - 100, Screen.height-175), string.Empty);
			if(InvPage == 0)
			{
				for (int i = 0; i < InvRows; i++)
				{
					for (int j = 0; j < InvCols; j++)
					{
						// Split again for every cell. An empty stock string still splits into one
						// entry, so the != string.Empty test is what makes every cell an empty
						// slot when the shop is sold out.
						string[] ite = damianItems.Split("|"[0]);
						string[] pla = player.playerEquipped.Split("|"[0]);
						if(invCount < ite.Length && damianItems != string.Empty)
						{
							string[] item = ite[invCount].Split(","[0]);
							// The icon comes from field 1 and the style from field 7. A
							// non-numeric field makes Convert.ToInt32 throw, and an out-of-range
							// value throws on the array index.
							if(GUI.Button(new Rect(50 + (j * ButtonWidth), 100 + (i * ButtonHeight), ButtonWidth, ButtonHeight), itemIcons[Convert.ToInt32(item[1])], InvButtonz[Convert.ToInt32(item[7])]) == true)
							{
								AudioSource.PlayClipAtPoint(storeSfx[3], GameObject.Find("Camera").transform.position);
								BuyitemStats = string.Empty;
								playerItemStats = string.Empty;
								playerItemName = string.Empty;
								// Equals the cell's index in the stock, the same value invCount
								// holds here.
								slotID = j + (i * InvCols);
								BuyitemName = item[0];
								itemName = string.Empty;
								// Field 2 gives the item's type name through Player.GetType. As
								// slotCI, it also indexes the equipped list for the comparison
								// below.
								BuyitemType = player.GetType(Convert.ToInt32(item[2]));
								int slotCI = Convert.ToInt32(item[2]);
								// Barter lowers the buy price: a value of 200 with barter 4
								// becomes 200 / 1.2 = 166.67, rounded to 167.
								BuyitemValue = Convert.ToInt32(Convert.ToSingle(item[3])/(player.barterSkill * 0.05f + 1f));
								// The raw record string, which Buy adds to the bag unchanged.
								itemData = ite[slotID];
								itemCost = Convert.ToInt32(item[3]);
								// Each stat is code:amount. Codes 0 to 5 and 10 to 20 print their
								// amount under a label. Codes 21 to 24 and 25 to 28 print fixed
								// Health and Mana amounts and ignore the amount. Any other code
								// adds nothing. "0:15;2:3" gives "Damage: 15" and "Strength: 3" on
								// two lines.
								string[] Stats = item[6].Split(";"[0]);
								foreach (string stat in Stats)
								{
									string[] spec = stat.Split(":"[0]);
									if(spec[0] == "0")
									{
										BuyitemStats = BuyitemStats + "Damage: " + spec[1] + "\n";
									}
									if(spec[0] == "1")
									{
										BuyitemStats = BuyitemStats + "Defence: " + spec[1] + "\n";
									}
									if(spec[0] == "2")
									{
										BuyitemStats = BuyitemStats + "Strength: " + spec[1] + "\n";
									}
									if(spec[0] == "3")
									{
										BuyitemStats = BuyitemStats + "Magic: " + spec[1] + "\n";
									}
									if(spec[0] == "4")
									{
										BuyitemStats = BuyitemStats + "Dexterity: " + spec[1] + "\n";
									}
									if(spec[0] == "5")
									{
										BuyitemStats = BuyitemStats + "Vitality: " + spec[1] + "\n";
									}
									if(spec[0] == "10")
									{
										BuyitemStats = BuyitemStats + "Fire Dmg/Def: " + spec[1] + "\n";
									}
									if(spec[0] == "11")
									{
										BuyitemStats = BuyitemStats + "Shock Dmg/Def: " + spec[1] + "\n";
									}
									if(spec[0] == "12")
									{
										BuyitemStats = BuyitemStats + "Earth Dmg/Def: " + spec[1] + "\n";
									}
									if(spec[0] == "13")
									{
										BuyitemStats = BuyitemStats + "Water Dmg/Def: " + spec[1] + "\n";
									}
									if(spec[0] == "14")
									{
										BuyitemStats = BuyitemStats + "Barter: " + spec[1] + "\n";
									}
									if(spec[0] == "15")
									{
										BuyitemStats = BuyitemStats + "Learning: " + spec[1] + "\n";
									}
									if(spec[0] == "16")
									{
										BuyitemStats = BuyitemStats + "Bow: " + spec[1] + "\n";
									}
									if(spec[0] == "17")
									{
										BuyitemStats = BuyitemStats + "Luck: " + spec[1] + "\n";
									}
									if(spec[0] == "18")
									{
										BuyitemStats = BuyitemStats + "Crit. Strike: " + spec[1] + "\n";
									}
									if(spec[0] == "19")
									{
										BuyitemStats = BuyitemStats + "Attack Magic: " + spec[1] + "\n";
									}
									if(spec[0] == "20")
									{
										BuyitemStats = BuyitemStats + "Blocking: " + spec[1] + "\n";
									}
									if(spec[0] == "21")
									{
										BuyitemStats = BuyitemStats + "Health: 250\n";
									}
									if(spec[0] == "22")
									{
										BuyitemStats = BuyitemStats + "Health: 500\n";
									}
									if(spec[0] == "23")
									{
										BuyitemStats = BuyitemStats + "Health: 1000\n";
									}
									if(spec[0] == "24")
									{
										BuyitemStats = BuyitemStats + "Health: 2500\n";
									}
									if(spec[0] == "25")
									{
										BuyitemStats = BuyitemStats + "Mana: 250\n";
									}
									if(spec[0] == "26")
									{
										BuyitemStats = BuyitemStats + "Mana: 500\n";
									}
									if(spec[0] == "27")
									{
										BuyitemStats = BuyitemStats + "Mana: 1000\n";
									}
									if(spec[0] == "28")
									{
										BuyitemStats = BuyitemStats + "Mana: 2500\n";
									}
								}
								
								// The equipped list has one entry per type id, and an empty entry
								// keeps the comparison hidden. Splitting an empty string still
								// yields one element, so this split before the test does not
								// throw.
								string[] tempItem = pla[slotCI].Split(","[0]);
								if(pla[slotCI] != string.Empty)
								{
									
									playerItemName = tempItem[0];
									// The equipped item shows its raw value, without the barter
									// factor applied to the shop price.
									playerItemValue = Convert.ToInt32(tempItem[3]);
									string[] tempStats = tempItem[6].Split(";"[0]);
									foreach (string stat in tempStats)
									{
										string[] spec = stat.Split(":"[0]);
										if(spec[0] == "0")
										{
											playerItemStats = playerItemStats + "Damage: " + spec[1] + "\n";
										}
										if(spec[0] == "1")
										{
											playerItemStats = playerItemStats + "Defence: " + spec[1] + "\n";
										}
										if(spec[0] == "2")
										{
											playerItemStats = playerItemStats + "Strength: " + spec[1] + "\n";
										}
										if(spec[0] == "3")
										{
											playerItemStats = playerItemStats + "Magic: " + spec[1] + "\n";
										}
										if(spec[0] == "4")
										{
											playerItemStats = playerItemStats + "Dexterity: " + spec[1] + "\n";
										}
										if(spec[0] == "5")
										{
											playerItemStats = playerItemStats + "Vitality: " + spec[1] + "\n";
										}
										if(spec[0] == "10")
										{
											playerItemStats = playerItemStats + "Fire Dmg/Def: " + spec[1] + "\n";
										}
										if(spec[0] == "11")
										{
											playerItemStats = playerItemStats + "Shock Dmg/Def: " + spec[1] + "\n";
										}
										if(spec[0] == "12")
										{
											playerItemStats = playerItemStats + "Earth Dmg/Def: " + spec[1] + "\n";
										}
										if(spec[0] == "13")
										{
											playerItemStats = playerItemStats + "Water Dmg/Def: " + spec[1] + "\n";
										}
										if(spec[0] == "14")
										{
											playerItemStats = playerItemStats + "Barter: " + spec[1] + "\n";
										}
										if(spec[0] == "15")
										{
											playerItemStats = playerItemStats + "Learning: " + spec[1] + "\n";
										}
										if(spec[0] == "16")
										{
											playerItemStats = playerItemStats + "Bow: " + spec[1] + "\n";
										}
										if(spec[0] == "17")
										{
											playerItemStats = playerItemStats + "Luck: " + spec[1] + "\n";
										}
										if(spec[0] == "18")
										{
											playerItemStats = playerItemStats + "Crit. Strike: " + spec[1] + "\n";
										}
										if(spec[0] == "19")
										{
											playerItemStats = playerItemStats + "Attack Magic: " + spec[1] + "\n";
										}
										if(spec[0] == "20")
										{
											playerItemStats = playerItemStats + "Blocking: " + spec[1] + "\n";
										}
										if(spec[0] == "21")
										{
											playerItemStats = playerItemStats + "Health: 250\n";
										}
										if(spec[0] == "22")
										{
											playerItemStats = playerItemStats + "Health: 500\n";
										}
										if(spec[0] == "23")
										{
											playerItemStats = playerItemStats + "Health: 1000\n";
										}
										if(spec[0] == "24")
										{
											playerItemStats = playerItemStats + "Health: 2500\n";
										}
										if(spec[0] == "25")
										{
											playerItemStats = playerItemStats + "Mana: 250\n";
										}
										if(spec[0] == "26")
										{
											playerItemStats = playerItemStats + "Mana: 500\n";
										}
										if(spec[0] == "27")
										{
											playerItemStats = playerItemStats + "Mana: 1000\n";
										}
										if(spec[0] == "28")
										{
											playerItemStats = playerItemStats + "Mana: 2500\n";
										}
									}
								}
								
							}
							// Field 4 "1" marks a stack, and its count from field 5 is drawn over
							// the cell. itemQuan ends each frame holding the count of the last
							// stack drawn.
							if(item[4] == "1")
							{
								itemQuan = Convert.ToInt32(item[5]);
								GUI.Label(new Rect(50 + (j * ButtonWidth), 100 + (i * ButtonHeight), ButtonWidth, ButtonHeight), item[5], QuanLabel);
							}
						}
						else
						{
							// Cells past the end of the stock draw as empty slots, so the grid
							// always shows 16 cells.
							GUI.Label(new Rect(50 + (j * ButtonWidth), 100 + (i * ButtonHeight), ButtonWidth, ButtonHeight), string.Empty, InvButton);
						}
						invCount += 1;
					}
				}
				// Details panel for the picked shop item. The equipped comparison follows when
				// that slot holds something.
				if(BuyitemName != string.Empty)
				{
					GUI.Label(new Rect(ButtonWidth*4+75, 160, Screen.width, 20), BuyitemName, "InvItemLabel");
					GUI.Label(new Rect(ButtonWidth*4+75, 190, Screen.width, 20), BuyitemType, "LightText");
					// The "n0" format adds thousands separators, so 1250 shows as 1,250 under an
					// English culture.
					GUI.Label(new Rect(ButtonWidth*4+75, 220, Screen.width, 20), "Value: " + BuyitemValue.ToString("n0"), "LightText");
					GUI.Label(new Rect(ButtonWidth*4+75, 240, Screen.width, 50), BuyitemStats, "LightText");
					if(playerItemName != string.Empty)
					{
						GUI.Label(new Rect(ButtonWidth*4+75, 285, Screen.width, 20), playerItemName, "InvItemLabel");
						// The comparison reuses the shop item's type name, since both items belong
						// to the same slot.
						GUI.Label(new Rect(ButtonWidth*4+75, 315, Screen.width, 20), BuyitemType + " (Currently Equipped)", "LightText");
						GUI.Label(new Rect(ButtonWidth*4+75, 345, Screen.width, 20), "Value: " + playerItemValue.ToString("n0"), "LightText");
						GUI.Label(new Rect(ButtonWidth*4+75, 365, Screen.width, 50), playerItemStats, "LightText");
					}
					if(GUI.Button(new Rect(ButtonWidth*4+60, Screen.height - 70, ((Screen.width-ButtonWidth*4-100)/2), 50), "Buy") == true)
					{
						if(player.totalGold >= BuyitemValue)
						{
							// An empty bag also splits into one entry, so this count reaches 16
							// only when the bag holds 16 records. Clip 10 then plays and nothing
							// changes.
							if(items.Length == 16)
							{
								AudioSource.PlayClipAtPoint(storeSfx[10], GameObject.Find("Camera").transform.position);
							}
							else
							{
								// Adds the record, charges the price, then removes index slotID
								// from the stock and joins the rest again. Clearing BuyitemName
								// hides the panel, so a second click cannot buy the record that
								// has moved into that slot.
								player.AddItem(itemData);
								player.DeductGold(BuyitemValue);
								string[] stock = damianItems.Split("|"[0]);
								List<string> toBeChanged = new List<string>(stock);
								toBeChanged.RemoveAt(slotID);
								string[] newStock = toBeChanged.ToArray();
								damianItems = string.Join("|", newStock);
								BuyitemName = string.Empty;
								AudioSource.PlayClipAtPoint(storeSfx[1], GameObject.Find("Camera").transform.position);
							}
						}
						else
						{
							AudioSource.PlayClipAtPoint(storeSfx[11], GameObject.Find("Camera").transform.position);
						}
						
						
						
					}
				}
			}
			if(InvPage == 1)
			{
				// Sell panel. It is drawn before the grid, so a click in the grid sets fields that
				// this panel shows from the next frame on.
				if(itemName != string.Empty)
				{
					GUI.Label(new Rect(ButtonWidth*4+75, 160, Screen.width, 20), itemName, "PlainText");
					GUI.Label(new Rect(ButtonWidth*4+75, 200, Screen.width, 20), itemType, "LightText");
					GUI.Label(new Rect(ButtonWidth*4+75, 240, Screen.width, 20), "Value: " + itemValue.ToString(), "LightText");
					GUI.Label(new Rect(ButtonWidth*4+75, 260, Screen.width, 20), itemStats, "LightText");
					
					
					if(GUI.Button(new Rect(ButtonWidth*4+60, Screen.height - 80, ((Screen.width-ButtonWidth*4-100)/2), 64), "Sell") == true)
					{
						// Acts on the bag entry at slotID from the last click in this grid. For a
						// stack of 3 the count field becomes 2 and the bag string is rewritten
						// directly; a last unit or a single item goes through RemoveItem instead.
						string[] s = items[slotID].Split(","[0]);
						if(s[4] == "1")
						{
							if(Convert.ToInt32(s[5]) == 1)
							{
								player.RemoveItem(slotID);
								player.AddGold(itemValue);
							}
							else
							{
								int qua = Convert.ToInt32(s[5]);
								qua -= 1;
								s[5] = qua.ToString();
								player.AddGold(itemValue);
								items[slotID] = string.Join(",",s);
								player.playerItems = string.Join("|",items);
							}
						}
						else
						{
							player.AddGold(itemValue);
							player.RemoveItem(slotID);
						}
						// Clearing the name hides the panel, so each sale needs a fresh click on a
						// bag cell.
						itemName = string.Empty;
						AudioSource.PlayClipAtPoint(storeSfx[1], GameObject.Find("Camera").transform.position);
					}
				}
				for (int i = 0; i < InvRows; i++)
				{
					for (int j = 0; j < InvCols; j++)
					{
						// Same empty-string test as the stock grid: an empty bag splits into one
						// empty entry, which must not be parsed.
						if(invCount < items.Length && player.playerItems != string.Empty)
						{
							string[] item = items[invCount].Split(","[0]);
							if(GUI.Button(new Rect(50 + (j * ButtonWidth), 100 + (i * ButtonHeight), ButtonWidth, ButtonHeight), itemIcons[Convert.ToInt32(item[1])], InvButtonz[Convert.ToInt32(item[7])]) == true)
							{
								AudioSource.PlayClipAtPoint(storeSfx[3], GameObject.Find("Camera").transform.position);
								itemStats = string.Empty;
								slotID = j + (i * InvCols);
								itemName = item[0];
								BuyitemName = string.Empty;
								itemType = player.GetType(Convert.ToInt32(item[2]));
								// Barter raises the sale price: a value of 200 with barter 4 sells
								// for 200 / 2 * 1.2 = 120, against a buy price of 167 for the same
								// record.
								itemValue = Convert.ToInt32(Convert.ToSingle(item[3])/2*(player.barterSkill * 0.05f + 1f));
								Debug.Log("Orginal Value: " + Convert.ToInt32(item[3]) + " Barter Stat: " + player.barterSkill + " Discount/Markup: " + (player.barterSkill * 0.05f + 1f) + " Price after Discount/Markup: " + Convert.ToInt32(Convert.ToSingle(item[3])/2*(player.barterSkill * 0.05f + 1f)));
								string[] Stats = item[6].Split(";"[0]);
								foreach (string stat in Stats)
								{
									string[] spec = stat.Split(":"[0]);
									if(spec[0] == "0")
									{
										itemStats = itemStats + "Damage: " + spec[1] + "\n";
									}
									if(spec[0] == "1")
									{
										itemStats = itemStats + "Defence: " + spec[1] + "\n";
									}
									if(spec[0] == "2")
									{
										itemStats = itemStats + "Strength: " + spec[1] + "\n";
									}
									if(spec[0] == "3")
									{
										itemStats = itemStats + "Magic: " + spec[1] + "\n";
									}
									if(spec[0] == "4")
									{
										itemStats = itemStats + "Dexterity: " + spec[1] + "\n";
									}
									if(spec[0] == "5")
									{
										itemStats = itemStats + "Vitality: " + spec[1] + "\n";
									}
									if(spec[0] == "10")
									{
										itemStats = itemStats + "Fire Dmg/Def: " + spec[1] + "\n";
									}
									if(spec[0] == "11")
									{
										itemStats = itemStats + "Shock Dmg/Def: " + spec[1] + "\n";
									}
									if(spec[0] == "12")
									{
										itemStats = itemStats + "Earth Dmg/Def: " + spec[1] + "\n";
									}
									if(spec[0] == "13")
									{
										itemStats = itemStats + "Water Dmg/Def: " + spec[1] + "\n";
									}
									if(spec[0] == "14")
									{
										itemStats = itemStats + "Barter: " + spec[1] + "\n";
									}
									if(spec[0] == "15")
									{
										itemStats = itemStats + "Learning: " + spec[1] + "\n";
									}
									if(spec[0] == "16")
									{
										itemStats = itemStats + "Bow: " + spec[1] + "\n";
									}
									if(spec[0] == "17")
									{
										itemStats = itemStats + "Luck: " + spec[1] + "\n";
									}
									if(spec[0] == "18")
									{
										itemStats = itemStats + "Crit. Strike: " + spec[1] + "\n";
									}
									if(spec[0] == "19")
									{
										itemStats = itemStats + "Attack Magic: " + spec[1] + "\n";
									}
									if(spec[0] == "20")
									{
										itemStats = itemStats + "Blocking: " + spec[1] + "\n";
									}
								if(spec[0] == "21")
									{
										itemStats = itemStats + "Health: 250\n";
									}
									if(spec[0] == "22")
									{
										itemStats = itemStats + "Health: 500\n";
									}
									if(spec[0] == "23")
									{
										itemStats = itemStats + "Health: 1000\n";
									}
									if(spec[0] == "24")
									{
										itemStats = itemStats + "Health: 2500\n";
									}
									if(spec[0] == "25")
									{
										itemStats = itemStats + "Mana: 250\n";
									}
									if(spec[0] == "26")
									{
										itemStats = itemStats + "Mana: 500\n";
									}
									if(spec[0] == "27")
									{
										itemStats = itemStats + "Mana: 1000\n";
									}
									if(spec[0] == "28")
									{
										itemStats = itemStats + "Mana: 2500\n";
									}
								}
							}
							if(item[4] == "1")
							{
								itemQuan = Convert.ToInt32(item[5]);
								GUI.Label(new Rect(50 + (j * ButtonWidth), 100 + (i * ButtonHeight), ButtonWidth, ButtonHeight), item[5], QuanLabel);
							}
						}
						else
						{
							GUI.Label(new Rect(50 + (j * ButtonWidth), 100 + (i * ButtonHeight), ButtonWidth, ButtonHeight), string.Empty, InvButton);
						}
						invCount += 1;
					}
				}
			}
		}
	}
	#endregion
	
	//////////////////////////////////////////////////////
	//													//
	// 						LUKE						//
	//													//
	//////////////////////////////////////////////////////
	
	#region "Luke Win"
	void LukeWin(int winID)
	{
		// Luke's store offers real-money products rather than items: page 0 lists DLC and page 1
		// lists gold bundles, both through AndroidPurchases. In a demo build the greeting offers
		// the full game instead.
		if(Input.GetKey(KeyCode.Escape))
		{
			Menus = 0;
			UnPauseGame();
			LukeActive = false;
			AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
			inter.enabled = true;
		}
		if(Menus == 0)
		{
			// A demo build never reaches Menus 1 from here, because this greeting has no button
			// that sets it.
			if(Destiny.isDemo == true)
			{
				GUI.Label(new Rect(70,100,Screen.width-140, Screen.height-200),"Greetings Adventurer! My name is Luke, I Have travelled far and wide collecting some of the rarest and most unique items in all of the world!\n\nHowever, only the highest class of citizens are allowed to gander at my wares! Please return to me when you have purchased the full version of Destiny!\n\nWould you like to purchase Destiny now?", "PlainText");
				if(GUI.Button(new Rect(70, Screen.height-70, 200, 64), "Buy Destiny") == true)
				{
					if(Application.platform == RuntimePlatform.Android)
					{
						Application.OpenURL("market://details?id=com.example.destiny");
					}
					else
					{
						Application.OpenURL("itms://store.example/apps/destinyrpg");
					}
				}
				if(GUI.Button(new Rect(Screen.width-260,Screen.height-70, 200, 64), "No thanks") == true)
				{
					Menus = 0;
					UnPauseGame();
					LukeActive = false;
					AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
					inter.enabled = true;
				}
			}
			else
			{
				GUI.Label(new Rect(70,100,Screen.width-140, Screen.height-200),"Greetings Adventurer! My name is Luke, I have travelled far and wide collecting some of the most unique items in all the world!\n\nWould you like to browse my collection?", "PlainText");
				if(GUI.Button(new Rect(70, Screen.height-70, 200, 64), "Yes Please!") == true)
				{
					Menus = 1;
					AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
				}
				if(GUI.Button(new Rect(Screen.width-260,Screen.height-70, 200, 64), "No thanks.") == true)
				{
					Menus = 0;
					UnPauseGame();
					LukeActive = false;
					AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
					inter.enabled = true;
				}
			}
		}
		if(Menus == 1)
		{
			int invCount = 0;
			//Inventory Items
			string[] items = player.playerItems.Split("|"[0]);
			// The layout splits the screen in half, with the list on the left and the details box
			// on the right.
			InvPage = GUI.Toolbar(new Rect(Screen.width/2, 100, Screen.width / 2 -40, 60), InvPage, LukeOps);
			GUI.Box(new Rect(Screen.width/2, 150, Screen.width / 2 -40, Screen.height-175), string.Empty);
			if(InvPage == 0)
			{
				// With no DLC names there is nothing to select, so only the notice is drawn and no
				// purchase button appears.
				if(DLCOps.Length == 0)
				{
					GUI.Label(new Rect(50,160,Screen.width/2-100,400), "Welcome to the DLC Store!\n\nThere is no DLC available yet, but check back often as DLC will be added periodically!", "PlainText");
				}
				else
				{
					// One button per DLC name in a single column, 60 pixels each. The chosen index
					// drives the name, description and product id.
					DLCSelected = GUI.SelectionGrid(new Rect(50, 150, Screen.width/2-50, DLCOps.Length*60), DLCSelected, DLCOps,1);
					GUI.Label(new Rect(Screen.width/2+15, 160, Screen.width/2-50, 30), DLCOps[DLCSelected], "PlainText");
					GUI.Label(new Rect(Screen.width/2+15, 200, Screen.width/2-50, 30), "Price: $0.99", "LegendaryText");
					GUI.Label(new Rect(Screen.width/2+15, 230, Screen.width/2-100, 30), DLCDiscs[DLCSelected], "LegendaryText");
					if(GUI.Button(new Rect(Screen.width/2, Screen.height - 80, Screen.width / 2 -40, 60), "Purchase") == true)
					{
						AndroidPurchases.PurchaseItem(DLCIDs[DLCSelected]);
					}
				}
			}
			if(InvPage == 1)
			{
				// The Gold arrays are parallel: GoldSelected 2 shows "1,100,000 Gold" with its
				// price and description, and Purchase sends "gold1100k".
				GoldSelected = GUI.SelectionGrid(new Rect(50, 160, Screen.width/2-50, GoldOps.Length*60), GoldSelected, GoldOps,1);
				GUI.Label(new Rect(Screen.width/2+15, 160, Screen.width/2-50, 30), GoldOps[GoldSelected], "PlainText");
				GUI.Label(new Rect(Screen.width/2+15, 200, Screen.width/2-50, 30), "Price: " + GoldPrices[GoldSelected], "LegendaryText");
				GUI.Label(new Rect(Screen.width/2+15, 230, Screen.width/2-100, 30), GoldDiscs[GoldSelected], "LegendaryText");
				if(GoldSelected == 4)
				{
					if(PlayerPrefs.GetInt("likedCS") == 0)
					{
						if(GUI.Button(new Rect(Screen.width/2, Screen.height - 80, Screen.width / 2 -40, 60), "Do it!") == true)
						{
							player.AddGold(500);
							PlayerPrefs.SetInt("likedCS",1);
							PlayerPrefs.Save();
							Application.OpenURL("http://www.social.example/studio");
						}
					}
				}
				else if(GoldSelected == 5)
				{
					if(PlayerPrefs.GetInt("likedDestiny") == 0)
					{
						if(GUI.Button(new Rect(Screen.width/2, Screen.height - 80, Screen.width / 2 -40, 60), "Do it!") == true)
						{
							player.AddGold(500);
							PlayerPrefs.SetInt("likedDestiny",1);
							PlayerPrefs.Save();
							Application.OpenURL("http://www.social.example/destinyrpg");
						}
					}
				}
				else if(GUI.Button(new Rect(Screen.width/2, Screen.height - 80, Screen.width / 2 -40, 60), "Purchase") == true)
				{
					// Only the product id is sent; this method adds no gold itself.
					AndroidPurchases.PurchaseItem(GoldIDs[GoldSelected]);
				}
				
			}
		}
	}
	#endregion
	
	//////////////////////////////////////////////////////
	//													//
	// 						VIOLA						//
	//													//
	//////////////////////////////////////////////////////
	
	#region "Viola Win"
	void ViolaWin(int winID)
	{
		// A free full heal. The button offers exactly the missing amount, max minus current, so a
		// player at 340 of 500 sees "Heal 160 HP". The button disappears once health is full, and
		// healing leaves the window open.
		int heal = player.playerMaxHP - player.playerCurrentHP;
		GUI.Label(new Rect(70,100,Screen.width-140, Screen.height-200),"Hello, My name is Eric, I am the towns healer, I can restore you to full health, would you like me to ease your pain and heal your wounds?", "PlainText");
		if(player.playerCurrentHP != player.playerMaxHP)
		{
			if(GUI.Button(new Rect(70, Screen.height-70, 300, 64), "Heal " + heal.ToString() + " HP") == true)
			{
				player.AddHealth(heal);
			}
		}
		if(GUI.Button(new Rect(Screen.width-260,Screen.height-70, 200, 64), "No thanks.") == true)
		{
			ViolaActive = false;
			AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
			UnPauseGame();
			inter.enabled = true;
		}
	}
	#endregion
	
	//////////////////////////////////////////////////////
	//													//
	// 					CHASE							//
	//													//
	//////////////////////////////////////////////////////
	
	#region "Chase Win"
	void ChaseWin(int winID)
	{
		// Same shop as DamianWin, working on chaseItems: a greeting on Menus 0, then a Buy/Sell
		// grid with an equipped-item comparison. Here the equipped list is split once per frame
		// instead of once per cell, and Buy charges gold before adding the record.
		if(Input.GetKey(KeyCode.Escape))
		{
			Menus = 0;
			UnPauseGame();
			ChaseActive = false;
			AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
			inter.enabled = true;
		}
		if(Menus == 0)
		{
			GUI.Label(new Rect(70,100,Screen.width-140, Screen.height-200),"Welcome to my shop traveller, my name is Ean, I am the towns mage and priest. I offer some of the finest trinkets in all of Oakvale, some with holy and magical blessing!\n\nWould you like to see what I have to offer?", "PlainText");
			if(GUI.Button(new Rect(70, Screen.height-70, 200, 64), "Yes Please!") == true)
			{
				Menus = 1;
				AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
			}
			if(GUI.Button(new Rect(Screen.width-260,Screen.height-70, 200, 64), "No thanks.") == true)
			{
				Menus = 0;
				UnPauseGame();
				ChaseActive = false;
				AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
				inter.enabled = true;
			}
		}
		if(Menus == 1)
		{
			int invCount = 0;
			//Inventory Items
			string[] items = player.playerItems.Split("|"[0]);
			string[] pla = player.playerEquipped.Split("|"[0]);
			InvPage = GUI.Toolbar(new Rect(ButtonWidth*4+60, 100, Screen.width - ButtonWidth*4 - 100, 50), InvPage, InvOps);
			GUI.Box(new Rect(ButtonWidth*4+60, 150, Screen.width - ButtonWidth*4 - 100, Screen.height-175), string.Empty);
			if(InvPage == 0)
			{
				for (int i = 0; i < InvRows; i++)
				{
					for (int j = 0; j < InvCols; j++)
					{
						// The stock string is split again for each cell, as in Damian's grid, so
						// sold-out stock shows 16 empty slots.
						string[] ite = chaseItems.Split("|"[0]);
						if(invCount < ite.Length && chaseItems != string.Empty)
						{
							string[] item = ite[invCount].Split(","[0]);
							if(GUI.Button(new Rect(50 + (j * ButtonWidth), 100 + (i * ButtonHeight), ButtonWidth, ButtonHeight), itemIcons[Convert.ToInt32(item[1])], InvButtonz[Convert.ToInt32(item[7])]) == true)
							{
								AudioSource.PlayClipAtPoint(storeSfx[3], GameObject.Find("Camera").transform.position);
								BuyitemStats = string.Empty;
								playerItemStats = string.Empty;
								playerItemName = string.Empty;
								slotID = j + (i * InvCols);
								BuyitemName = item[0];
								itemName = string.Empty;
								BuyitemType = player.GetType(Convert.ToInt32(item[2]));
								int slotCI = Convert.ToInt32(item[2]);
								// Same barter discount as Damian's: a value of 300 with barter 10
								// costs 300 / 1.5 = 200.
								BuyitemValue = Convert.ToInt32(Convert.ToSingle(item[3])/(player.barterSkill * 0.05f + 1f));
								Debug.Log("Orginal Value: " + Convert.ToInt32(item[3]) + " Barter Stat: " + player.barterSkill + " Discount/Markup: " + (player.barterSkill * 0 + 1f) + " Price after Discount/Markup: " + Convert.ToInt32(item[3]) * (player.barterSkill * 0 + 1f));
								itemData = ite[slotID];
								itemCost = Convert.ToInt32(item[3]);
								string[] Stats = item[6].Split(";"[0]);
								foreach (string stat in Stats)
								{
									string[] spec = stat.Split(":"[0]);
									if(spec[0] == "0")
									{
										BuyitemStats = BuyitemStats + "Damage: " + spec[1] + "\n";
									}
									if(spec[0] == "1")
									{
										BuyitemStats = BuyitemStats + "Defence: " + spec[1] + "\n";
									}
									if(spec[0] == "2")
									{
										BuyitemStats = BuyitemStats + "Strength: " + spec[1] + "\n";
									}
									if(spec[0] == "3")
									{
										BuyitemStats = BuyitemStats + "Magic: " + spec[1] + "\n";
									}
									if(spec[0] == "4")
									{
										BuyitemStats = BuyitemStats + "Dexterity: " + spec[1] + "\n";
									}
									if(spec[0] == "5")
									{
										BuyitemStats = BuyitemStats + "Vitality: " + spec[1] + "\n";
									}
									if(spec[0] == "10")
									{
										BuyitemStats = BuyitemStats + "Fire Dmg/Def: " + spec[1] + "\n";
									}
									if(spec[0] == "11")
									{
										BuyitemStats = BuyitemStats + "Shock Dmg/Def: " + spec[1] + "\n";
									}
									if(spec[0] == "12")
									{
										BuyitemStats = BuyitemStats + "Earth Dmg/Def: " + spec[1] + "\n";
									}
									if(spec[0] == "13")
									{
										BuyitemStats = BuyitemStats + "Water Dmg/Def: " + spec[1] + "\n";
									}
									if(spec[0] == "14")
									{
										BuyitemStats = BuyitemStats + "Barter: " + spec[1] + "\n";
									}
									if(spec[0] == "15")
									{
										BuyitemStats = BuyitemStats + "Learning: " + spec[1] + "\n";
									}
									if(spec[0] == "16")
									{
										BuyitemStats = BuyitemStats + "Bow: " + spec[1] + "\n";
									}
									if(spec[0] == "17")
									{
										BuyitemStats = BuyitemStats + "Luck: " + spec[1] + "\n";
									}
									if(spec[0] == "18")
									{
										BuyitemStats = BuyitemStats + "Crit. Strike: " + spec[1] + "\n";
									}
									if(spec[0] == "19")
									{
										BuyitemStats = BuyitemStats + "Attack Magic: " + spec[1] + "\n";
									}
									if(spec[0] == "20")
									{
										BuyitemStats = BuyitemStats + "Blocking: " + spec[1] + "\n";
									}
									if(spec[0] == "21")
									{
										BuyitemStats = BuyitemStats + "Health: 250\n";
									}
									if(spec[0] == "22")
									{
										BuyitemStats = BuyitemStats + "Health: 500\n";
									}
									if(spec[0] == "23")
									{
										BuyitemStats = BuyitemStats + "Health: 1000\n";
									}
									if(spec[0] == "24")
									{
										BuyitemStats = BuyitemStats + "Health: 2500\n";
									}
									if(spec[0] == "25")
									{
										BuyitemStats = BuyitemStats + "Mana: 250\n";
									}
									if(spec[0] == "26")
									{
										BuyitemStats = BuyitemStats + "Mana: 500\n";
									}
									if(spec[0] == "27")
									{
										BuyitemStats = BuyitemStats + "Mana: 1000\n";
									}
									if(spec[0] == "28")
									{
										BuyitemStats = BuyitemStats + "Mana: 2500\n";
									}
								}
								
								// Type id slotCI selects the equipped entry to compare with, as in
								// Damian's grid.
								string[] tempItem = pla[slotCI].Split(","[0]);
								if(pla[slotCI] != string.Empty)
								{
									
									playerItemName = tempItem[0];
									playerItemValue = Convert.ToInt32(tempItem[3]);
									string[] tempStats = tempItem[6].Split(";"[0]);
									foreach (string stat in tempStats)
									{
										string[] spec = stat.Split(":"[0]);
										if(spec[0] == "0")
										{
											playerItemStats = playerItemStats + "Damage: " + spec[1] + "\n";
										}
										if(spec[0] == "1")
										{
											playerItemStats = playerItemStats + "Defence: " + spec[1] + "\n";
										}
										if(spec[0] == "2")
										{
											playerItemStats = playerItemStats + "Strength: " + spec[1] + "\n";
										}
										if(spec[0] == "3")
										{
											playerItemStats = playerItemStats + "Magic: " + spec[1] + "\n";
										}
										if(spec[0] == "4")
										{
											playerItemStats = playerItemStats + "Dexterity: " + spec[1] + "\n";
										}
										if(spec[0] == "5")
										{
											playerItemStats = playerItemStats + "Vitality: " + spec[1] + "\n";
										}
										if(spec[0] == "10")
										{
											playerItemStats = playerItemStats + "Fire Dmg/Def: " + spec[1] + "\n";
										}
										if(spec[0] == "11")
										{
											playerItemStats = playerItemStats + "Shock Dmg/Def: " + spec[1] + "\n";
										}
										if(spec[0] == "12")
										{
											playerItemStats = playerItemStats + "Earth Dmg/Def: " + spec[1] + "\n";
										}
										if(spec[0] == "13")
										{
											playerItemStats = playerItemStats + "Water Dmg/Def: " + spec[1] + "\n";
										}
										if(spec[0] == "14")
										{
											playerItemStats = playerItemStats + "Barter: " + spec[1] + "\n";
										}
										if(spec[0] == "15")
										{
											playerItemStats = playerItemStats + "Learning: " + spec[1] + "\n";
										}
										if(spec[0] == "16")
										{
											playerItemStats = playerItemStats + "Bow: " + spec[1] + "\n";
										}
										if(spec[0] == "17")
										{
											playerItemStats = playerItemStats + "Luck: " + spec[1] + "\n";
										}
										if(spec[0] == "18")
										{
											playerItemStats = playerItemStats + "Crit. Strike: " + spec[1] + "\n";
										}
										if(spec[0] == "19")
										{
											playerItemStats = playerItemStats + "Attack Magic: " + spec[1] + "\n";
										}
										if(spec[0] == "20")
										{
											playerItemStats = playerItemStats + "Blocking: " + spec[1] + "\n";
										}
										if(spec[0] == "21")
										{
											playerItemStats = playerItemStats + "Health: 250\n";
										}
										if(spec[0] == "22")
										{
											playerItemStats = playerItemStats + "Health: 500\n";
										}
										if(spec[0] == "23")
										{
											playerItemStats = playerItemStats + "Health: 1000\n";
										}
										if(spec[0] == "24")
										{
											playerItemStats = playerItemStats + "Health: 2500\n";
										}
										if(spec[0] == "25")
										{
											playerItemStats = playerItemStats + "Mana: 250\n";
										}
										if(spec[0] == "26")
										{
											playerItemStats = playerItemStats + "Mana: 500\n";
										}
										if(spec[0] == "27")
										{
											playerItemStats = playerItemStats + "Mana: 1000\n";
										}
										if(spec[0] == "28")
										{
											playerItemStats = playerItemStats + "Mana: 2500\n";
										}
									}
								}
							}
							if(item[4] == "1")
							{
								itemQuan = Convert.ToInt32(item[5]);
								GUI.Label(new Rect(50 + (j * ButtonWidth), 100 + (i * ButtonHeight), ButtonWidth, ButtonHeight), item[5], QuanLabel);
							}
						}
						else
						{
							GUI.Label(new Rect(50 + (j * ButtonWidth), 100 + (i * ButtonHeight), ButtonWidth, ButtonHeight), string.Empty, InvButton);
						}
						invCount += 1;
					}
				}
				// Same details panel as Damian's, with the shop price shown unformatted and the
				// equipped value shown with separators.
				if(BuyitemName != string.Empty)
				{
					GUI.Label(new Rect(ButtonWidth*4+75, 160, Screen.width, 20), BuyitemName, "PlainText");
					GUI.Label(new Rect(ButtonWidth*4+75, 190, Screen.width, 20), BuyitemType, "LightText");
					GUI.Label(new Rect(ButtonWidth*4+75, 220, Screen.width, 20), "Value: " + BuyitemValue.ToString(), "LightText");
					GUI.Label(new Rect(ButtonWidth*4+75, 240, Screen.width, 50), BuyitemStats, "LightText");
					if(playerItemName != string.Empty)
					{
						GUI.Label(new Rect(ButtonWidth*4+75, 285, Screen.width, 20), playerItemName, "InvItemLabel");
						GUI.Label(new Rect(ButtonWidth*4+75, 315, Screen.width, 20), BuyitemType + " (Currently Equipped)", "LightText");
						GUI.Label(new Rect(ButtonWidth*4+75, 345, Screen.width, 20), "Value: " + playerItemValue.ToString("n0"), "LightText");
						GUI.Label(new Rect(ButtonWidth*4+75, 365, Screen.width, 50), playerItemStats, "LightText");
					}
					if(GUI.Button(new Rect(ButtonWidth*4+60, Screen.height - 80, ((Screen.width-ButtonWidth*4-100)/2), 64), "Buy") == true)
					{
						if(player.totalGold >= BuyitemValue)
						{
							// Full-bag check on 16 entries, as in Damian's Buy.
							if(items.Length == 16)
							{
								AudioSource.PlayClipAtPoint(storeSfx[10], GameObject.Find("Camera").transform.position);
							}
							else
							{
								// Charges first, then adds the record and drops index slotID from
								// chaseItems. The cleared name hides the panel until another cell
								// is picked.
								player.DeductGold(BuyitemValue);
								player.AddItem(itemData);
								string[] preList = chaseItems.Split("|"[0]);
								List<string> newList = new List<string>(preList);
								newList.RemoveAt(slotID);
								string[] item = newList.ToArray();
								chaseItems = string.Join("|", item);
								BuyitemName = string.Empty;
								AudioSource.PlayClipAtPoint(storeSfx[1], GameObject.Find("Camera").transform.position);
							}
						}
						else
						{
							AudioSource.PlayClipAtPoint(storeSfx[11], GameObject.Find("Camera").transform.position);
						}
					}
				}
			}
			if(InvPage == 1)
			{
				if(itemName != string.Empty)
				{
					GUI.Label(new Rect(ButtonWidth*4+75, 160, Screen.width, 20), itemName, "PlainText");
					GUI.Label(new Rect(ButtonWidth*4+75, 200, Screen.width, 20), itemType, "LightText");
					GUI.Label(new Rect(ButtonWidth*4+75, 240, Screen.width, 20), "Value: " + itemValue.ToString(), "LightText");
					GUI.Label(new Rect(ButtonWidth*4+75, 260, Screen.width, 20), itemStats, "LightText");
					
					
					if(GUI.Button(new Rect(ButtonWidth*4+60, Screen.height - 80, ((Screen.width-ButtonWidth*4-100)/2), 64), "Sell") == true)
					{
						// Sell follows Damian's one-unit rule: a stack loses one from its count, a
						// last unit or single item is removed, and itemValue is paid each time.
						string[] s = items[slotID].Split(","[0]);
						if(s[4] == "1")
						{
							if(Convert.ToInt32(s[5]) == 1)
							{
								player.RemoveItem(slotID);
								player.AddGold(itemValue);
							}
							else
							{
								int qua = Convert.ToInt32(s[5]);
								qua -= 1;
								s[5] = qua.ToString();
								player.AddGold(itemValue);
								items[slotID] = string.Join(",",s);
								player.playerItems = string.Join("|",items);
							}
						}
						else
						{
							player.AddGold(itemValue);
							player.RemoveItem(slotID);
						}
						itemName = string.Empty;
						AudioSource.PlayClipAtPoint(storeSfx[1], GameObject.Find("Camera").transform.position);
					}
				}
				for (int i = 0; i < InvRows; i++)
				{
					for (int j = 0; j < InvCols; j++)
					{
						if(invCount < items.Length && player.playerItems != string.Empty)
						{
							string[] item = items[invCount].Split(","[0]);
							if(GUI.Button(new Rect(50 + (j * ButtonWidth), 100 + (i * ButtonHeight), ButtonWidth, ButtonHeight), itemIcons[Convert.ToInt32(item[1])], InvButtonz[Convert.ToInt32(item[7])]) == true)
							{
								AudioSource.PlayClipAtPoint(storeSfx[3], GameObject.Find("Camera").transform.position);
								itemStats = string.Empty;
								slotID = j + (i * InvCols);
								itemName = item[0];
								BuyitemName = string.Empty;
								itemType = player.GetType(Convert.ToInt32(item[2]));
								// The sale price is half the value times the barter factor, as on
								// Damian's Sell page.
								itemValue = Convert.ToInt32(Convert.ToSingle(item[3])/2*(player.barterSkill * 0.05f + 1f));
								Debug.Log("Orginal Value: " + Convert.ToInt32(item[3]) + " Barter Stat: " + player.barterSkill + " Discount/Markup: " + (player.barterSkill * 0.05f + 1f) + " Price after Discount/Markup: " + Convert.ToInt32(Convert.ToSingle(item[3])/2*(player.barterSkill * 0.05f + 1f)));
								string[] Stats = item[6].Split(";"[0]);
								foreach (string stat in Stats)
								{
									string[] spec = stat.Split(":"[0]);
									if(spec[0] == "0")
									{
										itemStats = itemStats + "Damage: " + spec[1] + "\n";
									}
									if(spec[0] == "1")
									{
										itemStats = itemStats + "Defence: " + spec[1] + "\n";
									}
									if(spec[0] == "2")
									{
										itemStats = itemStats + "Strength: " + spec[1] + "\n";
									}
									if(spec[0] == "3")
									{
										itemStats = itemStats + "Magic: " + spec[1] + "\n";
									}
									if(spec[0] == "4")
									{
										itemStats = itemStats + "Dexterity: " + spec[1] + "\n";
									}
									if(spec[0] == "5")
									{
										itemStats = itemStats + "Vitality: " + spec[1] + "\n";
									}
									if(spec[0] == "10")
									{
										itemStats = itemStats + "Fire Dmg/Def: " + spec[1] + "\n";
									}
									if(spec[0] == "11")
									{
										itemStats = itemStats + "Shock Dmg/Def: " + spec[1] + "\n";
									}
									if(spec[0] == "12")
									{
										itemStats = itemStats + "Earth Dmg/Def: " + spec[1] + "\n";
									}
									if(spec[0] == "13")
									{
										itemStats = itemStats + "Water Dmg/Def: " + spec[1] + "\n";
									}
									if(spec[0] == "14")
									{
										itemStats = itemStats + "Barter: " + spec[1] + "\n";
									}
									if(spec[0] == "15")
									{
										itemStats = itemStats + "Learning: " + spec[1] + "\n";
									}
									if(spec[0] == "16")
									{
										itemStats = itemStats + "Bow: " + spec[1] + "\n";
									}
									if(spec[0] == "17")
									{
										itemStats = itemStats + "Luck: " + spec[1] + "\n";
									}
									if(spec[0] == "18")
									{
										itemStats = itemStats + "Crit. Strike: " + spec[1] + "\n";
									}
									if(spec[0] == "19")
									{
										itemStats = itemStats + "Attack Magic: " + spec[1] + "\n";
									}
									if(spec[0] == "20")
									{
										itemStats = itemStats + "Blocking: " + spec[1] + "\n";
									}
								if(spec[0] == "21")
									{
										itemStats = itemStats + "Health: 250\n";
									}
									if(spec[0] == "22")
									{
										itemStats = itemStats + "Health: 500\n";
									}
									if(spec[0] == "23")
									{
										itemStats = itemStats + "Health: 1000\n";
									}
									if(spec[0] == "24")
									{
										itemStats = itemStats + "Health: 2500\n";
									}
									if(spec[0] == "25")
									{
										itemStats = itemStats + "Mana: 250\n";
									}
									if(spec[0] == "26")
									{
										itemStats = itemStats + "Mana: 500\n";
									}
									if(spec[0] == "27")
									{
										itemStats = itemStats + "Mana: 1000\n";
									}
									if(spec[0] == "28")
									{
										itemStats = itemStats + "Mana: 2500\n";
									}
								}
							}
							if(item[4] == "1")
							{
								itemQuan = Convert.ToInt32(item[5]);
								GUI.Label(new Rect(50 + (j * ButtonWidth), 100 + (i * ButtonHeight), ButtonWidth, ButtonHeight), item[5], QuanLabel);
							}
						}
						else
						{
							GUI.Label(new Rect(50 + (j * ButtonWidth), 100 + (i * ButtonHeight), ButtonWidth, ButtonHeight), string.Empty, InvButton);
						}
						invCount += 1;
					}
				}
			}
		}
	}
	#endregion
	
	//////////////////////////////////////////////////////
	//													//
	// 					KRISTIN							//
	//													//
	//////////////////////////////////////////////////////
	
	#region "Kristin Win"
	void KristinWin(int winID)
	{
		// General store: it has the same greeting and grid as the other shops, but its Buy page
		// adds to the player's potion counters instead of the bag. That is why it has no bag-full
		// check and its stock never shrinks.
		if(Input.GetKey(KeyCode.Escape))
		{
			Menus = 0;
			UnPauseGame();
			KristinActive = false;
			AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
			inter.enabled = true;
		}
		if(Menus == 0)
		{
			GUI.Label(new Rect(70,100,Screen.width-140, Screen.height-200),"Greetings traveller, I am Bart, the towns general store keeper, I can provide you with basic needs such as potions\n\nWould you like to see what I have to offer?", "PlainText");
			if(GUI.Button(new Rect(70, Screen.height-70, 200, 64), "Yes Please!") == true)
			{
				Menus = 1;
				AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
			}
			if(GUI.Button(new Rect(Screen.width-260,Screen.height-70, 200, 64), "No thanks.") == true)
			{
				Menus = 0;
				UnPauseGame();
				KristinActive = false;
				AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
				inter.enabled = true;
			}
		}
		if(Menus == 1)
		{
			int invCount = 0;
			//Inventory Items
			string[] items = player.playerItems.Split("|"[0]);
			InvPage = GUI.Toolbar(new Rect(ButtonWidth*4+60, 100, Screen.width - ButtonWidth*4 - 100, 50), InvPage, InvOps);
			GUI.Box(new Rect(ButtonWidth*4+60, 150, Screen.width - ButtonWidth*4 - 100, Screen.height-175), string.Empty);
			if(InvPage == 0)
			{
				for (int i = 0; i < InvRows; i++)
				{
					for (int j = 0; j < InvCols; j++)
					{
						// Kristin's stock is the fixed two-record string from Start, so only the
						// first two cells fill.
						string[] ite = kristinItems.Split("|"[0]);
						if(invCount < ite.Length && kristinItems != string.Empty)
						{
							string[] item = ite[invCount].Split(","[0]);
							if(GUI.Button(new Rect(50 + (j * ButtonWidth), 100 + (i * ButtonHeight), ButtonWidth, ButtonHeight), itemIcons[Convert.ToInt32(item[1])], InvButtonz[Convert.ToInt32(item[7])]) == true)
							{
								AudioSource.PlayClipAtPoint(storeSfx[3], GameObject.Find("Camera").transform.position);
								// Unlike Damian's and Chase's pickers, this one has no equipped
								// comparison, so playerItemName is not touched.
								BuyitemStats = string.Empty;
								slotID = j + (i * InvCols);
								BuyitemName = item[0];
								itemName = string.Empty;
								BuyitemType = player.GetType(Convert.ToInt32(item[2]));
								BuyitemValue = Convert.ToInt32(Convert.ToSingle(item[3])/(player.barterSkill * 0.05f + 1f));
								Debug.Log("Orginal Value: " + Convert.ToInt32(item[3]) + " Barter Stat: " + player.barterSkill + " Discount/Markup: " + (player.barterSkill * 0 + 1f) + " Price after Discount/Markup: " + Convert.ToInt32(item[3]) * (player.barterSkill * 0 + 1f));
								itemData = ite[slotID];
								itemCost = Convert.ToInt32(item[3]);
								string[] Stats = item[6].Split(";"[0]);
								foreach (string stat in Stats)
								{
									string[] spec = stat.Split(":"[0]);
									if(spec[0] == "0")
									{
										BuyitemStats = BuyitemStats + "Damage: " + spec[1] + "\n";
									}
									if(spec[0] == "1")
									{
										BuyitemStats = BuyitemStats + "Defence: " + spec[1] + "\n";
									}
									if(spec[0] == "2")
									{
										BuyitemStats = BuyitemStats + "Strength: " + spec[1] + "\n";
									}
									if(spec[0] == "3")
									{
										BuyitemStats = BuyitemStats + "Magic: " + spec[1] + "\n";
									}
									if(spec[0] == "4")
									{
										BuyitemStats = BuyitemStats + "Dexterity: " + spec[1] + "\n";
									}
									if(spec[0] == "5")
									{
										BuyitemStats = BuyitemStats + "Vitality: " + spec[1] + "\n";
									}
									if(spec[0] == "10")
									{
										BuyitemStats = BuyitemStats + "Fire Dmg/Def: " + spec[1] + "\n";
									}
									if(spec[0] == "11")
									{
										BuyitemStats = BuyitemStats + "Shock Dmg/Def: " + spec[1] + "\n";
									}
									if(spec[0] == "12")
									{
										BuyitemStats = BuyitemStats + "Earth Dmg/Def: " + spec[1] + "\n";
									}
									if(spec[0] == "13")
									{
										BuyitemStats = BuyitemStats + "Water Dmg/Def: " + spec[1] + "\n";
									}
									if(spec[0] == "14")
									{
										BuyitemStats = BuyitemStats + "Barter: " + spec[1] + "\n";
									}
									if(spec[0] == "15")
									{
										BuyitemStats = BuyitemStats + "Learning: " + spec[1] + "\n";
									}
									if(spec[0] == "16")
									{
										BuyitemStats = BuyitemStats + "Bow: " + spec[1] + "\n";
									}
									if(spec[0] == "17")
									{
										BuyitemStats = BuyitemStats + "Luck: " + spec[1] + "\n";
									}
									if(spec[0] == "18")
									{
										BuyitemStats = BuyitemStats + "Crit. Strike: " + spec[1] + "\n";
									}
									if(spec[0] == "19")
									{
										BuyitemStats = BuyitemStats + "Attack Magic: " + spec[1] + "\n";
									}
									if(spec[0] == "20")
									{
										BuyitemStats = BuyitemStats + "Blocking: " + spec[1] + "\n";
									}
									// Codes 6 and 7 map to fixed potion text here. They read no
									// amount, so the bare codes in the stock records are enough.
									if(spec[0] == "6")
									{
										BuyitemStats = BuyitemStats + "Health: 500\n";
									}
									if(spec[0] == "7")
									{
										BuyitemStats = BuyitemStats + "Mana: 250\n";
									}
									
									
								}
								
							}
							if(item[4] == "1")
							{
								itemQuan = Convert.ToInt32(item[5]);
								GUI.Label(new Rect(50 + (j * ButtonWidth), 100 + (i * ButtonHeight), ButtonWidth, ButtonHeight), item[5], QuanLabel);
							}
						}
						else
						{
							GUI.Label(new Rect(50 + (j * ButtonWidth), 100 + (i * ButtonHeight), ButtonWidth, ButtonHeight), string.Empty, InvButton);
						}
						invCount += 1;
					}
				}
				if(BuyitemName != string.Empty)
				{
					GUI.Label(new Rect(ButtonWidth*4+75, 160, Screen.width, 20), BuyitemName, "PlainText");
					GUI.Label(new Rect(ButtonWidth*4+75, 200, Screen.width, 20), BuyitemType, "LightText");
					GUI.Label(new Rect(ButtonWidth*4+75, 240, Screen.width, 20), "Value: " + BuyitemValue.ToString(), "LightText");
					GUI.Label(new Rect(ButtonWidth*4+75, 260, Screen.width, 50), BuyitemStats, "LightText");
					if(GUI.Button(new Rect(ButtonWidth*4+60, Screen.height - 80, ((Screen.width-ButtonWidth*4-100)/2), 64), "Buy") == true)
					{
						if(player.totalGold >= BuyitemValue)
						{
							// The record's name picks the counter: "Health Potion" raises
							// healthPots and "Mana Potion" raises manaPots. The price is charged
							// afterwards, so a potion valued at 200 costs 167 at barter 4.
							if(BuyitemName == "Health Potion")
							{
								player.healthPots += 1;
							}
							else if(BuyitemName == "Mana Potion")
							{
								player.manaPots += 1;
							}
							
							player.DeductGold(BuyitemValue);
							AudioSource.PlayClipAtPoint(storeSfx[1], GameObject.Find("Camera").transform.position);
						}
						else
						{
							AudioSource.PlayClipAtPoint(storeSfx[11], GameObject.Find("Camera").transform.position);
						}
					}
				}
			}
			if(InvPage == 1)
			{
				if(itemName != string.Empty)
				{
					GUI.Label(new Rect(ButtonWidth*4+75, 160, Screen.width, 20), itemName, "PlainText");
					GUI.Label(new Rect(ButtonWidth*4+75, 200, Screen.width, 20), itemType, "LightText");
					GUI.Label(new Rect(ButtonWidth*4+75, 240, Screen.width, 20), "Value: " + itemValue.ToString(), "LightText");
					GUI.Label(new Rect(ButtonWidth*4+75, 260, Screen.width, 20), itemStats, "LightText");
					
					
					if(GUI.Button(new Rect(ButtonWidth*4+60, Screen.height - 80, ((Screen.width-ButtonWidth*4-100)/2), 64), "Sell") == true)
					{
						// Selling from the bag works as in the other shops: a stack loses one from
						// its count, and a last unit or single item is removed.
						string[] s = items[slotID].Split(","[0]);
						if(s[4] == "1")
						{
							if(Convert.ToInt32(s[5]) == 1)
							{
								player.RemoveItem(slotID);
								player.AddGold(itemValue);
							}
							else
							{
								int qua = Convert.ToInt32(s[5]);
								qua -= 1;
								s[5] = qua.ToString();
								player.AddGold(itemValue);
								items[slotID] = string.Join(",",s);
								player.playerItems = string.Join("|",items);
							}
						}
						else
						{
							player.AddGold(itemValue);
							player.RemoveItem(slotID);
						}
						itemName = string.Empty;
						AudioSource.PlayClipAtPoint(storeSfx[1], GameObject.Find("Camera").transform.position);
					}
				}
				for (int i = 0; i < InvRows; i++)
				{
					for (int j = 0; j < InvCols; j++)
					{
						if(invCount < items.Length && player.playerItems != string.Empty)
						{
							string[] item = items[invCount].Split(","[0]);
							if(GUI.Button(new Rect(50 + (j * ButtonWidth), 100 + (i * ButtonHeight), ButtonWidth, ButtonHeight), itemIcons[Convert.ToInt32(item[1])], InvButtonz[Convert.ToInt32(item[7])]) == true)
							{
								AudioSource.PlayClipAtPoint(storeSfx[3], GameObject.Find("Camera").transform.position);
								itemStats = string.Empty;
								slotID = j + (i * InvCols);
								itemName = item[0];
								BuyitemName = string.Empty;
								itemType = player.GetType(Convert.ToInt32(item[2]));
								itemValue = Convert.ToInt32(Convert.ToSingle(item[3])/2*(player.barterSkill * 0.05f + 1f));
								Debug.Log("Orginal Value: " + Convert.ToInt32(item[3]) + " Barter Stat: " + player.barterSkill + " Discount/Markup: " + (player.barterSkill * 0.05f + 1f) + " Price after Discount/Markup: " + Convert.ToInt32(Convert.ToSingle(item[3])/2*(player.barterSkill * 0.05f + 1f)));
								string[] Stats = item[6].Split(";"[0]);
								foreach (string stat in Stats)
								{
									string[] spec = stat.Split(":"[0]);
									if(spec[0] == "0")
									{
										itemStats = itemStats + "Damage: " + spec[1] + "\n";
									}
									if(spec[0] == "1")
									{
										itemStats = itemStats + "Defence: " + spec[1] + "\n";
									}
									if(spec[0] == "2")
									{
										itemStats = itemStats + "Strength: " + spec[1] + "\n";
									}
									if(spec[0] == "3")
									{
										itemStats = itemStats + "Magic: " + spec[1] + "\n";
									}
									if(spec[0] == "4")
									{
										itemStats = itemStats + "Dexterity: " + spec[1] + "\n";
									}
									if(spec[0] == "5")
									{
										itemStats = itemStats + "Vitality: " + spec[1] + "\n";
									}
									if(spec[0] == "10")
									{
										itemStats = itemStats + "Fire Dmg/Def: " + spec[1] + "\n";
									}
									if(spec[0] == "11")
									{
										itemStats = itemStats + "Shock Dmg/Def: " + spec[1] + "\n";
									}
									if(spec[0] == "12")
									{
										itemStats = itemStats + "Earth Dmg/Def: " + spec[1] + "\n";
									}
									if(spec[0] == "13")
									{
										itemStats = itemStats + "Water Dmg/Def: " + spec[1] + "\n";
									}
									if(spec[0] == "14")
									{
										itemStats = itemStats + "Barter: " + spec[1] + "\n";
									}
									if(spec[0] == "15")
									{
										itemStats = itemStats + "Learning: " + spec[1] + "\n";
									}
									if(spec[0] == "16")
									{
										itemStats = itemStats + "Bow: " + spec[1] + "\n";
									}
									if(spec[0] == "17")
									{
										itemStats = itemStats + "Luck: " + spec[1] + "\n";
									}
									if(spec[0] == "18")
									{
										itemStats = itemStats + "Crit. Strike: " + spec[1] + "\n";
									}
									if(spec[0] == "19")
									{
										itemStats = itemStats + "Attack Magic: " + spec[1] + "\n";
									}
									if(spec[0] == "20")
									{
										itemStats = itemStats + "Blocking: " + spec[1] + "\n";
									}
								if(spec[0] == "21")
									{
										itemStats = itemStats + "Health: 250\n";
									}
									if(spec[0] == "22")
									{
										itemStats = itemStats + "Health: 500\n";
									}
									if(spec[0] == "23")
									{
										itemStats = itemStats + "Health: 1000\n";
									}
									if(spec[0] == "24")
									{
										itemStats = itemStats + "Health: 2500\n";
									}
									if(spec[0] == "25")
									{
										itemStats = itemStats + "Mana: 250\n";
									}
									if(spec[0] == "26")
									{
										itemStats = itemStats + "Mana: 500\n";
									}
									if(spec[0] == "27")
									{
										itemStats = itemStats + "Mana: 1000\n";
									}
									if(spec[0] == "28")
									{
										itemStats = itemStats + "Mana: 2500\n";
									}
								}
								
							}
							if(item[4] == "1")
							{
								itemQuan = Convert.ToInt32(item[5]);
								GUI.Label(new Rect(50 + (j * ButtonWidth), 100 + (i * ButtonHeight), ButtonWidth, ButtonHeight), item[5], QuanLabel);
							}
						}
						else
						{
							GUI.Label(new Rect(50 + (j * ButtonWidth), 100 + (i * ButtonHeight), ButtonWidth, ButtonHeight), string.Empty, InvButton);
						}
						invCount += 1;
					}
				}
			}
		}
	}
	#endregion
	
	//////////////////////////////////////////////////////
	//													//
	// 					DUNGEON DOOR					//
	//													//
	//////////////////////////////////////////////////////
	
	#region "Dungeon Door Win"
	void DungeonDoorWin(int winID)
	{
		// Offers two versions of one action. At dungeon level 1 it saves and loads scene index 7;
		// at any deeper level it warns that entering resets the saved level to 1.
		if(player.CurrentDungeonLevel == 1)
		{
			GUI.Label(new Rect(70,100,Screen.width-140, Screen.height-200),"You approach the dungeon gate, from within you can hear the shouts of the beasts that lie within, you check your bag one last time to make sure you're prepared\n\nAre you sure you want to enter?", "PlainText");
			if(GUI.Button(new Rect(70, Screen.height-70, 350, 64), "Enter the Dungeon") == true)
			{
				// Saves before the scene load so the current state is written first.
				destiny.SaveGame();
				Application.LoadLevel(7);
			}
			if(GUI.Button(new Rect(Screen.width-260,Screen.height-70, 200, 64), "No") == true)
			{
				DungeonDoorActive = false;
				AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
				UnPauseGame();
				inter.enabled = true;
			}
		}
		else
		{
			GUI.Label(new Rect(70,100,Screen.width-140, Screen.height-200),"Entering the dungeon gate will take you to level 1 of the dungeon, thus clearing your currently saved location in the dungeon\n\nAre you sure you want to do this?\n\nInfo: If you want to continue where you left off, use the portal to the right of the dungeon gate!", "PlainText");
			if(GUI.Button(new Rect(70, Screen.height-70, 350, 64), "Yes, Start over") == true)
			{
				// The reset must come before SaveGame so the saved game records level 1; in the
				// reverse order the save would keep the old level.
				player.CurrentDungeonLevel = 1;
				destiny.SaveGame();
				Application.LoadLevel(7);
			}
			if(GUI.Button(new Rect(Screen.width-260,Screen.height-70, 200, 64), "No thanks.") == true)
			{
				DungeonDoorActive = false;
				AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
				UnPauseGame();
				inter.enabled = true;
			}
		}
	}
	#endregion
	
	#region Trunk
	/// <summary>
	/// Index of the picked chest entry; -1 means none. It is not tied to a particular chest, so it
	/// is cleared after each Take, and StashWin checks it against the current chest's length.
	/// </summary>
	private int stashSlot = -1;
	
	/// <summary>
	/// An unlocked chest's stash, drawn like the bag grid: the picked item can be taken back into
	/// the bag, and leaves the chest only when AddItem found room for it.
	/// </summary>
	void StashWin(int chest)
	{
		// Builds a three-element array only to pick the chest by index. An empty chest splits into
		// one empty entry.
		string[] stored = new string[] {player.storage1, player.storage2, player.storage3}[chest].Split("|"[0]);
		// The bounds and empty checks matter because stashSlot can point past the end after the
		// player switches to a smaller chest.
		if(stashSlot >= 0 && stashSlot < stored.Length && stored[stashSlot] != string.Empty)
		{
			GUI.Label(new Rect(ButtonWidth*4+75, 160, Screen.width, 20), stored[stashSlot].Split(","[0])[0], "InvItemLabel");
			if(GUI.Button(new Rect(ButtonWidth*4+60, Screen.height - 70, ((Screen.width-ButtonWidth*4-100)/2), 50), "Take") == true)
			{
				// AddItem's success is judged by comparing the bag string before and after the
				// call. If the string did not change, the chest keeps the record.
				string bag = player.playerItems;
				player.AddItem(stored[stashSlot]);
				if(player.playerItems != bag)
				{
					// Removing the entry and joining the rest keeps the chest a plain '|' list.
					// The selection resets whether or not the take succeeded.
					List<string> left = new List<string>(stored);
					left.RemoveAt(stashSlot);
					string rest = string.Join("|", left.ToArray());
					if(chest == 0)
						player.storage1 = rest;
					else if(chest == 1)
						player.storage2 = rest;
					else
						player.storage3 = rest;
					AudioSource.PlayClipAtPoint(storeSfx[0], GameObject.Find("Camera").transform.position);
				}
				stashSlot = -1;
			}
		}
		for (int i = 0; i < InvRows; i++)
		{
			for (int j = 0; j < InvCols; j++)
			{
				int n = j + (i * InvCols);
				// Chest cells are 10 pixels shorter and start 50 pixels lower than the shop grids,
				// which leaves room for the chest toolbar above.
				Rect cell = new Rect(50 + (j * ButtonWidth), 150 + (i * (ButtonHeight - 10)), ButtonWidth, ButtonHeight - 10);
				if(n < stored.Length && stored[n] != string.Empty)
				{
					string[] item = stored[n].Split(","[0]);
					if(GUI.Button(cell, itemIcons[Convert.ToInt32(item[1])], InvButtonz[Convert.ToInt32(item[7])]) == true)
					{
						AudioSource.PlayClipAtPoint(storeSfx[3], GameObject.Find("Camera").transform.position);
						stashSlot = n;
					}
				}
				else
				{
					GUI.Label(cell, string.Empty, InvButton);
				}
			}
		}
	}
	
	void TrunkWin(int winID)
	{
		// Two toolbar pages. Stash shows the chosen chest, either its contents through StashWin or
		// an unlock offer; Bag shows the player's items with a Store button. Unlocks go to
		// PlayerPrefs at once, while the contents live in the player's storage strings.
		if(Input.GetKey(KeyCode.Escape))
		{
			Menus = 0;
			UnPauseGame();
			trunkActive = false;
			AudioSource.PlayClipAtPoint(storeSfx[2], GameObject.Find("Camera").transform.position);
			inter.enabled = true;
		}
		
		StoragePage = GUI.Toolbar(new Rect(Screen.width / 2 + 55, 95, Screen.width / 2 - 90, 50), StoragePage, storagePageOps);
		GUI.Box(new Rect(Screen.width / 2 + 55, 145, Screen.width / 2 - 95, Screen.height-165), string.Empty);
		if(StoragePage == 0)
		{
			StorageSelected = GUI.Toolbar(new Rect(50, 95, Screen.width / 2, 50), StorageSelected, storageBags);
			// The chest labelled "Chest 1" can be bought in any build; the other two ask for the
			// full game in a demo build.
			if(StorageSelected == 0)
			{
				if(storageStatus[0] == 1)
				{
					StashWin(0);
				}
				else
				{
					GUI.Label(new Rect(60,200,Screen.width / 2,70), "This chest is locked, would you like to unlock it for " + storageCosts[0].ToString("n0") + " Gold?", "PlainText");
					if(GUI.Button(new Rect(50, Screen.height - 200, Screen.width / 2, 50), "Buy Chest: " + storageCosts[0].ToString("n0") + " Gold") == true)
					{
						// Short gold does nothing and plays no clip. On success the flag goes to
						// PlayerPrefs under "storage1status" and into the in-memory array, so the
						// chest opens on the next frame, and Save writes the prefs out.
						if(player.totalGold >= storageCosts[0])
						{
							player.DeductGold(storageCosts[0]);
							PlayerPrefs.SetInt("storage1status", 1);
							storageStatus[0] = 1;
							PlayerPrefs.Save();
						}
					}
				}
			}
			else if(StorageSelected == 1)
			{
				if(storageStatus[1] == 1)
				{
					StashWin(1);
				}
				else
				{
					// A demo build cannot buy this chest; the button opens a store page for the
					// full game, chosen by platform.
					if(Destiny.isDemo == true)
					{
						GUI.Label(new Rect(60,200,Screen.width / 2,70), "This chest is locked, in order for you to unlock it, you must purchase the full version of Destiny!", "PlainText");
						if(GUI.Button(new Rect(50, Screen.height - 150, Screen.width / 2, 50), "Buy Full Version") == true)
						{
							if(Application.platform == RuntimePlatform.Android)
							{
								Application.OpenURL("market://details?id=com.example.destiny");
							}
							else
							{
								Application.OpenURL("itms://store.example/apps/destinyrpg");
							}
						}
					}
					else
					{
						GUI.Label(new Rect(60,200,Screen.width / 2,70), "This chest is locked, would you like to unlock it for " + storageCosts[1].ToString("n0") + " Gold?", "PlainText");
						if(GUI.Button(new Rect(50, Screen.height - 200, Screen.width / 2, 50), "Buy Chest: " + storageCosts[1].ToString("n0") + " Gold") == true)
						{
							if(player.totalGold >= storageCosts[1])
							{
								player.DeductGold(storageCosts[1]);
								PlayerPrefs.SetInt("storage2status", 1);
								storageStatus[1] = 1;
								PlayerPrefs.Save();
							}
						}
					}
				}
			}
			else if(StorageSelected == 2)
			{
				if(storageStatus[2] == 1)
				{
					StashWin(2);
				}
				else
				{
					if(Destiny.isDemo == true)
					{
						GUI.Label(new Rect(60,200,Screen.width / 2,70), "This chest is locked, in order for you to unlock it, you must purchase the full version of Destiny!", "PlainText");
						if(GUI.Button(new Rect(50, Screen.height - 150, Screen.width / 2, 50), "Buy Full Version") == true)
						{
							if(Application.platform == RuntimePlatform.Android)
							{
								Application.OpenURL("market://details?id=com.example.destiny");
							}
							else
							{
								Application.OpenURL("itms://store.example/apps/destinyrpg");
							}
						}
					}
					else
					{
						GUI.Label(new Rect(60,200,Screen.width / 2,70), "This chest is locked, would you like to unlock it for " + storageCosts[2].ToString("n0") + " Gold?", "PlainText");
						if(GUI.Button(new Rect(50, Screen.height - 200, Screen.width / 2, 50), "Buy Chest: " + storageCosts[2].ToString("n0") + " Gold") == true)
						{
							if(player.totalGold >= storageCosts[2])
							{
								player.DeductGold(storageCosts[2]);
								PlayerPrefs.SetInt("storage3status", 1);
								storageStatus[2] = 1;
								PlayerPrefs.Save();
							}
						}
					}
				}
			}
		}
		if(StoragePage == 1)
		{
			// Bag page. Its picked-item fields are the same ones the shops use, so a selection
			// left from a shop's Sell page shows here until another cell is picked.
			string[] items = player.playerItems.Split("|"[0]);
			int invCount = 0;
			if(itemName != string.Empty)
			{
				GUI.Label(new Rect(ButtonWidth*4+75, 160, Screen.width, 20), itemName, "InvItemLabel");
				GUI.Label(new Rect(ButtonWidth*4+75, 190, Screen.width-550, 20), itemType, "LightText");
				GUI.Label(new Rect(ButtonWidth*4+75, 220, Screen.width-550, 20), "Value: " + itemValue.ToString(), "LightText");
				GUI.Label(new Rect(ButtonWidth*4+75, 240, Screen.width-550, 50), itemStats, "LightText");
				if(GUI.Button(new Rect(ButtonWidth*4+60, Screen.height - 70, ((Screen.width-ButtonWidth*4-100)/2), 50), "Store") == true)
				{
					AudioSource.PlayClipAtPoint(storeSfx[0], GameObject.Find("Camera").transform.position);
					itemName = string.Empty;
					// Stores the bag entry at slotID into the chest last chosen on the Stash page
					// (StorageSelected, 0 by default). Clearing the name hides the panel.
					player.Store(slotID, StorageSelected);
				}
			}
			for (int i = 0; i < InvRows; i++)
			{
				for (int j = 0; j < InvCols; j++)
				{
					string[] play = player.playerEquipped.Split("|"[0]);
					if(invCount < items.Length && player.playerItems != string.Empty)
					{
						
						string[] item = items[invCount].Split(","[0]);
						if(GUI.Button(new Rect(50 + (j * ButtonWidth), 100 + (i * ButtonHeight), ButtonWidth, ButtonHeight), itemIcons[Convert.ToInt32(item[1])], InvButtonz[Convert.ToInt32(item[7])]) == true)
						{
							AudioSource.PlayClipAtPoint(storeSfx[3], GameObject.Find("Camera").transform.position);
							itemStats = string.Empty;
							playerItemStats = string.Empty;
							playerItemName = string.Empty;
							slotID = j + (i * InvCols);
							itemName = item[0];
							itemType = player.GetType(Convert.ToInt32(item[2]));
							int slotCI = Convert.ToInt32(item[2]);
							// Unlike the shop Sell pages, this shows the raw field 3 with no
							// barter factor.
							itemValue = Convert.ToInt32(item[3]);
							slotIconID = Convert.ToInt32(item[1]);
							string[] Stats = item[6].Split(";"[0]);
							foreach (string stat in Stats)
							{
								string[] spec = stat.Split(":"[0]);
								if(spec[0] == "0")
								{
									itemStats = itemStats + "Damage: " + spec[1] + "\n";
								}
								if(spec[0] == "1")
								{
									itemStats = itemStats + "Defence: " + spec[1] + "\n";
								}
								if(spec[0] == "2")
								{
									itemStats = itemStats + "Strength: " + spec[1] + "\n";
								}
								if(spec[0] == "3")
								{
									itemStats = itemStats + "Magic: " + spec[1] + "\n";
								}
								if(spec[0] == "4")
								{
									itemStats = itemStats + "Dexterity: " + spec[1] + "\n";
								}
								if(spec[0] == "5")
								{
									itemStats = itemStats + "Vitality: " + spec[1] + "\n";
								}
								if(spec[0] == "10")
								{
									itemStats = itemStats + "Fire Dmg/Def: " + spec[1] + "\n";
								}
								if(spec[0] == "11")
								{
									itemStats = itemStats + "Shock Dmg/Def: " + spec[1] + "\n";
								}
								if(spec[0] == "12")
								{
									itemStats = itemStats + "Earth Dmg/Def: " + spec[1] + "\n";
								}
								if(spec[0] == "13")
								{
									itemStats = itemStats + "Water Dmg/Def: " + spec[1] + "\n";
								}
								if(spec[0] == "14")
								{
									itemStats = itemStats + "Barter: " + spec[1] + "\n";
								}
								if(spec[0] == "15")
								{
									itemStats = itemStats + "Learning: " + spec[1] + "\n";
								}
								if(spec[0] == "16")
								{
									itemStats = itemStats + "Bow: " + spec[1] + "\n";
								}
								if(spec[0] == "17")
								{
									itemStats = itemStats + "Luck: " + spec[1] + "\n";
								}
								if(spec[0] == "18")
								{
									itemStats = itemStats + "Crit. Strike: " + spec[1] + "\n";
								}
								if(spec[0] == "19")
								{
									itemStats = itemStats + "Attack Magic: " + spec[1] + "\n";
								}
								if(spec[0] == "20")
								{
									itemStats = itemStats + "Blocking: " + spec[1] + "\n";
								}
								// Codes 6 and 7 get fixed potion text, as in Kristin's parser.
								// Codes 21 to 28, which the shops print, are not listed here, so
								// they add nothing.
								if(spec[0] == "6")
								{
									itemStats = itemStats + "Health: 500\n";
								}
								if(spec[0] == "7")
								{
									itemStats = itemStats + "Mana: 250\n";
								}
							}
							
						}
						if(item[4] == "1")
						{
							itemQuan = Convert.ToInt32(item[5]);
							GUI.Label(new Rect(50 + (j * ButtonWidth), 100 + (i * ButtonHeight), ButtonWidth, ButtonHeight), item[5], QuanLabel);
						}
					}
					else
					{
						GUI.Label(new Rect(50 + (j * ButtonWidth), 100 + (i * ButtonHeight), ButtonWidth, ButtonHeight), string.Empty, InvButton);
					}
					invCount += 1;
				}
			}
		}
	}
	#endregion
	
	void PauseGame()
	{
		// Setting timeScale to 0 stops time-scaled updates while a window is open. OnGUI keeps
		// running at scale 0, so the windows still draw and respond to clicks.
		Time.timeScale = 0;
	}

	void UnPauseGame()
	{
		// Sets the scale to exactly 1, not to whatever value it held before PauseGame.
		Time.timeScale = 1;
	}
}
