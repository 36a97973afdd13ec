/*
 * Opens a container once, then drops an item (10%), drops gold (40%), springs a trap that damages
 * the player (25%) or gives nothing (25%).
 */
using UnityEngine;

public class LootableObject : MonoBehaviour {
	
	private DropHandler dh;
	
	private Player p;
	
	public bool isOpen;
	
	void Start () {
		dh = GameObject.Find("DropHandler").GetComponent<DropHandler>();
		p = GameObject.Find("PlayerScript").GetComponent<Player>();
	}
	
	public void Loot(GameObject go){
		
		if(!isOpen){
			gameObject.GetComponent<Animation>().Play("Open");
			
			Vector3 randomness = new Vector3(gameObject.transform.position.x+Random.Range(0.0f,0.5f),gameObject.transform.position.y,gameObject.transform.position.z+Random.Range(0.0f,2.0f));
			
			if(Random.Range(0,2)==1){
			
				if(Random.Range(0,5) == 1){
					dh.DropItem(randomness);
				}else{
					dh.DropGold((int)(Random.Range(1.0f,10.0f)*p.CurrentDungeonLevel),randomness);
				}
			}else{
			if(Random.Range(0,2)==1){
				Instantiate(go,gameObject.transform.position,Quaternion.identity);
				// Damage is 5 to 9 times the dungeon level, since the integer range excludes 10.
				p.DeductHealth((Random.Range(5,10)*p.CurrentDungeonLevel));
			}
			}
		
		// Set only inside the unopened branch, so later calls do nothing.
		isOpen=true;
		}
	}
}
