using UnityEngine;

/// <summary>
/// Drop handler.
/// Handles item/gold drops for the game.
/// </summary>
public class DropHandler : MonoBehaviour {
	
	/// <summary>
	/// The gold prefab.
	/// </summary>
	public GameObject goldPrefab;
	/// <summary>
	/// The item emitter prefab.
	/// </summary>
	public GameObject itemEmitter;
	/// <summary>
	/// The ig (Item Generator).
	/// </summary>
	public ItemGenerator ig;
	/// <summary>
	/// The p (Player).
	/// </summary>
	public Player p;
	
	// Setup
	void Start(){
		// The generator is added at runtime, so each handler gets its own and no prefab link is
		// needed.
		ig = gameObject.AddComponent<ItemGenerator>();
		p = GameObject.Find("PlayerScript").GetComponent<Player>();
	}

	void OnGUI () {
	
	}
		
	/// <summary>
	/// Drops the gold.
	/// </summary>
	/// <param name='amount'>
	/// Amount - the amount that is dropped
	/// </param>
	/// <param name='position'>
	/// the position to drop at
	/// </param>
	public void DropGold(int amount, Vector3 position){
		GameObject newGold = Instantiate(goldPrefab, position, Quaternion.identity) as GameObject;
		DroppedItem newComponent = newGold.AddComponent<DroppedItem>();
		
		// Each luck point adds 5 gold. For example, amount 10 with luckSkill 3 drops 25.
		int bonus = amount + p.luckSkill * 5;
		
		newComponent.isGold = true;
		newComponent.goldAmt = bonus;
		// "n0" gives whole numbers with group separators, so 1500 shows as "1,500 Gold" in English
		// cultures.
		newComponent.itemLabel = bonus.ToString("n0") + " Gold";
		
	}
	
	/// <summary>
	/// Drops the item.
	/// </summary>
	/// <param name='position'>
	/// the position to drop at
	/// </param>
	public void DropItem(Vector3 position){
		// The int overload excludes the upper bound, so the argument is 0 to 7.
		string result = ig.GenerateItem(UnityEngine.Random.Range(0, 8));
		string[] itemData = result.Split(',');
		
		// An empty result means no drop, and no object is spawned.
		if(result == string.Empty){
			return;
		}
		
		GameObject newItem = Instantiate(itemEmitter, position, Quaternion.identity) as GameObject;
		DroppedItem newComponent = newItem.AddComponent<DroppedItem>();
		
		
		// property stuff
		newComponent.isGold = false;
		newComponent.itemString = result;
		// The first comma-separated field of the item string is the name shown on the ground.
		newComponent.itemLabel = itemData[0];
	}
}
