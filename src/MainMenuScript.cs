/*
 * Runs the main menu. It resets the time scale and caps the frame rate, shows an interstitial when
 * returning from gameplay, and handles the rate and more-apps buttons.
 */
using UnityEngine;
using PelderixAdSdk;

public class MainMenuScript : MonoBehaviour {
	public AudioSource buttonSound;
	 void Start () {
		Time.timeScale = 1f;
		Application.targetFrameRate = 100;
		if(PlayerPrefs.GetInt ("ChartBoastPart") != 1)
		{
			MelrovikAds.logScreen("Showing Main Menu");
		}
		showMainMenuAds();
		if(PlayerPrefs.GetString("Coming_From_GP").Equals("Yes"))
		{
			PlayerPrefs.DeleteKey("Coming_From_GP"); 
			PlayerPrefs.SetInt("ChartBoastPart",1);
		}
	}
	
	/// <summary>
	/// Requests an ad only when ads are not disabled and the gameplay-set flag is 1. It alternates
	/// two placements through "MM_Ad_Call", then clears the flag so the next menu visit shows none.
	/// </summary>
	void showMainMenuAds() {
		
		if(PlayerPrefs.GetInt ("Adds", 0) != 1 && PlayerPrefs.GetInt ("ChartBoastPart") == 1)
		{
			MelrovikAds.logScreen ("User came back to Main Menu");
			if(PlayerPrefs.GetInt("MM_Ad_Call") == 0)
			{
				MelrovikAds.getInterestitial ("MainMenu");
				Debug.Log ("MM AD HZ");
				PlayerPrefs.SetInt ("MM_Ad_Call", 1);
			}
			else
			{
				MelrovikAds.getInterestitial ("BackToMenu");
				Debug.Log ("MM AD Unity");
				PlayerPrefs.SetInt ("MM_Ad_Call", 0);
			}
			PlayerPrefs.SetInt("ChartBoastPart",0);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	public void playButtonSound(){
		buttonSound.Play ();
	}
	public void rateUSButton(){
		MelrovikAds.logScreen("Rate us Cliked");
		Application.OpenURL ("market://details?id=" + AdNetworkID_Android.PACKAGE_NAME);
	}
	public void moreAppsButton(){
		MelrovikAds.logScreen("More apps Clicked");
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample%20Studio&hl=en");
	}
}
