/*
 * Covers two engine-side helpers on a fresh host: the ad calls that are handed to the Android
 * bridge in order, and the GUID that each reference helper carries.
 */
using System;
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

namespace Tests
{
	public class ElsewhereTests
	{
		[Fact]
		public void EachAdCallReachesTheAndroidBridge()
		{
			new Play();
			Admob.HideAds();
			Admob.ShowAds();
			Admob.PositionAds("top", "left");
			// Engine.AndroidCalls records the bridge calls in the order made, and a position call
			// passes both of its arguments.
			Assert.Equal(new[] {
				"com.unity3d.player.UnityPlayer.currentActivity.HideAds()",
				"com.unity3d.player.UnityPlayer.currentActivity.ShowAds()",
				"com.unity3d.player.UnityPlayer.currentActivity.SetPosition(top, left)" }, Engine.AndroidCalls);
		}

		[Fact]
		public void ACopiedReferenceHelperGetsAGuidOfItsOwn()
		{
			new Play();
			UnityReferenceHelper first = null;
			// Building the first helper through Engine.Build gives it its GUID, and the copy is
			// then made from that built object.
			Engine.Build(() => first = new GameObject("Marker").AddComponent<UnityReferenceHelper>());
			UnityReferenceHelper copy = ((GameObject)UnityEngine.Object.Instantiate(first.gameObject)).GetComponent<UnityReferenceHelper>();
			Assert.False(string.IsNullOrEmpty(first.GetGUID()));
			Assert.NotEqual(first.GetGUID(), copy.GetGUID());
			// Parsing throws, and so fails the test, if the copy's GUID is not a well-formed Guid.
			Guid.Parse(copy.GetGUID());
		}
	}
}
