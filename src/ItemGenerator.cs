/*
 * Builds a random item as one comma-separated record string for a given slot type. The player's
 * level scales the main stat, the optional bonus and the price, and a coin flip decides whether
 * the item gets a generated name plus a bonus drawn from paired name and ID tables. The slot type
 * chooses among a few item kinds, each with its own name, number range and slot field; types
 * outside 0 to 7 produce an empty string.
 */
using UnityEngine;

public class ItemGenerator : MonoBehaviour {
	private Player p;
	private string[] itemNames = new string[] {"Todd","Wren","Fisher","Jamal","Ismail","Ayah","Summer","Maysoon","Issam","Tyler","Damian","Callum","Luke","Viola","Chase","Ean","Llewellyn","Abagail","Sophie","Colten","Kristin","Eclispe","Marcel","Jess","Aaron","Calanon","Adam","Adan","Adanion","Durion","Adrian","Adrien","Glandur","Alexander","Beriadan","Allen","Almog","Daugion","Suiadan","Alyan","Gondien","Rimedur","Arandur","Thalion","Morcion","Maidhion","Landion","Megildur","Rudhon","Veryan","Arthion","Istuion","Nedhudir","Rissien","Rainion","Meldiron","Saeldur","Sadron","Maeron","Locien"};
	private string[] itemBonuses = new string[]{"Strength","Magic","Dexterity","Vitality", "Fire", "Shock", "Earth", "Water", "Bartering","Learning", "Archery", "Luck", "Striking", "Arcane", "Blocking"};
	/// <summary>
	/// Paired by index with itemBonuses, so both arrays must keep the same length and order.
	/// </summary>
	private string[] bonusIDs = new string[]{"2","3","4","5","10","11","12","13","14","15","16","17","18","19","20"};
	/// <summary>
	/// Overwritten on each call before use.
	/// </summary>
	private int playerLvl = 100;

	public string GenerateItem(int itemType){
		
		// Looked up on every call, so the scene needs an object with exactly this name carrying a
		// Player, or the call fails.
		p = GameObject.Find("PlayerScript").GetComponent<Player>();
		
		// Scene 4 scales by the player's own level; every other scene scales by the current
		// dungeon level.
		if(Application.loadedLevel == 4){playerLvl = p.playerLevel;}else{playerLvl = p.CurrentDungeonLevel;}
		
		bool isSpecial = Random.Range(0,2)==1;
		
		string itemName = itemNames[Random.Range(0,itemNames.Length)];
		// Float ranges include both ends, so at level 10 the stat falls between 50 and 100; a roll
		// of 7.3 gives 73.
		string statStrength = ((int)(Random.Range(5.0f,10.0f)*playerLvl)).ToString();
		
		// One index picks both the bonus name and its ID, keeping them matched.
		int bonusNo = Random.Range(0,itemBonuses.Length);
		
		string bonusName = itemBonuses[bonusNo];
		string bonusID = bonusIDs[bonusNo];
		string bonusStrength = ((int)(Random.Range(1.0f,3.0f)*playerLvl)).ToString();
		
		string Value;
		if(!isSpecial){
			// The plain price is the stat times 1 to 5: a stat of 73 with a roll of 2 gives 146.
			Value = ((int)(System.Convert.ToSingle(statStrength)*Random.Range(1.0f,5.0f))).ToString();
		}else{
			// The special price multiplies by level again and adds the bonus: at level 10, stat
			// 73, roll 2, bonus 20 and roll 12 it gives 73·2·10 + 20·12·10 = 1460 + 2400 = 3860.
			Value = ((int)(System.Convert.ToSingle(statStrength)*Random.Range(1.0f,5.0f)*playerLvl+System.Convert.ToSingle(bonusStrength)*Random.Range(10.0f,15.0f)*playerLvl)).ToString();
		}
		
		if(Application.loadedLevel == 4){
			// Scene 4 prices are five times higher, so 146 becomes 730.
			Value = (System.Convert.ToInt32(Value)*5).ToString();
		}else{
			// Outside scene 4 the special flag is re-rolled at one in four after the price has
			// used the first roll, so a plain item can carry the special price and the reverse.
			isSpecial = Random.Range(0,4)==1;
		}

		// Integer Random.Range excludes its upper bound, so Range(0,2) is a coin flip and
		// Range(107,112) yields 107 to 111.
		if(itemType == 0){// CHEST ARMOUR
			var chest = Random.Range(0,2);
			
			if(chest == 1){
				if(isSpecial){
				// Special records insert the bonus as ID:strength after the main stat and end in
				// 1, while plain records end in 0; the third field echoes the slot type.
				return itemName+"'s Platebody of "+bonusName+","+Random.Range(107,112)+",0,"+Value+",0,1,1:"+statStrength+";"+bonusID+":"+bonusStrength+",1";
				}else{
				return "Steel Platebody,"+Random.Range(107,112)+",0,"+Value+",0,1,1:"+statStrength+",0";
				}
			}else{
				if(isSpecial){
				return itemName+"'s Shirt of "+bonusName+","+Random.Range(89,106)+",0,"+Value+",0,1,1:"+statStrength+";"+bonusID+":"+bonusStrength+",1";
				}else{
				return "Padded Shirt,"+Random.Range(89,106)+",0,"+Value+",0,1,1:"+statStrength+",0";
			}
		}
		}else if(itemType == 1){ // HEAD ARMOUR
			// Three head kinds, each a one-in-three chance.
			var head = Random.Range(0,3);
			
			if(head == 1){
				if(isSpecial){
				return itemName+"'s Helm of "+bonusName+",57,1,"+Value+",0,1,1:"+statStrength+";"+bonusID+":"+bonusStrength+",1";
				}else{
					return "Full Helm,57,1,"+Value+",0,1,1:"+statStrength+",0";
			}
			}else if(head == 2){
				if(isSpecial){
				return itemName+"'s Cap of "+bonusName+",56,1,"+Value+",0,1,1:"+statStrength+";"+bonusID+":"+bonusStrength+",1";
				}else{
					return "Medium Helm,56,1,"+Value+",0,1,1:"+statStrength+",0";
			}
			}else{
				if(isSpecial){
				return itemName+"'s Hat of "+bonusName+","+Random.Range(52,54)+",1,"+Value+",0,1,1:"+statStrength+";"+bonusID+":"+bonusStrength+",1";
				}else{
					return "Hat,"+Random.Range(52,54)+",1,"+Value+",0,1,1:"+statStrength+",0";
			}
		}
		}else if(itemType == 2){ // FEET ARMOUR
			var boot = Random.Range(0,2);
			
			if(boot == 1){
				if(isSpecial){
				return itemName+"'s Plateboots of "+bonusName+","+Random.Range(21,26)+",2,"+Value+",0,1,1:"+statStrength+";"+bonusID+":"+bonusStrength+",1";
				}else{
					return "Steel Plateboots,"+Random.Range(21,26)+",2,"+Value+",0,1,1:"+statStrength+",0";
			}
			}else{
				if(isSpecial){
				return itemName+"'s Boots of "+bonusName+","+Random.Range(3,20)+",2,"+Value+",0,1,1:"+statStrength+";"+bonusID+":"+bonusStrength+",1";
				}else{
					return "Leather Shoes,"+Random.Range(3,20)+",2,"+Value+",0,1,1:"+statStrength+",0";
			}
		}
		}else if(itemType == 3){ // HANDS ARMOUR
			var gauntlet = Random.Range(0,2);
			
			if(gauntlet == 1){
				if(isSpecial){
				return itemName+"'s Gauntlets of "+bonusName+","+Random.Range(45,50)+",3,"+Value+",0,1,1:"+statStrength+";"+bonusID+":"+bonusStrength+",1";
				}else{
				return "Steel Gauntlets,"+Random.Range(45,50)+",3,"+Value+",0,1,1:"+statStrength+",0";
			}
			}else{
				if(isSpecial){
				return itemName+"'s Gloves of "+bonusName+","+Random.Range(30,44)+",3,"+Value+",0,1,1:"+statStrength+";"+bonusID+":"+bonusStrength+",1";
				}else{
				return "Gloves,"+Random.Range(30,44)+",3,"+Value+",0,1,1:"+statStrength+",0";
			}
		}
		}else if(itemType == 4){ // LEG ARMOUR
			var leg = Random.Range(0,2);
			
			if(leg == 1){
				if(isSpecial){
				return itemName+"'s Platelegs of "+bonusName+","+Random.Range(77,82)+",4,"+Value+",0,1,1:"+statStrength+";"+bonusID+":"+bonusStrength+",1";
				}else{
					return "Steel Platelegs,"+Random.Range(77,82)+",4,"+Value+",0,1,1:"+statStrength+",0";
			}
			}else{
				if(isSpecial){
				return itemName+"'s Pants of "+bonusName+","+Random.Range(59,76)+",4,"+Value+",0,1,1:"+statStrength+";"+bonusID+":"+bonusStrength+",1";
				}else{
					return "Pants,"+Random.Range(59,76)+",4,"+Value+",0,1,1:"+statStrength+",0";
			}
		}
		}else if(itemType == 5){ // RING ARMOUR
			if(isSpecial){
				return itemName+"'s Band of "+bonusName+",114,5,"+Value+",0,1,1:"+statStrength+";"+bonusID+":"+bonusStrength+",1";
			}else{return "Gold Ring,114,5,"+Value+",0,1,1:"+statStrength+",0";}
		}else if(itemType == 6){ // NECKLACE ARMOUR
			if(isSpecial){
				return itemName+"'s Amulet of "+bonusName+",115,6,"+Value+",0,1,1:"+statStrength+";"+bonusID+":"+bonusStrength+",1";
			}else{return "Golden Necklace,115,6,"+Value+",0,1,1:"+statStrength+",0";}
		}else if(itemType == 7){ // WEPAPONS
			// Eight weapon kinds share slot 7, except shields and shoulders, which write 10 and
			// 11.
			var weapType = Random.Range(0,8);
			
			if(weapType == 0){
				if(isSpecial){
					// Weapon records put 0 before the stat, where armour records put 1.
					return itemName+"'s Sword of "+bonusName+","+Random.Range(85,87)+",7,"+Value+",0,1,0:"+statStrength+";"+bonusID+":"+bonusStrength+",1";
				}else{
					return "Longsword,"+Random.Range(85,87)+",7,"+Value+",0,1,0:"+statStrength+",0";
				}
			}else if(weapType == 1){
				if(isSpecial){
					return itemName+"'s Axe of "+bonusName+","+Random.Range(0,2)+",7,"+Value+",0,1,0:"+statStrength+";"+bonusID+":"+bonusStrength+",1";
				}else{
					return "Battle Axe,"+Random.Range(0,2)+",7,"+Value+",0,1,0:"+statStrength+",0";
				}
			}else if(weapType == 2){
				if(isSpecial){
					return itemName+"'s Hammer of "+bonusName+",51,7,"+Value+",0,1,0:"+statStrength+";"+bonusID+":"+bonusStrength+",1";
				}else{
					return "War Hammer,51,7,"+Value+",0,1,0:"+statStrength+",0";
				}
			}else if(weapType == 3){
				if(isSpecial){
					return itemName+"'s Bow of "+bonusName+",27,7,"+Value+",0,1,0:"+statStrength+";"+bonusID+":"+bonusStrength+",1";
				}else{
					return "Wooden Bow,27,7,"+Value+",0,1,0:"+statStrength+",0";
				}
			}else if(weapType == 4){
				if(isSpecial){
					return itemName+"'s Crossbow of "+bonusName+",28,7,"+Value+",0,1,0:"+statStrength+";"+bonusID+":"+bonusStrength+",1";
				}else{
					return "Crossbow,28,7,"+Value+",0,1,0:"+statStrength+",0";
				}
			}else if(weapType == 5){
				if(isSpecial){
					return itemName+"'s Pickaxe of "+bonusName+",116,7,"+Value+",0,1,0:"+statStrength+";"+bonusID+":"+bonusStrength+",1";
				}else{
					return "Pickaxe,116,7,"+Value+",0,1,0:"+statStrength+",0";
				}
			}else if(weapType == 6){
				// Shields quadruple the stat after the price was computed, so the price still uses
				// the unmultiplied stat.
				statStrength = (System.Convert.ToInt32(statStrength)*4).ToString();
				
				if(isSpecial){
					return itemName+"'s Shield of "+bonusName+","+Random.Range(117,119)+",10,"+Value+",0,1,1:"+statStrength+";"+bonusID+":"+bonusStrength+",1";
				}else{
					return "Shield,"+Random.Range(117,119)+",10,"+Value+",0,1,1:"+statStrength+",0";
				}
			}else if(weapType == 7){
				var sholder = 0;
				
				if(sholder == 0){
					if(isSpecial){
					return itemName+"'s Shoulders of "+bonusName+","+Random.Range(119,121)+",11,"+Value+",0,1,1:"+statStrength+";"+bonusID+":"+bonusStrength+",1";
					}else{
						return "Shoulder Pads,"+Random.Range(119,121)+",11,"+Value+",0,1,1:"+statStrength+",0";
				}
				}
			}
		}
		// Reached only when itemType is not 0 to 7.
		return string.Empty;
	}
}
