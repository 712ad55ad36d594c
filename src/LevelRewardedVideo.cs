/*
 * Offers a ConsoliAds rewarded video which, once watched, raises the stored "Level" by one and
 * opens LevelSelection. Enabling loads ad slot 2 when the plugins are initialized and subscribes
 * to the completion event; disabling unsubscribes. showVideo clears
 * PluginsInitialization.isRewarded, and the completion handler sets it again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelRewardedVideo : MonoBehaviour {


	public GameObject video_not_available;

	bool is_available;

	void OnEnable()
	{	
		if (PluginsInitialization.isPluginInitialized) {
			ConsoliAds.Instance.LoadRewarded (2);
		}
		ConsoliAds.onRewardedVideoAdCompletedEvent += onRewardedVideoComplete;
	}

	void OnDisable()
	{
		ConsoliAds.onRewardedVideoAdCompletedEvent -= onRewardedVideoComplete;
	}

	public void onRewardedVideoLoad()
	{
		is_available = true;
	}

	public void onRewardedVideoComplete()
	{
		// The flag lets one shown video grant only one level, even if completion is reported more
		// than once.
		if (!PluginsInitialization.isRewarded) {
			PluginsInitialization.isRewarded = true;
			PlayerPrefs.SetInt ("Level", PlayerPrefs.GetInt ("Level") + 1);
			SceneManager.LoadScene ("LevelSelection");
		}
	}

	public void onRewardedVideoFail()
	{
		is_available = false;
	}

	public void onRewardedVideoFailToShow()
	{
		video_not_available.SetActive (true);

	}

	public void showVideo()
	{
		if (PluginsInitialization.isPluginInitialized) {
			ConsoliAds.Instance.ShowRewardedVideo (2);
			PluginsInitialization.isRewarded = false;
		}
	}

	public void btnEvent()
	{
		video_not_available.SetActive (false);
	}
}
