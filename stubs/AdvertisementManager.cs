// Stand-in for the ads SDK (namespace Ads): there are no ads here. No rewarded video is ever ready;
// an interstitial is only noted (counted and printed), nothing is shown.
using UnityEngine;

namespace Ads {
	public class AdvertisementManager {
		static AdvertisementManager instance;

		public int interstitialCount;

		static AdvertisementManager() {
			Engine.ResetHooks += () => instance = null;
		}

		public static AdvertisementManager Instance {
			get {
				if(instance == null) {
					instance = new AdvertisementManager();
				}
				return instance;
			}
		}

		public bool RewardVideoReady() {
			return false;
		}

		public void ShowInterstitial() {
			interstitialCount++;
			Debug.Log("AdvertisementManager: interstitial noted, none shown (no ads here)");
		}
	}
}
