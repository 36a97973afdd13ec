/*
 * Assembles a random quest offer and packs it into one semicolon-separated string: dialogue, gold,
 * experience, kind (0 fetch an item, 1 defeat a monster), dungeon level, item name, monster name
 * and a short summary. Item and monster names are rolled for both kinds, so every record carries
 * all eight fields. None of the phrase tables contains a semicolon, which keeps the fields
 * splittable.
 */
using UnityEngine;
using System;

public class QuestGenerator : MonoBehaviour {
	
	public Player p;
	private string[] greetings = new string[]{"Greetings adventurer, might you be interested in ","Hello, I need some help with a task, would you be interested in "};
	private string[] questType = new string[]{"retrieving an item that was stolen from me? ","killing a monster who has been attacking innocent townsfolk? "};
	private string[] questInfo = new string[]{"I am looking for ", " and is located on level ", " of the dungeon. ", "his name is ", "but be careful the item is guarded by "," you'll have to defeat him to retrieve the item! "};
	private string[] mobNames = new string[]{"Toki", "Aspasisnasis", "Aragorn", "Razeen", "Quazar", "Akiko", "Eldon", "Orpheus", "Lael", "Lakin"};
	private string[] nameSuffixes = new string[]{"Legendary", "Dark Lord", "Corrupted", "Plagued", "Destroyer", "Murderer", "Thief"};
	private string[] itemNames = new string[]{"Ring of Foresight","Necklace of Foresight","Ring of Purity","Necklace of Purity","Ring of Light","Necklace of Light","Ring of Darkness","Necklace of Darkness",
			"Ring of Vision", "Necklace of Vision"};
	private string[] closings = new string[]{"Are you interested?", "Can you help me?", "What do you say?", "I will reward you for your efforts. Deal?"};

   	public string Generate()
	{
		string currQuests = "";
		currQuests += greetings[UnityEngine.Random.Range(0, greetings.Length)];
		int rand = UnityEngine.Random.Range(0, 2);
		// The int overload of Random.Range excludes its maximum, so the level runs from the
		// current one to two above it; at level 3 this gives 3, 4 or 5, and a result at or below
		// zero becomes 1.
		int qLevel = UnityEngine.Random.Range(p.CurrentDungeonLevel, p.CurrentDungeonLevel + 3);
		if(qLevel <= 0)
			qLevel = 1;
		string iName = itemNames[UnityEngine.Random.Range(0, itemNames.Length)];
		string mName = mobNames[UnityEngine.Random.Range(0, mobNames.Length)] + " the " + nameSuffixes[UnityEngine.Random.Range(0, nameSuffixes.Length)];
		string summary;
		if(rand == 0)
		{
			currQuests += questType[0] + questInfo[0] + iName + questInfo[1] +qLevel.ToString()+ questInfo[2] + questInfo[4] + mName + questInfo[5] + closings[UnityEngine.Random.Range(0, closings.Length)];
			summary = "Retrieve " + iName;
		}
		else
		{
			currQuests += questType[1] + questInfo[3] +mName+ questInfo[1] + qLevel.ToString()+ questInfo[2] + closings[UnityEngine.Random.Range(0, closings.Length)];
			summary = "Defeat " + mName;
		}
		// The float overload includes both ends, so at quest level 2 gold falls between 200 and
		// 2000 and experience between 100 and 1000, truncated by the casts.
		int money = (int)(100.0f * UnityEngine.Random.Range(1f, 10f) * qLevel);
		int expAmt = (int)(50.0f * UnityEngine.Random.Range(1f, 10f) * qLevel);
		return currQuests + ";" + money + ";" + expAmt + ";" + rand + ";" + qLevel+";" + iName + ";" + mName + ";" + summary;
	}
}
