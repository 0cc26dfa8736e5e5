/*
 * Runs one level scene. Each frame it checks whether every live object tagged "Target" reports
 * IsDeathBox, and once all do it slides in the result panel, stores a one-to-three star rating in
 * PlayerPrefs and raises the unlocked-level counter. When the last ball is thrown, CLastBallThrow
 * runs the same check, and if any target still stands it turns that panel into a failure layout
 * instead. The static instance and the public flags are shared with other scripts; LifeScript, for
 * example, sets the two extra-ball flags. isLevelFinished makes sure only one of these end paths
 * runs, and after either one the button prompts pulse in coroutines that restart themselves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GamePlayScript1 : MonoBehaviour {

	[SerializeField]
	private Image[] TotalBall;

	[SerializeField]
	private Sprite RefreshButton;

	/// <summary>
	/// Filled in Start from the "Target" tag. Destroyed targets read as null here and are skipped
	/// in both scans.
	/// </summary>
	private GameObject[] TargetBox;
	[SerializeField]
	private GameObject Pausepanel;

	[SerializeField]
	private Text PanelText, ResultText;

	[SerializeField]
	private Button btnNextOrRestart, btnRefresh; 

	[SerializeField]
	private Animator Rate1,Rate2,Rate3,btnNextAnim,btnRestartAnim,btnMenuAnim,btnVideo;

	public static GamePlayScript1 instance;

	/// <summary>
	/// Set to 7 in Start and read when the level ends to choose the star rating.
	/// </summary>
	public int totalThrow;

	[SerializeField]
	private GameObject BgPanel,RatePanel, OopsPanel;
	public bool isDialogOpen;
	[SerializeField]
	private Animator ExitAnim;
	public bool isExtraBall;
	[SerializeField]
	private Text ExtraBallText;
	public bool isConflict;

	/// <summary>
	/// Latch that stops Update's target scan once either the win panel or the failure panel has
	/// started, so the win sequence cannot run twice.
	/// </summary>
	private bool isLevelFinished;
	public bool isExtraBallEnable;
	public bool isBombEnble;
	public bool isTouchEnable;

	/// <summary>
	/// Awake runs before any Start, so these defaults are in place before other objects' Start
	/// methods run.
	/// </summary>
	void Awake(){
		isTouchEnable = true;
		isBombEnble = false;
		isExtraBallEnable = false;
	}

	void Start()
	{
		// Sprite index 0 means sound is on and index 1 means it is off. GameSoundOnOff uses the
		// same mapping.
		if (PlayerPrefs.GetInt ("IsSoundOn") == 1) {
			soundOnOff.image.sprite = soundButtonSprite [0];
		} else {
			soundOnOff.image.sprite = soundButtonSprite [1];
		}
		isLevelFinished = false;
		isConflict = false;
		isExtraBall = false;
		isDialogOpen = false;
		// timeScale carries over between scene loads, and SlideInExitDialog can leave it at 0, so
		// it is reset here.
		Time.timeScale = 1;
		totalThrow = 7;
		// Only the first instance that starts is kept in the static field.
		if(instance == null){
			instance = this;
		}
		if (TargetBox == null) {
			TargetBox = GameObject.FindGameObjectsWithTag("Target");
		}
	}
	
	void Update()
	{
		// From level 11 onward the extra-ball hint appears once isExtraBall is set. CountThrowBall
		// and CLastBallThrow hide it again.
		if (PlayerPrefs.GetInt ("Level") > 10 && isExtraBall) {
			ExtraBallText.gameObject.SetActive (true);
		}

		if(TargetBox != null && !isLevelFinished){
			// finish starts as true and is cleared by any live target that is not a death box, so
			// an empty or all-null array counts as finished.
			bool finish = true;
			for (int i = 0; i < TargetBox.Length; i++) {
				if (TargetBox [i] != null) {
					BoxScript boxScript = TargetBox [i].GetComponent (typeof(BoxScript)) as BoxScript;
					if (!boxScript.IsDeathBox ()) {
						finish = false;
					}

				}
			}
			if (finish) {
				isLevelFinished = true;
				// StartCoroutine runs SlideInPausePanel synchronously up to its first yield, and
				// that part already writes ResultText before the level-115 check below runs.
				StartCoroutine (SlideInPausePanel ());
				// Level 115 is treated as the last level, so there is no next button. This comes
				// after the panel has written its own result text, so it is not overwritten.
				if (PlayerPrefs.GetInt ("Level") == 115) {
					btnNextOrRestart.gameObject.SetActive (false);
					ResultText.text = "All Level Completed";
				}

				Debug.Log ("====================Level Completed=====================");
			}
		}
	}
	/// <summary>
	/// Refreshs the level.
	/// </summary>
	public void RefreshLevel(){
		// Reloads the current scene. An interstitial is shown first only when the pause panel is
		// hidden, which means the refresh came during play. Any exception is logged and passed to
		// ShowToast.
		try{
		Debug.Log ("Call Refresh : ");
		Time.timeScale = 1;
		MusicController.instance.PlayButtonSound ();
				if(Pausepanel.activeInHierarchy){
		
			Application.LoadLevel (Application.loadedLevel);
				}else{
				InterstitialAdForNextLevel.instance.ShowInterstitial ();
					Application.LoadLevel (Application.loadedLevel);
					} 
				}catch(Exception ex){
			Debug.Log("Error : "+ex.Message);
			ShowToast.instance.ToAndroidClipBoard("Ex : "+ex.Message);
		}

	}

	/// <summary>
	/// Restarts the level.
	/// </summary>
	public void RestartLevel(){
		
		// Unlike RefreshLevel, this does not reset timeScale or play the button sound.
		Application.LoadLevel (Application.loadedLevel);
	}

	/// <summary>
	/// Backs to menu screen.
	/// </summary>
	public void BackToMenuScreen(){
		Time.timeScale = 1;
		MusicController.instance.PlayButtonSound ();
		Application.LoadLevel ("MainScreen 2");
	}

	/// <summary>
	/// Opens the exit dialog.
	/// </summary>
	public void OpenExitDialog(){
		// Set at once, and cleared only after SlideOutExitDialog has finished its wait.
		isDialogOpen = true;
		MusicController.instance.PlayButtonSound ();
		StartCoroutine (SlideInExitDialog ());
	}

	/// <summary>
	/// Closes the exit dialog.
	/// </summary>
	public void CloseExitDialog(){
		MusicController.instance.PlayButtonSound ();
		StartCoroutine (SlideOutExitDialog ());
	}
	private IEnumerator SlideInExitDialog()
	{
		// Clearing this flag also marks the dialog as open. The check after the wait reads it to
		// see whether the dialog was closed in the meantime.
		isTouchEnable = false;
		BgPanel.SetActive (true);
		BgPanel.GetComponent<Animator> ().Play ("FadeIn");
		ExitAnim.Play ("SlideIn");
		// The wait uses real seconds because timeScale is set to 0 only after the slide-in
		// finishes; the dialog animates first and then freezes play, unless it was closed meanwhile.
		yield return StartCoroutine (CoroutineUtil.WaitForRealSecond (1f));

		if (!isTouchEnable)
			Time.timeScale = 0;

	}

	private IEnumerator SlideOutExitDialog()
	{
		// Setting this first lets a SlideInExitDialog that is still waiting see the close and
		// leave timeScale at 1.
		isTouchEnable = true;
		Time.timeScale = 1;
		ExitAnim.Play ("SlideOut");
		BgPanel.GetComponent<Animator> ().Play ("FadeOut");
		yield return StartCoroutine (CoroutineUtil.WaitForRealSecond (1f));
		// The background panel is switched off only after its fade-out has had one second to play.
		BgPanel.SetActive (false);
		isDialogOpen = false;

	}

	public void CountThrowBall(int index)
	{
		// The hint disappears on the first throw after it appears, and only for levels above 10.
		if (PlayerPrefs.GetInt ("Level") > 10 && ExtraBallText != null  && ExtraBallText.gameObject.activeInHierarchy) {
			ExtraBallText.gameObject.SetActive (false);
		}
		// index must be inside TotalBall, or an exception is thrown.
		TotalBall [index].gameObject.SetActive (false);

	}

	public void CheckLevelCompletedForExtraBall(GameObject nextBall){
	}

	/// <summary>
	/// Called after the final ball. If every remaining target is down it does nothing and leaves
	/// the win to Update. If one target is still standing, the failure panel is shown.
	/// </summary>
	public void CLastBallThrow(){
		if (ExtraBallText != null  && ExtraBallText.gameObject.activeInHierarchy) {
			ExtraBallText.gameObject.SetActive (false);
		}
		bool isInActiveTarget = true;
		// As in Update, destroyed targets are skipped and count as finished.
		foreach (var item in TargetBox) {
			if (item == null)
				continue;
			BoxScript boxScript = item.GetComponent (typeof(BoxScript)) as BoxScript;
			if (!boxScript.IsDeathBox()) {
				isInActiveTarget = false;
			}
		}

		if (!isInActiveTarget) {
			btnNextOrRestart.gameObject.SetActive (false);
			// The refresh button takes over the screen position of the hidden next/restart button.
			btnRefresh.gameObject.GetComponent<RectTransform> ().position = btnNextOrRestart.gameObject.GetComponent<RectTransform> ().position;
			PanelText.text = "Try again";
			MusicController.instance.PlayLevelLoseMusic ();
			StartCoroutine (LevelFailed());
			StartCoroutine (PlayButtonAnimForLevelFailed ());
		}
	}



	IEnumerator  LevelFailed(){
		isTouchEnable = false;
		// The bomb count comes from PlayerPrefs: 0 shows "No Bomb available" and 2 shows "2 Bomb
		// available".
		if (PlayerPrefs.GetInt ("Bomb") == 0) {
			ResultText.text = "No Bomb available";
		} else {
			ResultText.text = PlayerPrefs.GetInt ("Bomb")+" Bomb available";
		}
		// Latching here stops Update from declaring a win if a target falls after the failure
		// panel has opened.
		isLevelFinished = true;
		Pausepanel.SetActive (true);
		BgPanel.SetActive (true);
		// The same Pausepanel shows the failure layout: ratings are hidden and the oops panel is
		// shown.
		RatePanel.SetActive (false);
		OopsPanel.SetActive (true);
		Pausepanel.GetComponent<Animator>().Play ("SlideIn");
		BgPanel.GetComponent<Animator> ().Play ("FadeIn");
		yield return StartCoroutine (CoroutineUtil.WaitForRealSecond (1f));

		InterstitialAdForNextLevel.instance.ShowInterstitial ();

	}



	IEnumerator  SlideInPausePanel(){

		isTouchEnable = false;
		Debug.Log ("SlideInPausePanel Level : " + PlayerPrefs.GetInt ("Level"));
		isLevelFinished = true;
		ResultText.text = "Level  " + PlayerPrefs.GetInt("Level") + "  Completed";
		// OpenLevel only ever rises. With OpenLevel 12, finishing level 5 leaves it at 12.
		if (PlayerPrefs.GetInt ("OpenLevel") < PlayerPrefs.GetInt ("Level")) {
			PlayerPrefs.SetInt ("OpenLevel", PlayerPrefs.GetInt ("Level"));
		}
		// The next button stays disabled until the star animation and its final wait are over.
		btnNextOrRestart.interactable = false;
		Debug.Log ("totalThrow : " + totalThrow);
		Pausepanel.SetActive (true);
		BgPanel.SetActive (true);
		BgPanel.GetComponent<Animator> ().Play ("FadeIn");
		Pausepanel.GetComponent<Animator>().Play ("SlideIn");
		MusicController.instance.PlayLevelCompletedMusic ();
		int Rate=0;
		// With totalThrow 4 the rating is 3, with 2 it is 2, and with 1 or 0 it is 1.
		if (totalThrow >= 3) {
			Rate = 3;
		} else if (totalThrow == 2) {
			Rate = 2;
		} else {
			Rate = 1;
		}
		// The best rating is stored under the level number as text; level 7, for example, uses key
		// "7". It is only overwritten by a higher rating.
		if (PlayerPrefs.HasKey ("" + PlayerPrefs.GetInt ("Level"))) {
			if (PlayerPrefs.GetInt ("" + PlayerPrefs.GetInt ("Level")) < Rate) {
				PlayerPrefs.SetInt ("" + PlayerPrefs.GetInt ("Level"), Rate);
			}
		} else {
			PlayerPrefs.SetInt ("" + PlayerPrefs.GetInt ("Level"), Rate);
		}
		yield return StartCoroutine (CoroutineUtil.WaitForRealSecond (1f));

		// The stars zoom in one after another, 0.1 s apart, and a one-second pause follows.
		if (totalThrow >= 3) {
			Rate1.Play ("ZoomOut");
			yield return StartCoroutine (CoroutineUtil.WaitForRealSecond (0.1f));
			Rate2.Play ("ZoomOut");
			yield return StartCoroutine (CoroutineUtil.WaitForRealSecond (0.1f));
			Rate3.Play ("ZoomOut");
				yield return StartCoroutine (CoroutineUtil.WaitForRealSecond (1f));
		} else if (totalThrow == 2) {
			Rate1.Play ("ZoomOut");
			yield return StartCoroutine (CoroutineUtil.WaitForRealSecond (0.1f));
			Rate2.Play ("ZoomOut");
				yield return StartCoroutine (CoroutineUtil.WaitForRealSecond (1f));
		} else {
			Rate1.Play ("ZoomOut");
				yield return StartCoroutine (CoroutineUtil.WaitForRealSecond (1f));
		}
		Debug.Log ("Rate is : " + Rate);
		btnNextOrRestart.interactable = true;
		InterstitialAdForNextLevel.instance.ShowInterstitial ();
		StartCoroutine (PlayButtonAnim ());
	}

	/// <summary>
	/// Increments Level and loads the matching scene. Level 14 becomes 15, and "DemoScene 15" is
	/// loaded.
	/// </summary>
	public void NextLevel()
	{

		try{
		MusicController.instance.PlayButtonSound ();
		int tempLevel = PlayerPrefs.GetInt("Level") + 1;
		PlayerPrefs.SetInt("Level",tempLevel);
		Application.LoadLevel("DemoScene " + tempLevel);
		}catch(Exception ex){
			ShowToast.instance.ToAndroidClipBoard("Ex : "+ex.Message);
		}
	}

	/// <summary>
	/// Same step as NextLevel, without the button sound or the exception handling.
	/// </summary>
	public void CloseAdAndMoveToNextLevel()
	{
		int tempLevel = PlayerPrefs.GetInt("Level") + 1;
		PlayerPrefs.SetInt("Level",tempLevel);
		Application.LoadLevel("DemoScene " +tempLevel);
	}

	/// <summary>
	/// Each pass fades the buttons in, waits one second, fades them out, waits one second, then
	/// starts a new copy of itself. The pulse repeats every two seconds until the scene changes.
	/// </summary>
	IEnumerator PlayButtonAnimForLevelFailed()
	{
		btnMenuAnim.Play ("NextFadeIn");
		btnRestartAnim.Play ("NextFadeIn");
		btnVideo.Play ("NextFadeIn");
		yield return StartCoroutine(CoroutineUtil.WaitForRealSecond(1f));
		btnMenuAnim.Play ("NextFadeOut");
		btnRestartAnim.Play ("NextFadeOut");
		btnVideo.Play ("NextFadeOut");
		yield return StartCoroutine(CoroutineUtil.WaitForRealSecond(1f));

		StartCoroutine (PlayButtonAnimForLevelFailed ());

	}

	IEnumerator PlayButtonAnim()
	{
		btnNextAnim.Play ("NextFadeIn");
		btnMenuAnim.Play ("NextFadeIn");
		btnRestartAnim.Play ("NextFadeIn");
		yield return StartCoroutine(CoroutineUtil.WaitForRealSecond(1f));
		btnNextAnim.Play ("NextFadeOut");
		btnMenuAnim.Play ("NextFadeOut");
		btnRestartAnim.Play ("NextFadeOut");
		yield return StartCoroutine(CoroutineUtil.WaitForRealSecond(1f));

		StartCoroutine (PlayButtonAnim ());

	}

	[SerializeField]
	private Sprite[] soundButtonSprite;
	[SerializeField]
	private Button soundOnOff;

	/// <summary>
	/// Flips IsSoundOn between 1 and 0 and swaps the sprite using the same index mapping as Start.
	/// </summary>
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
}
