/*
 * Fades a splash logo in, holds it, then fades it out and loads the level named in levelToLoad, or
 * draws only a purchase window when isPirate is set. Update moves alpha by the current FadeStatus,
 * and OnGUI draws the logo and changes status once alpha passes 1 or drops below 0. splashType
 * decides whether the level loads after fade-in, with this object and the old camera kept across
 * the load, or only after fade-out.
 */
using UnityEngine;

public class StartUp : MonoBehaviour
{
	private enum FadeStatus
	{
		Paused,
		FadeIn,
		FadeWaiting,
		FadeOut
	}

	public enum SplashType
	{
		LoadNextLevelThenFadeOut,
		FadeOutThenLoadNextLevel
	}
	
	public enum LogoPositioning
	{
		Centered,
		Stretched
	}

	/// <summary>
	/// Paused leaves alpha untouched until StartSplash sets FadeIn.
	/// </summary>
	private FadeStatus status = FadeStatus.FadeIn;
	public float fadeSpeed = 0.3f;
	public bool startAutomatically = true;
	
	public bool isPirate = true;
	
	public int guiDepth;
	public Texture2D splashLogo;
	private Rect splashLogoPos = new Rect();
	
	public float waitTime = 0.5f;
	public bool waitForInput;
	private float timeFadingInFinished;
	
	public GUISkin skin;
	
	public string levelToLoad = string.Empty;
	public SplashType splashType;
	public LogoPositioning logoPositioning;
	
	float alpha;
	
	Camera oldCam;
	GameObject oldCamGO;
	bool loadingNextLevel;

	void Awake()
	{
			// The logo layout below uses fixed 800 by 480 coordinates, which match this
			// resolution.
			if (Screen.width != 800 || Screen.height != 480)
				Screen.SetResolution(800, 480, true);
	}
	
	private void Start()
	{
		Time.timeScale = 1;
		
		if (Application.genuineCheckAvailable && !Application.genuine)
		{
			isPirate = true;
			// Returning here skips camera capture and logo layout.
			return;
		}
		
		if (startAutomatically)
			status = FadeStatus.FadeIn;
		else
			status = FadeStatus.Paused;
		
		oldCam = Camera.main;
		oldCamGO = Camera.main.gameObject;
		
		if (logoPositioning == LogoPositioning.Centered)
		{
			// Centers the logo on the 800x480 screen; a 200x100 logo lands at (300, 190).
			splashLogoPos.x = 400 - splashLogo.width * 0.5f;
			splashLogoPos.y = 240 - splashLogo.height * 0.5f;
			splashLogoPos.width = splashLogo.width;
			splashLogoPos.height = splashLogo.height;
		}
		else
		{
			splashLogoPos.x = 0;
			splashLogoPos.y = 0;
			splashLogoPos.width = 800;
			splashLogoPos.height = 480;
		}
		
		if (splashType == SplashType.LoadNextLevelThenFadeOut)
		{
			// Keeps this object and the main camera across the load, so the fade-out can draw over
			// the new level.
			DontDestroyOnLoad(this);
			DontDestroyOnLoad(Camera.main);
		}
		
		if (Application.levelCount <= 1 || levelToLoad == string.Empty)
			Debug.LogWarning("Invalid levelToLoad value.");
	}

	public void StartSplash()
	{
		status = FadeStatus.FadeIn;
	}

	void Update()
	{
		switch (status)
		{
		case FadeStatus.FadeIn:
			// With the default fadeSpeed of 0.3, alpha goes from 0 past 1 in about 3.3 seconds,
			// and OnGUI then detects the crossing.
			alpha += fadeSpeed * Time.deltaTime;
			break;
		case FadeStatus.FadeWaiting:
			// The hold ends after waitTime seconds from the end of fade-in, or on any key when
			// waitForInput is set.
			if ((!waitForInput && Time.time >= timeFadingInFinished + waitTime) || (waitForInput && Input.anyKey))
				status = FadeStatus.FadeOut;
			break;
		case FadeStatus.FadeOut:
			alpha -= fadeSpeed * Time.deltaTime;
			break;
		}
	}

	void OnGUI()
	{
		
			GUI.skin = skin;
		
		if (isPirate)
			GUI.Window(0, new Rect(10, 10, 780, 460), PirateWindow, string.Empty);
		else
		{
			GUI.depth = guiDepth;
			if (splashLogo != null)
			{
				// Only the drawn alpha is clamped, so the stored value can pass 1 or 0 for the
				// checks below to see.
				GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, Mathf.Clamp01(alpha));
				GUI.DrawTexture(splashLogoPos, splashLogo);
				
				if (alpha > 1)
				{
					status = FadeStatus.FadeWaiting;
					timeFadingInFinished = Time.time;
					alpha = 1;
					
					if (splashType == SplashType.LoadNextLevelThenFadeOut)
					{
						oldCam.depth = -1000;
						loadingNextLevel = true;
						if (Application.levelCount >= 1 && levelToLoad != string.Empty)
							Application.LoadLevel(levelToLoad);
					}
				}
				if (alpha < 0)
				{
					if (splashType == SplashType.FadeOutThenLoadNextLevel)
					{
						if (Application.levelCount >= 1 && levelToLoad != string.Empty)
							Application.LoadLevel(levelToLoad);
					}
					else
					{
						// In load-first mode the fade-out ends by removing the carried-over camera
						// and this component.
						Destroy(oldCamGO);
						Destroy(this);
					}
				}
			}
		}
	}
	
	private void PirateWindow(int winid)
	{
		GUI.Label(new Rect(60, 100, 680, 350), "Arrr! seems ye be runnin' a cracked or pirated version 'o Destiny! Us developers set the sails harrrd to create top notch gamin' fer ye enjoyment! Please consider buyin' Destiny so that we may continue to set the sails!\n\n Fer 'bout 5 doubloon's ye can set the sails on th' weaklin's in th' dungeon!", "PlainText");
		
		if (GUI.Button(new Rect(50, 340, 250, 60), "Purchase yer booty!"))
		{
			if (Application.platform == RuntimePlatform.Android)
				Application.OpenURL("market://details?id=YOUR_ANDROID_PACKAGE_ID");
			else
				Application.OpenURL("itms://itunes.com/apps/YOUR_APP_NAME");
		}
		
		if (GUI.Button(new Rect(590, 340, 140, 60), "Nay!"))
		{
			Application.Quit();
		}
	}
	
	void OnLevelWasLoaded(int lvlIdx)
	{
		if (loadingNextLevel)
		{
			// Removes these components from the camera kept from the splash scene, leaving the new
			// level's own.
			Destroy(oldCam.GetComponent<AudioListener>());
			Destroy(oldCam.GetComponent<GUILayer>());
		}
	}
	
	void OnDrawGizmos()
	{
		Gizmos.color = new Color(1, 0, 0, 0.5f);
		Gizmos.DrawCube(transform.position, new Vector3(1, 1, 1));
	}

}
