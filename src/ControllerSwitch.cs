/*
 * Switches between two input schemes: tap control alone, or the joystick, camera-relative control
 * and attack button together. Start picks the scheme from the saved controlOption, where 0 means
 * tap and any other value means joystick. UseTapControl and UseJoystick switch at runtime without
 * changing the saved value.
 */
using UnityEngine;

public class ControllerSwitch : MonoBehaviour {

    public GameObject joystick;
    public CameraRelativeControl camControl;
    public TapControl tapcontrol;
    public GUITexture atkbutton;

	void Start () 
    {
        if (PlayerPrefs.GetInt("controlOption") == 0)
        {
            tapcontrol.enabled = true;
            camControl.enabled = false;
            joystick.active = false;
            atkbutton.enabled = false;
        }
        else
        {
            tapcontrol.enabled = false;
            camControl.enabled = true;
            joystick.active = true;
            atkbutton.enabled = true;
        }
	}
	
	void Update () {
	
	}
	
    public void UseTapControl()
    {
        tapcontrol.enabled = true;
        camControl.enabled = false;
        joystick.active = false;
        atkbutton.enabled = false;
    }
    
    public void UseJoystick()
    {
        tapcontrol.enabled = false;
        camControl.enabled = true;
        joystick.active = true;
        atkbutton.enabled = true;
    }
}
