/*
 * Persistent audio singleton. The first instance survives scene loads, and later copies destroy
 * themselves in Awake. Nine AudioSource components on the same object are given their roles by
 * component order. Each Play method checks IsMusicOn or IsSoundOn in PlayerPrefs. If a source
 * field is still null, for example before Start has run, it fetches the components again.
 */
using UnityEngine;

public class MusicController : MonoBehaviour {

	public static MusicController instance;
	private AudioSource bgMusic,BallDrawMusic,BallRealiseMusic,BallImpactToTargetMusic,LevelCompletedMusic,ButtonSound,BonusSound,BombSound,LevelLoseSound;

	float time;
	void Awake () {
		MakeSingletone ();
	}

	void Start () {
		// Keeps the screen from dimming while the game runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Component order sets the roles: 0 background, 1 draw, 2 release, 3 impact, 4 level
		// complete, 5 button, 6 bonus, 7 bomb, 8 lose. At least nine sources are needed.
		AudioSource[] audioSource = this.GetComponents<AudioSource>();
		bgMusic = audioSource [0];
		BallDrawMusic = audioSource [1];
		BallRealiseMusic = audioSource [2];
		BallImpactToTargetMusic = audioSource [3];
		LevelCompletedMusic = audioSource [4];
		ButtonSound = audioSource [5];
		BonusSound = audioSource [6];
		BombSound = audioSource [7];
		LevelLoseSound = audioSource [8];
	}
	
	void Update () {
	}
		
		void MakeSingletone()
		{
			// A duplicate returns early so the stored instance is not replaced.
			if (instance != null)
			{
			Destroy(gameObject);
			return;
		}
			instance = this;
			DontDestroyOnLoad(gameObject);
		}

	public void PlayBackgroundSound()
		{
		// Runs only when music is enabled.
		if (PlayerPrefs.GetInt ("IsMusicOn") == 1) {
			if (bgMusic == null) {
				AudioSource[] audioSource = this.GetComponents<AudioSource> ();
				bgMusic = audioSource [0];
				BallDrawMusic = audioSource [1];
				BallRealiseMusic = audioSource [2];
				BallImpactToTargetMusic = audioSource [3];
				LevelCompletedMusic = audioSource [4];
				ButtonSound = audioSource [5];
			}
			// The isPlaying check means toggling music on while the track plays does not restart
			// it.
			if (bgMusic.isActiveAndEnabled && !bgMusic.isPlaying) {
					Debug.Log ("Bg Music Play");
					bgMusic.Play ();
				}
		}
		}

	public void OnLevelWasLoaded(){
		// Background music stops on every scene except one named exactly "MainScreen". time is
		// never assigned, so the position resets to 0.
		if (Application.loadedLevelName != "MainScreen") {
			bgMusic.time = time;
			bgMusic.Stop ();
		}
	}

	public void StopBgMusic(){
		if (bgMusic.isPlaying) {
			bgMusic.Stop ();
		}
	}

	public void PlayBallDrawMusic()
	{
		if (PlayerPrefs.GetInt ("IsSoundOn") == 1) {
			if (BallDrawMusic == null) {
				AudioSource[] audioSource = this.GetComponents<AudioSource> ();
				bgMusic = audioSource [0];
				BallDrawMusic = audioSource [1];
				BallRealiseMusic = audioSource [2];
				BallImpactToTargetMusic = audioSource [3];
				LevelCompletedMusic = audioSource [4];
				ButtonSound = audioSource [5];
			}
			BallDrawMusic.Play ();
		}
	}

	public void PlayBallImpactToTargetMusic()
	{
		if (PlayerPrefs.GetInt ("IsSoundOn") == 1) {
			if (BallDrawMusic == null) {
				AudioSource[] audioSource = this.GetComponents<AudioSource> ();
				bgMusic = audioSource [0];
				BallDrawMusic = audioSource [1];
				BallRealiseMusic = audioSource [2];
				BallImpactToTargetMusic = audioSource [3];
				LevelCompletedMusic = audioSource [4];
				ButtonSound = audioSource [5];
			}
			BallImpactToTargetMusic.Play ();
		}
	}

	public void PlayLevelCompletedMusic()
	{
		if (PlayerPrefs.GetInt ("IsSoundOn") == 1) {
			if (BallDrawMusic == null) {
				AudioSource[] audioSource = this.GetComponents<AudioSource> ();
				bgMusic = audioSource [0];
				BallDrawMusic = audioSource [1];
				BallRealiseMusic = audioSource [2];
				BallImpactToTargetMusic = audioSource [3];
				LevelCompletedMusic = audioSource [4];
				ButtonSound = audioSource [5];
			}
			LevelCompletedMusic.Play ();
		}
	}
	public void PlayLevelLoseMusic()
	{
		if (PlayerPrefs.GetInt ("IsSoundOn") == 1) {
			// The lazy lookup for this sound also fills LevelLoseSound from index 8.
			if (BallDrawMusic == null) {
				AudioSource[] audioSource = this.GetComponents<AudioSource> ();
				bgMusic = audioSource [0];
				BallDrawMusic = audioSource [1];
				BallRealiseMusic = audioSource [2];
				BallImpactToTargetMusic = audioSource [3];
				LevelCompletedMusic = audioSource [4];
				ButtonSound = audioSource [5];
				LevelLoseSound = audioSource [8];
			}
			LevelLoseSound.Play ();
		}
	}

	public void StopBallDrawMusic()
	{
		// Stops the sound without checking the setting.
		BallDrawMusic.Stop ();
	}

	public void PlayBallThowMusic()
	{
		if (PlayerPrefs.GetInt ("IsSoundOn") == 1) {
			if (BallRealiseMusic == null) {
				AudioSource[] audioSource = this.GetComponents<AudioSource> ();
				bgMusic = audioSource [0];
				BallDrawMusic = audioSource [1];
				BallRealiseMusic = audioSource [2];
				BallImpactToTargetMusic = audioSource [3];
				LevelCompletedMusic = audioSource [4];
				ButtonSound = audioSource [5];
			}
			BallRealiseMusic.Play ();
		}	
	}

	/// <summary>
	/// Button clicks on every screen play through this method.
	/// </summary>
	public void PlayButtonSound(){
		if (PlayerPrefs.GetInt ("IsSoundOn") == 1) {
			if (BallRealiseMusic == null) {
				AudioSource[] audioSource = this.GetComponents<AudioSource> ();
				bgMusic = audioSource [0];
				BallDrawMusic = audioSource [1];
				BallRealiseMusic = audioSource [2];
				BallImpactToTargetMusic = audioSource [3];
				LevelCompletedMusic = audioSource [4];
				ButtonSound = audioSource [5];
			}
			ButtonSound.Play ();
		}
	}

	public void PlayBonusSound(){
		if (PlayerPrefs.GetInt ("IsSoundOn") == 1) {
			if (BallRealiseMusic == null) {
				AudioSource[] audioSource = this.GetComponents<AudioSource> ();
				bgMusic = audioSource [0];
				BallDrawMusic = audioSource [1];
				BallRealiseMusic = audioSource [2];
				BallImpactToTargetMusic = audioSource [3];
				LevelCompletedMusic = audioSource [4];
				ButtonSound = audioSource [5];
				// The bonus lookup also fills index 6, and the bomb lookup below fills index 7.
				BonusSound = audioSource [6];
			}
			BonusSound.Play ();
		}
	}
	public void PlayBombSound(){
		if (PlayerPrefs.GetInt ("IsSoundOn") == 1) {
			if (BallRealiseMusic == null) {
				AudioSource[] audioSource = this.GetComponents<AudioSource> ();
				bgMusic = audioSource [0];
				BallDrawMusic = audioSource [1];
				BallRealiseMusic = audioSource [2];
				BallImpactToTargetMusic = audioSource [3];
				LevelCompletedMusic = audioSource [4];
				ButtonSound = audioSource [5];
				BonusSound = audioSource [6];
				BombSound = audioSource [7];
			}
			BombSound.Play ();
		}
	}

	public void StopBallThowMusic()
	{
		BallRealiseMusic.Stop ();
	}
}
