using UnityEngine;

/// <summary>
/// Persistent helper that puts a message on the device clipboard, so an error can be pasted and
/// reported.
/// </summary>
public class ShowToast : MonoBehaviour {

	public static ShowToast instance;

	void Awake () {
		if (instance != null) {
			Destroy (gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void ToAndroidClipBoard (string text) {
		GUIUtility.systemCopyBuffer = text;
	}
}
