using UnityEngine;
using System;

/// <summary>
/// Dropped item.
/// This is the script for any instance of a dropped item. This could be a gold drop or an item drop.
/// </summary>
public class DroppedItem : MonoBehaviour {
	/// <summary>
	/// The is gold value
	/// </summary>
	public bool isGold;
	/// <summary>
	/// The gold amount
	/// </summary>
	public int goldAmt;
	/// <summary>
	/// The item string
	/// </summary>
	public string itemString;
	/// <summary>
	/// The item coords
	/// </summary>
	public Vector3 itemCoords;
	/// <summary>
	/// The item label
	/// </summary>
	public string itemLabel;
	/// <summary>
	/// The player gameObject
	/// </summary>
	public GameObject player;
	/// <summary>
	/// The item text GUIStyle
	/// </summary>
	public GUIStyle itemText;
	
	// Components
	private HUD hud;
	private Player p;
	
	// Settings
	private bool autoPickup = true;
	
	// Setup	
	void Start(){
		player = GameObject.Find("Player");
		p = GameObject.Find("PlayerScript").GetComponent<Player>();
		hud = GameObject.Find("HUD").GetComponent<HUD>();
		// The label style is entry 28 of the HUD skin's custom styles.
		itemText = hud.skin.customStyles[28];
	}
	
	// Draw the on screen name per tick
	void OnGUI(){
		// The label shows within 5 units of the player, or for any distance while Escape is held.
		if(Vector3.Distance(player.transform.position, this.gameObject.transform.position) <= 5 || Input.GetKey(KeyCode.Escape)){
			Vector2 nameSize = itemText.CalcSize(new GUIContent(itemLabel));
			// Screen y is flipped because WorldToScreenPoint counts from the bottom and GUI counts
			// from the top.
			if(GUI.Button(new Rect(itemCoords.x - 30, Screen.height - itemCoords.y - 30, nameSize.x + 10, 25), itemLabel, itemText)){
				if(isGold){
					p.AddGold(goldAmt);
					Destroy(gameObject);
					// The sound plays from the camera, so it is not cut off when this object is
					// destroyed.
					Camera.mainCamera.audio.PlayOneShot(hud.invsfx[1]);
				}else{
					// The item count is taken before AddItem. At 16 entries the drop stays on the
					// ground.
					string[] itemData = p.playerItems.Split('|');
					p.AddItem(itemString);
					if(itemData.Length != 16){
						Destroy(gameObject);
						Camera.mainCamera.audio.PlayOneShot(hud.invsfx[0]);
					}
				}
			}
		}
	}
	
	// Autopickup gold
	void OnTriggerEnter(Collider collider){
		// Only gold is picked up on contact, and only by a collider tagged Player.
		if(isGold && collider.CompareTag("Player") && autoPickup){
			p.AddGold(goldAmt);
			Destroy(gameObject);
			Camera.mainCamera.audio.PlayOneShot(hud.invsfx[1]);
		}
	}
	
	void Update () {
		if(itemString == string.Empty){
			Destroy(this.gameObject);
		}
		
		// Refreshed every frame so OnGUI places the label over the item as the camera moves.
		this.itemCoords = Camera.mainCamera.WorldToScreenPoint(this.gameObject.transform.position);
	}
}
