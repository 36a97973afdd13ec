using UnityEngine;
using System.Collections.Generic;

public class QuestHandler : MonoBehaviour 
{
	public int questID;
	private string iconID;
	private string[] quests;
	private string[] questData;
	private Player p;
	
	void Start()
	{
		p = GameObject.Find("PlayerScript").GetComponent<Player>();
	}
	
	/// <summary>
	/// When the guardian is destroyed after dying, marks its quest in p.questData, the record whose
	/// target (field 6) is the guardian's name, and, for a fetch quest, drops its item just below
	/// the guardian. A guardian still alive, removed with its floor, or whose quest is no longer in
	/// the log, leaves the log as it is.
	/// </summary>
	void OnDestroy()
	{
		if(GetComponent<NPCHandler>().alive)
			return;
		quests = p.questData.Split('|');
		questID = System.Array.FindIndex(quests, q => q.Split(';').Length > 6 && q.Split(';')[6] == name);
		if(questID < 0)
			return;
		questData = quests[questID].Split(';');
		if(questData[3] == "0")
		{
			if(questData[5].Contains("Ring"))
				iconID = "114";
			else
				iconID = "115";
			p.DropItem(questData[5] + "," + iconID + ",9,0,0,1,100:20,0", new Vector3(transform.position.x, transform.position.y - 1.0f, transform.position.z));
			Debug.Log("Quest item dropped!");
		}
		questData[9] = "1";
		List<string> questsList = new List<string>(quests);
		questsList.RemoveAt(questID);
		// Puts the record back at the same index so the other quests keep their positions.
		questsList.Insert(questID, string.Join(";", questData));
		string[] questArr = questsList.ToArray();
		p.questData = string.Join("|", questArr);
	}
}
