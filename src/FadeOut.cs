/*
 * Each frame casts a ray up to 100 units from this object toward the player and deactivates
 * whatever non-Player object it hits first, adding it to a list; nothing here reactivates those
 * objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class FadeOut : MonoBehaviour {

    public Transform player;
    RaycastHit hit;

    List<GameObject> hiddenPieces = new List<GameObject>();
    void Update()
    {
        
        Ray ray = new Ray(transform.position, player.position - transform.position);

        if (Physics.Raycast(ray, out hit , 100))
        {
            Transform t = hit.transform;
            if (t.name != "Player" && !hiddenPieces.Contains(t.gameObject))
            {
                t.gameObject.active = false;
                hiddenPieces.Add(t.gameObject);
                
            }
        }

    }
}
