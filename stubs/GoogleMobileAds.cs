// Stand-in for the Google Mobile Ads plugin: an ad service on this machine. An ad loads when
// asked and says so; Show and Hide print what shows. The in-app purchase types are a billing
// stand-in: no purchase ever completes by itself.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {

	public class AdRequest {
		public class Builder {
			public Builder AddKeyword (string keyword) {
				return this;
			}

			public Builder AddExtra (string key, string value) {
				return this;
			}

			public AdRequest Build () {
				return new AdRequest ();
			}
		}
	}

	public class AdSize {
		public static AdSize SmartBanner = new AdSize ();
	}

	public enum AdPosition {
		Bottom
	}

	public class AdFailedToLoadEventArgs : EventArgs {
		public string Message;
	}

	public class Reward : EventArgs {
		public string Type;
		public double Amount;
	}

	public class BannerView {
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		AdPosition position;

		public BannerView (string adUnitId, AdSize adSize, AdPosition position) {
			this.position = position;
		}

		public void LoadAd (AdRequest request) {
			// Fires before LoadAd returns, so a handler added after the call misses it; the plugin
			// raises it when the ad arrives.
			OnAdLoaded?.Invoke (this, EventArgs.Empty);
		}

		public void Show () {
			Debug.Log ("Ad: banner shown at the " + position.ToString ().ToLowerInvariant ());
		}

		public void Hide () {
			Debug.Log ("Ad: banner hidden");
		}
	}

	public class InterstitialAd {
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		bool loaded;

		public InterstitialAd (string adUnitId) {
		}

		public void LoadAd (AdRequest request) {
			loaded = true;
			OnAdLoaded?.Invoke (this, EventArgs.Empty);
		}

		public bool IsLoaded () {
			return loaded;
		}

		public void Destroy () {
			loaded = false;
		}

		public void Show () {
			if (loaded) {
				loaded = false;
				Debug.Log ("Ad: interstitial shown");
				// Only OnAdOpening is raised; OnAdClosed, which the plugin sends when the ad is
				// dismissed, never comes here.
				OnAdOpening?.Invoke (this, EventArgs.Empty);
			}
		}
	}

	public class RewardBasedVideoAd {
		bool loaded;

		public void LoadAd (AdRequest request, string adUnitId) {
			loaded = true;
		}

		public bool IsLoaded () {
			return loaded;
		}

		public void Show () {
			if (loaded) {
				loaded = false;
				Debug.Log ("Ad: rewarded video shown");
			}
		}
	}

	public interface IInAppPurchaseResult {
		void FinishPurchase ();
	}

	public interface IDefaultInAppPurchaseProcessor {
		void ProcessCompletedInAppPurchase (IInAppPurchaseResult result);
		bool IsValidPurchase (string sku);
		string AndroidPublicKey { get; }
	}
}
