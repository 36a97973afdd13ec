/*
 * Static helpers that get the current Unity player activity through JNI and call a same-named
 * static Java method on it to hide, show or position ads. They need an Android player, where these
 * Java classes exist.
 */
using System;
using UnityEngine;

public class Admob : MonoBehaviour
{
	public static void HideAds()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

		jo.CallStatic("HideAds");
	}

	public static void ShowAds()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

		jo.CallStatic("ShowAds");
	}

	public static void PositionAds(String p1, String p2)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

		jo.CallStatic("SetPosition", p1, p2);
	}
}
