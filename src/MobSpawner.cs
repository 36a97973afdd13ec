using UnityEngine;
using System;
using System.Collections;

public class MobSpawner : MonoBehaviour
{
	public GameObject[] mobPrefabs;
	public GameObject TylerZeCreat0r;
	public GameObject questTarget;
	private GameObject[] spawnPoints;
	public State state;
	public int spawned;
	public Player player;
	public bool bossSpawned;
	public int maxSpawn;
	public string[] quests;
	
	// Use this for initialization
	void Awake ()
	{
		state = State.Initialize;
	}
	
	IEnumerator Start ()
	{
		// Get a list of spawn points from the engine
		spawnPoints = GameObject.FindGameObjectsWithTag( "SpawnPoint" );
		// The player is looked up once here, so spawning reads quest data from this instance.
		player = GameObject.Find("PlayerScript").GetComponent<Player>();
		// Loop
		while ( true )
		{
			if(state == State.Initialize) Initialize();
			else if(state == State.SpawnMob) SpawnMob();
			yield return 0;
		}
	}

	void Initialize()
	{
		// Make sure we have mobs attached
		if ( !MobCheck() )
		{
			Debug.Log( "No mobs have been assigned in the inspector, cannot spawn mobs!" );
			return;
		}
		// See if we have spawn points in the scene
		if ( !SpawnCheck() )
		{
			Debug.Log( "No spawn points could be found in the scene, cannot spawn mobs!" );
			return;
		}
		state = State.SpawnMob;
	}

	/// <summary>
	/// Runs once per level. Each spawn point gets a chance at quest bosses and a 50% chance at a
	/// random mob while the count stays under maxSpawn.
	/// </summary>
	void SpawnMob()
	{
		foreach(GameObject spawnPoint in spawnPoints)
		{
			// With no quest data there are no bosses to place, so the boss pass is skipped.
			if(player.questData == "")
				bossSpawned = true;
			else
				quests = player.questData.Split('|');
			
			// Pick a random mob
			int mobIndex = UnityEngine.Random.Range( 0, mobPrefabs.Length);
			
			// Spawn the mob at the location of this spawn point
			Vector3 spawnPos = new Vector3(spawnPoint.transform.position.x, spawnPoint.transform.position.y + 4, spawnPoint.transform.position.z);
			
			// The boss pass runs only at the first spawn point, because bossSpawned is set
			// afterwards. Every quest for the current dungeon level spawns there.
			if(!bossSpawned)
			{
				for(int q=0;q<quests.Length;q++)
				{
					var quest = quests[q].Split(';');
					// Quest fields are separated by semicolons; field four is the dungeon level and
					// six the target name, which its QuestHandler finds the record by. A non-numeric
					// field throws.
					if(System.Convert.ToInt32(quest[4]) == player.CurrentDungeonLevel)
					{
						if(quest[6] == "Tyler the Creator")
						{
							// This named target uses its own prefab instead of a random mob.
							GameObject clone = Instantiate( TylerZeCreat0r, spawnPos, Quaternion.identity ) as GameObject;
							clone.name = "Tyler the Creator";
							
							GameObject target = Instantiate( questTarget, clone.transform.position, Quaternion.identity ) as GameObject;
							target.transform.parent = clone.transform;
							
							clone.AddComponent<QuestHandler>();
							
							NPCHandler npc = clone.GetComponent<NPCHandler>();
							npc.isBoss = true;

							spawned += 1;
						}
						else
						{
							GameObject clone = Instantiate( mobPrefabs[mobIndex], spawnPos, Quaternion.identity ) as GameObject;
							clone.name = quest[6];
							
							GameObject target = Instantiate( questTarget, clone.transform.position, Quaternion.identity ) as GameObject;
							target.transform.parent = clone.transform;
							
							clone.AddComponent<QuestHandler>();
							
							NPCHandler npc = clone.GetComponent<NPCHandler>();
							npc.isBoss = true;
							npc.mobID = mobIndex;
							spawned += 1;
						}
					}
				}
			}
			bossSpawned = true;
			
			// Range with integer bounds excludes the upper value, so this is 0 or 1, a coin flip.
			if(spawned < maxSpawn && UnityEngine.Random.Range(0, 2) == 1)
			{
				GameObject clone = Instantiate( mobPrefabs[mobIndex], spawnPos, Quaternion.identity ) as GameObject;
				// Names cover only indices 0 to 3; further prefabs keep their default clone name.
				if(mobIndex == 0)
					clone.name = "Bandit";
				if(mobIndex == 1)
					clone.name = "Dark Knight";
				if(mobIndex == 2)
					clone.name = "Pyromage";
				if(mobIndex == 3)
					clone.name = "Giant Spider";
				
				// Initialize the clone's state to what the inspector desires
				clone.GetComponent<CharacterController>().SimpleMove(new Vector3(0.1f, 0.1f, 0.1f));
				NPCHandler script = clone.GetComponent<NPCHandler>();
				script.mobID = mobIndex;
				spawned += 1;
			}
		}
		// Going idle stops the loop in Start from spawning again.
		state = State.Idle;
	}
	
	/// <summary>
	/// Respawn places one random mob at a random point, two units up rather than four, and does not
	/// add to spawned.
	/// </summary>
	public void Respawn()
	{
		// Pick a random mob
		int mobIndex = UnityEngine.Random.Range( 0, mobPrefabs.Length);
		
		// Spawn the mob at the location of a random spawn point
		int spawnIndex = UnityEngine.Random.Range( 0, spawnPoints.Length);
		Vector3 spawnPos = new Vector3(spawnPoints[spawnIndex].transform.position.x, spawnPoints[spawnIndex].transform.position.y + 2, spawnPoints[spawnIndex].transform.position.z);
		
		GameObject clone = Instantiate( mobPrefabs[mobIndex], spawnPos, Quaternion.identity ) as GameObject;
		if(mobIndex == 0)
			clone.name = "Bandit";
		if(mobIndex == 1)
			clone.name = "Dark Knight";
		if(mobIndex == 2)
			clone.name = "Pyromage";
		if(mobIndex == 3)
			clone.name = "Giant Spider";
		
		// Initialize the clone's state to what the inspector desires
		clone.GetComponent<CharacterController>().SimpleMove(new Vector3(0.1f, 0.1f, 0.1f));
		NPCHandler script = clone.GetComponent<NPCHandler>();
		script.mobID = mobIndex;
		Debug.Log("Respawned a mob!");
	}
	
	bool MobCheck()
	{
		if(mobPrefabs.Length > 0) {
			return true;
		}
		return false;
	}
	
	bool SpawnCheck()
	{
		if(spawnPoints.Length > 0) {
			return true;
		}
		return false;
	}
	
	public enum State
	{
		Idle,			// Idle forever.
		Initialize,		// Performs all the checks to make sure we have what we need for spawning
		SpawnMob,		// Spawns mobs at the spawn points
	}
}
