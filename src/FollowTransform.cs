using UnityEngine;

/// <summary>
/// Follow transform.
/// Script for objects to follow other objects regardless of movement.
/// </summary>
public class FollowTransform : MonoBehaviour
{
	/// <summary>
	/// The target transform.
	/// </summary>
	public Transform targetTransform;
	/// <summary>
	/// Whether to face forward or not.
	/// </summary>
	public bool faceForward;
	
	// Components
    private Transform thisTransform;
	
	// Setup
    void Start()
    {
        // The transform is cached once instead of being looked up every frame.
        thisTransform = transform;
    }

    // Update every frame
    void Update()
    {
        // targetTransform must be set. Position is copied every frame, and rotation only when
        // faceForward is set.
        thisTransform.position = targetTransform.position;
		if(faceForward){
       		thisTransform.forward = targetTransform.forward;
		}
    }
}
