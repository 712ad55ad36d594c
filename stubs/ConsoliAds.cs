// Stand-in for the ConsoliAds ad SDK: rewarded ads load and play with no ad network behind them.
// A shown ad ends on the next frame, when the completed event is raised.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ConsoliAds {

	public static ConsoliAds Instance = new ConsoliAds ();
	public static event Action onRewardedVideoAdCompletedEvent;

	HashSet<int> loaded = new HashSet<int> ();

	public void LoadRewarded (int index) {
		loaded.Add (index);
	}

	// Nothing happens for an ad that was never loaded.
	public void ShowRewardedVideo (int index) {
		if (loaded.Remove (index)) {
			Engine.NextFrame (() => {
				if (onRewardedVideoAdCompletedEvent != null) onRewardedVideoAdCompletedEvent ();
			});
		}
	}

	public string MoreFunURL () {
		return "https://example.com/studio/more-games";
	}

	public string RateUsURL () {
		return "https://example.com/studio/rate-us";
	}
}
