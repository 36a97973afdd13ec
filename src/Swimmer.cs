/*
 * Sets the linked controller's swimming flag while a trigger is overlapped, clearing it on exit.
 */
using UnityEngine;


    public class Swimmer : MonoBehaviour{
    public AnimationController ac;

    void OnTriggerEnter()
    {

        ac.swimming = true;
        Debug.Log("started swimming!");
    }

    void OnTriggerExit()
    {

        ac.swimming = false;
        Debug.Log("stoped swimming!");
    }


    }
