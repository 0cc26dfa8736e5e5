/*
 * Controls the menu scene. On first launch it writes default PlayerPrefs values, then shows the
 * music and sound settings on their toggle buttons. It handles the back key and the exit dialog,
 * moves to other scenes, and starts an Android share intent. MusicController applies the music
 * setting, and the sound flag is read by every sound call there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MainMenuController : MonoBehaviour
{

	[SerializeField]
	private GameObject fadeInPanel;

	[SerializeField]
	private GameObject MoreGamePanel;
	[SerializeField]
	private Animator exitPanelAnim, btnNo, btnYes;


	private void Awake(){

		// The IsFirstTime key marks that defaults were written: Ad 3, Bomb 2, OpenLevel 0, music
		// and sound on, and ratings "1" to "115" set to 0.
		if (!PlayerPrefs.HasKey ("IsFirstTime")) {
			PlayerPrefs.SetInt ("Ad", 3);
			PlayerPrefs.SetInt ("Bomb", 2);
			PlayerPrefs.SetInt ("IsFirstTime", 1);
			PlayerPrefs.SetInt ("OpenLevel", 0);
			PlayerPrefs.SetInt ("IsMusicOn", 1);
			PlayerPrefs.SetInt ("IsSoundOn", 1);
			for (int i = 1; i < 116; i++) {
				PlayerPrefs.SetInt ("" + i, 0);
			}
		}

		// Resets timeScale, which may have been left at 0 by a paused level's exit dialog.
		Time.timeScale = 1;
	}

	  void Start ()
	  {
		if (PlayerPrefs.GetInt ("IsMusicOn") == 1) {
			musicOnOff.image.sprite = musicButtonSprite [0];
		} else {
			musicOnOff.image.sprite = musicButtonSprite [1];
		}
		if (PlayerPrefs.GetInt ("IsSoundOn") == 1) {
			soundOnOff.image.sprite = soundButtonSprite [0];
		} else {
			soundOnOff.image.sprite = soundButtonSprite [1];
		}

		}

	void Update ()
	{
		// Escape closes the more-games panel if it is open; otherwise it opens the exit dialog.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (MoreGamePanel.activeInHierarchy) {
				MoreGamePanel.SetActive (false);
			}else{
				OpenExitDialog ();
			}
		}
	}

	public void OpenExitDialog()
	{
		MusicController.instance.PlayButtonSound ();
		StartCoroutine(SlideInExitDialog());
	}

	private IEnumerator SlideInExitDialog()
	{
		fadeInPanel.SetActive (true);
		fadeInPanel.GetComponent<Animator> ().Play ("FadeIn");
		exitPanelAnim.Play ("SlideIn");
		yield return CoroutineUtil.WaitForRealSecond(1f);
	}

	public void ExitFromGame(){
		Application.Quit ();
	}

	public void DoNotExitFromGame(){
		MusicController.instance.PlayButtonSound ();
		StartCoroutine(SlideOutExitPanel());
		// Slides the dialog out and opens a store page in the same call. The coroutine keeps
		// running after OpenURL.
		Application.OpenURL ("market://details?id=com.brasanor.shootfruitknockdown");
	}

	private IEnumerator SlideOutExitPanel()
	{
		exitPanelAnim.Play ("SlideOut");
		fadeInPanel.GetComponent<Animator> ().Play ("FadeOut");
		yield return CoroutineUtil.WaitForRealSecond(1f);
		fadeInPanel.SetActive (false);
	}


	/// <summary>
	/// Always loads the same fixed scene, whatever Level is saved.
	/// </summary>
	public void StartGame(){
		Application.LoadLevel ("DemoScene 26");
	}

	public void OpenLevelMenu()
	{
		// The interstitial is requested before the fade starts. The scene changes after a
		// half-second fade.
		InterstitialAdForLevelScript.instance.ShowInterstitial ();

		MusicController.instance.PlayButtonSound ();
		StartCoroutine (LoadLevelScene ());
	}

	IEnumerator LoadLevelScene(){
		fadeInPanel.SetActive (true);
		fadeInPanel.GetComponent<Animator> ().Play ("FadeIn");
		yield return CoroutineUtil.WaitForRealSecond (.5f);
		Application.LoadLevel ("MainScreen 2");
	}

	public void LoadInforScence(){
		Application.LoadLevel ("information");
	}

	[SerializeField]
	private Button musicOnOff,soundOnOff;
	[SerializeField]
	private Sprite[] musicButtonSprite,soundButtonSprite;
	/// <summary>
	/// Despite its name this toggles IsMusicOn and starts or stops the background track through
	/// MusicController. GameSoundOnOff handles IsSoundOn.
	/// </summary>
	public void SoundOnOff(){
		MusicController.instance.PlayButtonSound ();
		if(PlayerPrefs.GetInt("IsMusicOn") == 1){
			musicOnOff.image.sprite = musicButtonSprite[1];
			MusicController.instance.StopBgMusic ();
			PlayerPrefs.SetInt("IsMusicOn" , 0);
		}else{
			musicOnOff.image.sprite = musicButtonSprite[0];
			PlayerPrefs.SetInt("IsMusicOn" , 1);
			MusicController.instance.PlayBackgroundSound ();
		}
	}

	public void GameSoundOnOff(){
		MusicController.instance.PlayButtonSound ();
		if(PlayerPrefs.GetInt("IsSoundOn") == 1){
			soundOnOff.image.sprite = soundButtonSprite[1];
			PlayerPrefs.SetInt("IsSoundOn" , 0);
		}else{
			soundOnOff.image.sprite = soundButtonSprite[0];
			PlayerPrefs.SetInt("IsSoundOn" , 1);
		}
	}
	public void ShareGameAnimation()
	{
		try{
			// Builds a plain-text ACTION_SEND intent and starts it from Unity's current activity.
			// Any exception is swallowed, for example when this runs outside Android.
			AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
			intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_SEND"));
			intentObject.Call<AndroidJavaObject> ("setType", "text/plain");
			intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_TEXT"), "Shoot Fruit Knock Down :-> market://details?id=com.brasanor.shootfruitknockdown");

			AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
			currentActivity.Call ("startActivity", intentObject);
		}catch(Exception){
		}
	}

	/// <summary>
	/// Opens the link.
	/// </summary>
	public void OpenLink()
	{
		
		MoreGamePanel.SetActive (true);
			}

	/// <summary>
	/// Backs from more games.
	/// </summary>
	public void BackFromMoreGames(){
		MoreGamePanel.SetActive (false);
			}

	/// <summary>
	/// Icons the link.
	/// </summary>
	/// <param name="link">Link.</param>
	public void IconLink(string link)
	{
			
      // Opens whatever URL the button passes in.
      Application.OpenURL (link);
    }


}
