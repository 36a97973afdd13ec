using System;
using UnityEngine;

/// <summary>
/// Used to generate <see cref="Guid"/>s for references of this.
/// </summary>
[ExecuteInEditMode]
public class UnityReferenceHelper : MonoBehaviour
{
	/// <summary>
	/// Holds the identifier as text, so it survives serialization with the scene or prefab.
	/// </summary>
	[SerializeField]
	private string guid;

	public string GetGUID()
	{
		return guid;
	}

	public void Awake()
	{
		// Runs on every load or instantiation, so a duplicated object is given a fresh id before
		// other code reads it.
		this.Reset();
	}

	/// <summary>
	/// Generates a new unique <see cref="Guid"/> if there is none yet, or if another instance in the scene already uses
	/// the same one.
	/// </summary>
	/// <remarks>This will always generate a new <see cref="Guid"/> if linked object was duplicated. This can be used to update
	/// identifier if you don't want to simply duplicate the old one.</remarks>
	public void Reset()
	{
		if (guid == null || guid.Equals(string.Empty))
		{
			guid = Guid.NewGuid().ToString();
			Debug.Log("Created new GUID - " + guid);
		}
		else
		{
			// On the first clash only this instance gets a new id, so the other object keeps its
			// existing reference.
			foreach (UnityReferenceHelper referenceHelper in FindObjectsOfType(typeof(UnityReferenceHelper)) as UnityReferenceHelper[])
			{
				// Prevent from checking self's GUID
				if (referenceHelper != this && guid.Equals(referenceHelper.guid))
				{
					guid = Guid.NewGuid().ToString();
					Debug.Log("Created new GUID - " + guid);
					break;
				}
			}
		}
	}
}
