/*
 * Defines a component whose OnGUI callback draws nothing at all.
 */
using UnityEngine;

public class SecretRealm : MonoBehaviour 
{
	void OnGUI()
	{
	}
}
