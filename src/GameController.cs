using System;
using UnityEngine;

/// <summary>
/// Persistent singleton over PlayerPrefs. It also keeps the bomb wait going: while the wait flag is
/// 1, the first frame stamps the start time under "Date", and once more than timerDialogTime
/// seconds have passed since then the flag and the saved date are cleared.
/// </summary>
public class GameController : MonoBehaviour {

	public static GameController instance;
	public string CHECKRETURNLIFEDIALOGMANAGE = "CheckReturnLifeDialogManage";
	public string TIME = "Time";
	public float timerDialogTime = 600;

	void Awake () {
		MakeSingletone ();
	}

	void MakeSingletone () {
		if (instance != null) {
			Destroy (gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	void Update () {
		if (GetIntValue (CHECKRETURNLIFEDIALOGMANAGE) == 1) {
			if (!PlayerPrefs.HasKey ("FirstTimes")) {
				PlayerPrefs.SetInt ("FirstTimes", 1);
				PlayerPrefs.SetString ("Date", DateTime.Now.ToString ("o"));
			} else if ((DateTime.Now - DateTime.Parse (GetStringValue ("Date"))).TotalSeconds > timerDialogTime) {
				SetIntValue (CHECKRETURNLIFEDIALOGMANAGE, 0);
				SetFloatValue (TIME, timerDialogTime);
				PlayerPrefs.DeleteKey ("FirstTimes");
				PlayerPrefs.DeleteKey ("Date");
			}
		}
	}

	public int GetIntValue (string key) {
		return PlayerPrefs.GetInt (key);
	}

	public void SetIntValue (string key, int value) {
		PlayerPrefs.SetInt (key, value);
	}

	public string GetStringValue (string key) {
		return PlayerPrefs.GetString (key);
	}

	public void SetFloatValue (string key, float value) {
		PlayerPrefs.SetFloat (key, value);
	}
}
