/*
 * Turns a click on the world into an interaction: each frame it casts a ray from the cursor and,
 * by the hit object's tag and name, starts an NPC handler routine for known names within reach,
 * attacks an enemy, or opens a nearby lootable object. In scene 5 the handler it reads health from
 * is the clicked object's own; elsewhere it is one shared scene object. OnGUI then draws the
 * recorded target name and a proportional health bar.
 */
using UnityEngine;

public class Interactor : MonoBehaviour {
	
	public GUISkin skin;
	public GUIStyle nameText;
	public Texture healthBar;
	public string targetName = string.Empty;
	
	public Player player;
	private RaycastHit hit;
	public Transform target;
	
	private NPCHandler nh;
	
	public int targetHP;
	public int targetMaxHP;
	
	private int AtkRange;
	public Transform me;
	
	public Combat cmb;
	
	public GameObject trap;
	
	public AudioClip open;
	
	/// <summary>
	/// Setting this false skips input for exactly one Update, which then sets it true again.
	/// </summary>
	public bool canInteract = true;
	
	public TapControl tc;
	
	void Start(){
		me = GameObject.FindGameObjectWithTag("Player").transform;
		if(Application.loadedLevel == 5){
			// Only scene 5 gets a Combat reference, so the attack path below is limited to that
			// scene.
			cmb = GameObject.Find("Combat").GetComponent<Combat>();
		}
		tc = me.GetComponent<TapControl>();
	}
	
	void Update () {
		if(canInteract){
		// Touches landing on the spell, item or mana hotkeys are left to those controls and cast
		// no ray.
		if(!tc.spellCast.HitTest(tc.touch.position) && !tc.itemHotkey.HitTest(tc.touch.position) && !tc.manaHotkey.HitTest(tc.touch.position)){
		Ray ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
		
			if(Input.GetMouseButtonDown(0)){
				if(Physics.Raycast(ray, out hit, 100)){
					
					Collider col = hit.collider;
					target = col.transform;
					
					if(target.tag == "NPC" || target.tag == "ENEMY"){
						
						if(Application.loadedLevel == 5){
							nh = target.GetComponent<NPCHandler>();
						}else{
							nh = GameObject.Find("NPCHandler").GetComponent<NPCHandler>();
						}
						
						if(Vector3.Distance(target.position, me.position) <= 5){
							if(target.name == "Callum"){
								nh.InitCallum();
							}else if(target.name == "Damian"){
								nh.InitDamian();
							}else if(target.name == "Luke"){
								nh.InitLuke();
							}else if(target.name == "Eric"){
								nh.InitViola();
							}else if(target.name == "Bart"){
								nh.InitKristin();
							}else if(target.name == "Archmage Ean"){
								nh.InitChase();
							}else if(target.name == "Billy"){
								nh.InitCrystal();
							}else if(target.name == "David"){
								nh.InitDavid();
							}else if(target.name == "Rey"){
								nh.InitRey();
							}else if(target.name == "Beggar"){
								nh.InitBeggar();
							}else if(target.name == "Secret Door"){
								nh.InitSecret();
							}else if(target.name == "ArenaDoor"){
								nh.InitArena();
							}else if(target.name == "Storage Chest"){
								nh.InitTrunk();
							}else if(target.name == "???"){
								nh.InitLOL();
							}
						}
						// Checked outside the 5-unit block, so the door answers from up to 10
						// units.
						if(target.name == "Dungeon Door" && Vector3.Distance(target.position, me.position) <= 10){
								nh.InitDunDoor();
							}
						
						if(Application.loadedLevel == 5 && target.tag == "ENEMY"){
							cmb.Attack(me,target);
						}
						
						// Health is read even when the target was out of range, so any click on an
						// NPC or enemy updates the bar; a dead target hides the label.
						targetHP = nh.Health;
						targetMaxHP = nh.MaxHealth;
						
						if (targetHP <= 0){
							targetName = string.Empty;
						}else{
							targetName = target.name;
						}
					}else if(target.tag == "LOOT" && Vector3.Distance(me.position, target.position) <= 5){
						
						LootableObject lootObj = target.GetComponent<LootableObject>();
						
						if(!lootObj.isOpen){Camera.mainCamera.audio.PlayOneShot(open,3);}
						
						lootObj.Loot(trap);
					}else{
						targetName = string.Empty;
					}
				}
			}
		}
		}else{
			canInteract = true;
			return;
		}
	}
	
	void OnGUI(){
		GUI.skin = skin;
		if(targetName != string.Empty){
			GUI.Label(new Rect((Screen.width/4)+30,0,Screen.width-480,30),targetName,nameText);
			// Bar width scales the free width by the health fraction: on a 1280-pixel screen with
			// 30 of 120 HP it is 680 × 0.25 = 170 pixels.
			GUI.DrawTexture(new Rect(300,35,(Screen.width-600)*((float)targetHP/(float)targetMaxHP),10),healthBar);
		}
	}
}
