/*
 * Wraps the RevMob SDK: Awake starts a session with the per-platform app ids and prepares one
 * banner. The public methods show or hide that banner and create or show fullscreen interstitials.
 * The SDK objects are static, so they are shared by every instance and replaced whenever another
 * instance wakes. The listener callbacks only write log messages.
 */
using UnityEngine;
using System.Collections.Generic;

public class RevMobAdManager : MonoBehaviour, IRevMobListener {
	
	private static readonly Dictionary<string, string> REVMOB_APP_IDS = new Dictionary<string, string> {
		{"Android", "YOUR_REVMOB_ANDROID_APP_ID"},
		{"IOS", "YOUR_REVMOB_IOS_APP_ID"},
	};
	
	private static RevMob revmob;
	private static RevMobBanner banner;
	private static RevMobBanner loadedBanner;
	private static RevMobFullscreen fullscreen;
   
	private void Awake() {
		// Passes the object's name to the SDK along with the ids.
		revmob = RevMob.Start(REVMOB_APP_IDS, gameObject.name);
		loadedBanner = revmob.CreateBanner();
	}
	
	void Start () {
	}

	public void ShowRevmobInterstitials() {
		LogManager.DebugMessage("Show Revmob Interstitials");
		// Creates the fullscreen ad here when LoadRevmobInterstitials has not run first.
		if (fullscreen == null) {
			fullscreen = revmob.CreateFullscreen();
		}
		fullscreen.Show();
	}
	
	public void LoadRevmobInterstitials() {
		// Each call replaces the stored fullscreen ad, so the latest load is the one shown.
		fullscreen = revmob.CreateFullscreen();
	}
	
	public void ShowRevmobBanner() {
		loadedBanner.Show();
	}

	public void HideRevmobBanner() {
		loadedBanner.Hide();
	}

	public void ReloadBanner() {
		HideRevmobBanner();
		// Invoke finds the method by its name string, so renaming ShowRevmobBanner silently stops
		// the banner from coming back.
		Invoke("ShowRevmobBanner", 0.2f);
	}  

	public void SessionIsStarted() {
		LogManager.DebugMessage(">>> Session Started");
	}
	
	public void SessionNotStarted(string message) {
		LogManager.DebugMessage(">>> Session not started");
	}
	
	public void AdDidReceive(string revMobAdType) {
		LogManager.DebugMessage(">>> AdDidReceive: " + revMobAdType);
	}
	
	public void AdDidFail(string revMobAdType) {
		LogManager.DebugMessage(">>> AdDidFail: " + revMobAdType);
	}
	
	public void AdDisplayed(string revMobAdType) {
		LogManager.DebugMessage(">>> AdDisplayed: " + revMobAdType);
	}
	
	public void UserClickedInTheAd(string revMobAdType) {
		LogManager.DebugMessage(">>> AdClicked: " + revMobAdType);
	}
	
	public void UserClosedTheAd(string revMobAdType) {
		LogManager.DebugMessage (">>> AdClosed: " + revMobAdType);
	}	
	
	public void InstallDidReceive(string message) {
	}
	
	public void InstallDidFail(string message) {
	}
}
