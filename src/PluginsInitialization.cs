using UnityEngine;

/// <summary>
/// Brings the ad plugin up on the splash screen; the menus read its flags.
/// </summary>
public class PluginsInitialization : MonoBehaviour {

	public static bool isPluginInitialized;
	public static bool isRewarded;
	public static bool isRemoveAds;

	// Use this for initialization
	void Start () {
		// "RemoveAds" is the key MainMenuController polls; there is no purchase here that sets it.
		isRemoveAds = PlayerPrefs.GetInt ("RemoveAds") == 1;
		isPluginInitialized = true;
	}

}
