/*
 * Flies a projectile forward each frame and, on touching its target, deals DmgAmt: to the player
 * through DeductHealth, or, when forNPC is set, to the NPCHandler of whichever ENEMY-tagged object
 * it hits.
 */
using UnityEngine;

public class Projectile : MonoBehaviour 
{
	public GameObject explosion;
	public GameObject hitMarker;
	private Player p;
	public Transform target;
	private NPCHandler nh;
	public int DmgAmt;
	public bool forNPC = false;
	private float projectileSpeed = 10.0f;

	void Start() {
		p = GameObject.Find("PlayerScript").GetComponent<Player>();
	}
	
	void Update () 
	{
		if(target == null)
		{
			Destroy(this.gameObject);
			return;
		}
		nh = target.GetComponent<NPCHandler>();
		// Moves along its own forward axis at 10 units per second and does not steer toward
		// target.
		transform.Translate(Vector3.forward * projectileSpeed * Time.deltaTime);
	}
	
	void OnCollisionEnter(Collision col)
	{
		Debug.Log("Projectile Collided! with: "+col.transform.name);
		if(col.transform == target || (forNPC && col.transform.tag == "ENEMY"))
		{
			if(forNPC)
				nh = col.transform.GetComponent<NPCHandler>();
			Hit();
		}
		else
		{
			// A shot flagged forNPC passes through the player instead of being destroyed.
			if(forNPC && col.transform.name == "Player")
				return;
			Destroy (this.gameObject);
		}
	}
	
	void Hit()
	{
		if(this.gameObject.name == "FireballProjectile(Clone)")
			Instantiate(explosion, new Vector3(transform.position.x, transform.position.y - 1.5f, transform.position.z), transform.rotation);
		if(!forNPC)
			p.DeductHealth(DmgAmt);
		else
			nh.Health -= DmgAmt;
		Destroy (this.gameObject);
	}
}
