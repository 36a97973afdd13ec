/*
 * Builds the player's visible character from two strings on the Player: playerConfig, split on
 * commas, where index 0 picks the body prefab, 1 the face texture, 2 the hair prefab and 7 a
 * pipe-separated hair colour; and playerEquipped, split on pipes into comma-separated entries.
 * Start spawns the body once and then calls BuildChar. BuildChar can run again on later rebuilds.
 * Each run destroys everything in items, then attaches hair, hat, weapon, shield and shoulder
 * objects to mount objects found by name. It also sets the weapon-mode flags, recomputes max HP
 * and MP, and bakes one skin texture for the body.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class BuildHero : MonoBehaviour {

	/// <summary>
	/// Source of the config and equipment strings, and the stats and weapon flags that BuildChar
	/// writes back.
	/// </summary>
	public Player p;


	/// <summary>
	/// Each of these holds only the most recent object spawned for its slot; destroying them is
	/// left to the items list.
	/// </summary>
	private GameObject hair;
	private GameObject character;
	private GameObject hat;
	private GameObject wep;
	private GameObject shield;
	private GameObject shoulderL;
	private GameObject shoulderR;
	private GameObject back;

	public GameObject[] genderOps;
	public GameObject[] hairOps;
	public GameObject[] wepOps;
	public GameObject[] amrOps;
	public GameObject[] hatz;

	/// <summary>
	/// Every object BuildChar spawns is added here, because RemoveItems destroys only what this
	/// list holds. Anything spawned but not added would survive a rebuild.
	/// </summary>
	public List<GameObject> items;


	/// <summary>
	/// Filled only in Start. BuildChar reads it, so Start must run with a non-empty config before
	/// any BuildChar call.
	/// </summary>
	string[] configData;
	string[] equipData;

	public Texture2D[] itemTextures;
	public Texture2D[] faceTextures;

	int slcHair;
	int slcFace;
	int slcShirt = 89;
	int slcGlove = 30;
	int slcPant = 63;
	int slcBoot = 3;


	// Use this for initialization
	void Start () {
		// With an empty config, no body is created and BuildChar is never called from here.
		if(p.playerConfig != string.Empty)
		{
			// ","[0] is the char ',', so this uses the Split overload that takes a char.
			configData = p.playerConfig.Split(","[0]);
			character = Instantiate(genderOps[System.Convert.ToInt32(configData[0])], transform.position, transform.rotation) as GameObject;
			// The same level rule is repeated for every spawned piece: level 4 doubles the scale,
			// level 1 halves it, and any other level keeps it at 1.
			if(Application.loadedLevel == 4)
			{
				character.transform.localScale = new Vector3(2f, 2f, 2f);
			}
			else if(Application.loadedLevel == 1)
			{
				character.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			}
			else
			{
				character.transform.localScale = new Vector3(1f, 1f, 1f);
			}
			
			// Parenting makes the body follow this object's transform.
			character.transform.parent = transform;
			BuildChar();
		}
	}

	public void BuildChar()
	{
		// Empty entries are kept by Split and then skipped by the loop below.
		equipData = p.playerEquipped.Split("|"[0]);
		
		// These locals shadow the fields of the same names, so the defaults apply to every rebuild
		// and the fields themselves are never read here. The face is the one saved at creation.
		int slcHair = 0;
		int slcFace = System.Convert.ToInt32(configData[1]);
		int slcShirt = 89;
		int slcGlove = 30;
		int slcPant = 63;
		int slcBoot = 3;
		
		// Clearing first keeps a rebuild from stacking duplicate hats, weapons and hair on the
		// mounts.
		RemoveItems();
		
		
		//Let's try to render out a character
		if(equipData[1] == string.Empty)
		{
			// GameObject.Find searches active objects by name, so a mount named hairMount must
			// exist in the scene.
			GameObject mount = GameObject.Find("hairMount");
			hair = Instantiate(hairOps[System.Convert.ToInt32(configData[2])], mount.transform.position, mount.transform.rotation) as GameObject;
			if(Application.loadedLevel == 4)
			{
				hair.transform.localScale = new Vector3(2f, 2f, 2f);
			}
			else if(Application.loadedLevel == 1)
			{
				hair.transform.localScale = new Vector3(.5f, .5f, .5f);
			}
			else
			{
				hair.transform.localScale = new Vector3(1f, 1f, 1f);
			}
			
			
			hair.transform.parent = mount.transform;
			
			// For example "0.2|0.1|0.05" gives a dark brown; the colour is written and read with a
			// dot for the decimal separator, whatever the device's culture.
			string[] h = configData[7].Split("|"[0]);
			
			// The Color constructor with three components leaves alpha at 1.
			hair.GetComponent<MeshRenderer>().material.color = new Color(System.Convert.ToSingle(h[0], CultureInfo.InvariantCulture), System.Convert.ToSingle(h[1], CultureInfo.InvariantCulture), System.Convert.ToSingle(h[2], CultureInfo.InvariantCulture));
			items.Add(hair);
		}
		foreach(string equipped in equipData)
		{
			if(equipped != string.Empty)
			{
				// Field 1 is the item number and field 2 the item type; field 0 is not read here.
				string[] stats = equipped.Split(","[0]);
				int itemType = System.Convert.ToInt32(stats[2]);
				int itemNum = System.Convert.ToInt32(stats[1]);
				
				
				// Types 0, 2, 3 and 4 spawn nothing; they only pick a texture index used when the
				// skin is baked at the end. A later entry of the same type overwrites an earlier
				// one; for example an entry "a,12,0" sets the shirt index to 12, which selects
				// itemTextures[12].
				if(itemType == 0)
				{
					slcShirt = itemNum;
				}
				
				if(itemType == 2)
				{
					slcBoot = itemNum;
				}
				
				if(itemType == 3)
				{
					slcGlove = itemNum;
				}
				
				if(itemType == 4)
				{
					slcPant = itemNum;
				}
				
				if(itemType == 1)
				{
					// Item numbers 52 to 57 map in order onto hatz[0] to hatz[5].
					GameObject mount = GameObject.Find("hatMount");
					
					if(itemNum == 52)
					{
						hat = Instantiate(hatz[0], mount.transform.position, mount.transform.rotation) as GameObject;
					}
					
					if(itemNum == 53)
					{
						hat = Instantiate(hatz[1], mount.transform.position, mount.transform.rotation) as GameObject;
					}
					
					if(itemNum == 54)
					{
						hat = Instantiate(hatz[2], mount.transform.position, mount.transform.rotation) as GameObject;
					}
					
					if(itemNum == 55)
					{
						hat = Instantiate(hatz[3], mount.transform.position, mount.transform.rotation) as GameObject;
					}
					
					if(itemNum == 56)
					{
						hat = Instantiate(hatz[4], mount.transform.position, mount.transform.rotation) as GameObject;
					}
					
					if(itemNum == 57)
					{
						hat = Instantiate(hatz[5], mount.transform.position, mount.transform.rotation) as GameObject;
					}
					
					
					if(Application.loadedLevel == 4)
					{
						hat.transform.localScale = new Vector3(2f, 2f, 2f);
					}
					else if(Application.loadedLevel == 1)
					{
						hat.transform.localScale = new Vector3(.5f, .5f, .5f);
					}
					else
					{
						hat.transform.localScale = new Vector3(1f, 1f, 1f);
					}
					
					
					// Parenting first and then zeroing the local position puts the hat exactly on
					// the mount's origin.
					hat.transform.parent = mount.transform;
					hat.transform.localPosition = new Vector3(0f,0f,0f);
					// The hat takes the mount's orientation, as it takes its position.
					hat.transform.localRotation = Quaternion.identity;
					hat.transform.localScale = new Vector3(1f,1f,1f);
					items.Add(hat);
					
					
				}
				
				// Weapon numbers 0, 1 and 2 map to wepOps[0] to wepOps[2]. Numbers 27, 28, 29, 51,
				// 58, 83, 85, 86, 87 and 116 map to wepOps[3] to wepOps[12]. ShieldArm is looked
				// up here only for number 27.
				if(itemType == 7)
				{
					
					GameObject mount = GameObject.Find("wepMount");
					GameObject shield = GameObject.Find("ShieldArm");
					
					if(itemNum == 0)
					{
						wep = Instantiate(wepOps[0], mount.transform.position, mount.transform.rotation) as GameObject;
						wep.transform.parent = mount.transform;
					}
					
					if(itemNum == 1)
					{
						wep = Instantiate(wepOps[1], mount.transform.position, mount.transform.rotation) as GameObject;
						wep.transform.parent = mount.transform;
					}
					
					if(itemNum == 2)
					{
						wep = Instantiate(wepOps[2], mount.transform.position, mount.transform.rotation) as GameObject;
						wep.transform.parent = mount.transform;
					}
					
					
					if(itemNum == 27)
					{
						// This weapon hangs on the shield arm, not on wepMount.
						wep = Instantiate(wepOps[3], shield.transform.position, shield.transform.rotation) as GameObject;
						wep.transform.parent = shield.transform;
						p.usingBow = true;
						p.usingXBow = false;
					}
					
					if(itemNum == 28)
					{
						wep = Instantiate(wepOps[4], mount.transform.position, mount.transform.rotation) as GameObject;
						wep.transform.parent = mount.transform;
						p.usingXBow = true;
						p.usingBow = false;
						
					}	
					
					if(itemNum == 29)
					{
						wep = Instantiate(wepOps[5], mount.transform.position, mount.transform.rotation) as GameObject;
						wep.transform.parent = mount.transform;
					}
					
					if(itemNum == 51)
					{
						wep = Instantiate(wepOps[6], mount.transform.position, mount.transform.rotation) as GameObject;
						wep.transform.parent = mount.transform;
					}	
					
					if(itemNum == 58)
					{
						wep = Instantiate(wepOps[7], mount.transform.position, mount.transform.rotation) as GameObject;
						wep.transform.parent = mount.transform;
					}	
					
					if(itemNum == 83)
					{
						wep = Instantiate(wepOps[8], mount.transform.position, mount.transform.rotation) as GameObject;
						wep.transform.parent = mount.transform;
					}
					
					if(itemNum == 85)
					{
						wep = Instantiate(wepOps[9], mount.transform.position, mount.transform.rotation) as GameObject;
						wep.transform.parent = mount.transform;
					}
					
					if(itemNum == 86)
					{
						wep = Instantiate(wepOps[10], mount.transform.position, mount.transform.rotation) as GameObject;
						wep.transform.parent = mount.transform;
					}
					
					if(itemNum == 87)
					{
						wep = Instantiate(wepOps[11], mount.transform.position, mount.transform.rotation) as GameObject;
						wep.transform.parent = mount.transform;
					}
					
					if(itemNum == 116)
					{
						wep = Instantiate(wepOps[12], mount.transform.position, mount.transform.rotation) as GameObject;
						wep.transform.parent = mount.transform;
					}
					
					
					
					// These three checks set the mode from the number alone: 27 gives bow only, 28
					// gives crossbow only, and any other number gives melee. For example, 83
					// leaves usingBow and usingXBow false and usingMelee true.
					if(itemNum != 27)
					{
						p.usingBow = false;
					}
					
					if(itemNum != 28)
					{
						p.usingXBow = false;
					}
					
					if((itemNum != 27 && itemNum != 28))
					{
						p.usingMelee = true;
					}
					else
					{
						p.usingMelee = false;
					}
					
					
					if(Application.loadedLevel == 4)
					{
						wep.transform.localScale = new Vector3(2f, 2f, 2f);
					}
					else if(Application.loadedLevel == 1)
					{
						wep.transform.localScale = new Vector3(.5f, .5f, .5f);
					}
					else
					{
						wep.transform.localScale = new Vector3(1f, 1f, 1f);
					}
					// Zeroing local position and rotation seats the weapon at its parent's origin,
					// whichever parent was chosen above.
					wep.transform.localPosition = new Vector3(0f,0f,0f);
					wep.transform.localRotation = Quaternion.identity;
					wep.transform.localScale = new Vector3(1f,1f,1f);
					items.Add(wep);
					
				}
				
				// The field is written as this.shield because the local below reuses the name for
				// the ShieldArm mount. Numbers 117 and 118 map to amrOps[0] and amrOps[1].
				if(itemType == 10)
				{
					
					GameObject shield = GameObject.Find("ShieldArm");
					
					if(itemNum == 117)
					{
						this.shield = Instantiate(amrOps[0], shield.transform.position, shield.transform.rotation) as GameObject;
						this.shield.transform.parent = shield.transform;
					}
					
					if(itemNum == 118)
					{
						this.shield = Instantiate(amrOps[1], shield.transform.position, shield.transform.rotation) as GameObject;
						this.shield.transform.parent = shield.transform;
					}
					
					
					if(Application.loadedLevel == 4)
					{
						this.shield.transform.localScale = new Vector3(7f, 7f, 7f);
					}
					else if(Application.loadedLevel == 1)
					{
						this.shield.transform.localScale = new Vector3(.5f, .5f, .5f);
					}
					else
					{
						this.shield.transform.localScale = new Vector3(1f, 1f, 1f);
					}
					
					this.shield.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
					
					items.Add(this.shield);
					
				}
				
				
				// One item spawns a matched pair: 119 uses amrOps[2] for the left shoulder and
				// amrOps[4] for the right, and 120 uses amrOps[3] and amrOps[5].
				if(itemType == 11)
				{
					
					GameObject ShouldL = GameObject.Find("ShoulderLeft");
					GameObject ShouldR = GameObject.Find("ShoulderRight");
					GameObject Back = GameObject.Find("Back");
					
					if(itemNum == 119)
					{
						shoulderL = Instantiate(amrOps[2], ShouldL.transform.position, ShouldL.transform.rotation) as GameObject;
						shoulderL.transform.parent = ShouldL.transform;
						shoulderR = Instantiate(amrOps[4], ShouldR.transform.position, ShouldR.transform.rotation) as GameObject;
						shoulderR.transform.parent = ShouldR.transform;
					}
					
					if(itemNum == 120)
					{
						shoulderL = Instantiate(amrOps[3], ShouldL.transform.position, ShouldL.transform.rotation) as GameObject;
						shoulderL.transform.parent = ShouldL.transform;
						shoulderR = Instantiate(amrOps[5], ShouldR.transform.position, ShouldR.transform.rotation) as GameObject;
						shoulderR.transform.parent = ShouldR.transform;
					}
					
					
					if(Application.loadedLevel == 4)
					{
						shoulderL.transform.localScale = new Vector3(2f, 2f, 2f);
						shoulderR.transform.localScale = new Vector3(2f, 2f, 2f);
						
					}
					else if(Application.loadedLevel == 1)
					{
						shoulderL.transform.localScale = new Vector3(.5f, .5f, .5f);
						shoulderR.transform.localScale = new Vector3(.5f, .5f, .5f);
						
					}
					else
					{
						shoulderL.transform.localScale = new Vector3(1f, 1f, 1f);
						shoulderR.transform.localScale = new Vector3(1f, 1f, 1f);
						
					}
					
					
					shoulderL.transform.localPosition = new Vector3(0f,0f,0f);
					shoulderR.transform.localPosition = new Vector3(0f,0f,0f);
					shoulderL.transform.localRotation = Quaternion.identity;
					shoulderR.transform.localRotation = Quaternion.identity;
					shoulderL.transform.localScale = new Vector3(1f,1f,1f);
					shoulderR.transform.localScale = new Vector3(1f,1f,1f);
					// Both halves are listed so that a rebuild removes them together.
					items.Add(shoulderL);
					items.Add(shoulderR);					
					
				}
				
			}
		}
		
		
		// For example, vitalityStat 10 gives 300 max HP and magicStat 4 gives 60 max MP. The
		// checks below only lower current values that exceed the new maximum; they never raise
		// them.
		p.playerMaxHP = p.vitalityStat * 30;
		p.playerMaxMP = p.magicStat * 15;
		
		if(p.playerMaxHP <= p.playerCurrentHP)
		{
			p.playerCurrentHP = p.playerMaxHP;
		}
		
		if(p.playerMaxMP <= p.playerCurrentMP)
		{
			p.playerCurrentMP = p.playerMaxMP;
		}
		
		// The face is the one saved at creation; the shirt, pant, glove and boot indices default to
		// 89, 63, 30 and 3 when that slot is not worn.
		character.GetComponentInChildren<SkinnedMeshRenderer>().material.mainTexture = GenerateTexture(faceTextures[slcFace],itemTextures[slcShirt],itemTextures[slcPant],itemTextures[slcGlove],itemTextures[slcBoot]);
		// Layer 10 goes on the spawned pieces only, not on the body itself.
		items.ForEach(delegate(GameObject item){
			item.layer = 10;
		});
		
	}
	
	
	/// <summary>
	/// Unity's Destroy takes effect at the end of the frame, but the list is emptied at once.
	/// TrimExcess then shrinks its capacity.
	/// </summary>
	public void RemoveItems()
	{
		items.ForEach(delegate(GameObject child){
			Destroy(child);
		});
		
		items.Clear();
		items.TrimExcess();
	}
	
	/// <summary>
	/// Feet and hands are packed first into one 256-pixel atlas. That atlas then becomes one of
	/// four inputs, with head, body and legs, to a 512-pixel atlas. The rectangles PackTextures
	/// returns are not used, and each call allocates two new textures.
	/// </summary>
	public static Texture2D GenerateTexture(Texture2D head, Texture2D body,  Texture2D legs, Texture2D hands, Texture2D feet)
	{
		Texture2D t1 = new Texture2D(256, 256);
		t1.PackTextures(new Texture2D[2]{feet, hands} , 0 , 256, false);
		
		Texture2D texture = new Texture2D(512, 512);
		texture.PackTextures(new Texture2D[4]{head,t1,body,legs} , 0 , 512, false);
		texture.Compress(true);
		
		
		
		return texture;
	}
}
