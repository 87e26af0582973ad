// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): ads load at once; shows print a line; an interstitial closes on a later frame.
using System;
using System.Collections;
using UnityEngine;

#pragma warning disable CS0067
namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public enum AdPosition { Top }

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; }
	}

	public class BannerView
	{
		public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		bool m_shown;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

		public void LoadAd(AdRequest request)
		{
			AdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public void Show()
		{
			if (!m_shown)
				Console.WriteLine("AdMob: banner shown");
			m_shown = true;
		}

		public void Hide()
		{
			if (m_shown)
				Console.WriteLine("AdMob: banner hidden");
			m_shown = false;
		}

		public void Destroy() { }
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		bool m_loaded;

		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request)
		{
			m_loaded = true;
			AdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded()
		{
			return m_loaded;
		}

		public void Show()
		{
			m_loaded = false;
			Console.WriteLine("AdMob: interstitial shown");
			AdOpened?.Invoke(this, EventArgs.Empty);
			AdFrames.Later(() =>
			{
				AdClosing?.Invoke(this, EventArgs.Empty);
				AdClosed?.Invoke(this, EventArgs.Empty);
			});
		}

		public void Destroy() { }
	}

	class AdFrames : MonoBehaviour
	{
		static AdFrames s_host;

		public static void Later(Action action)
		{
			if (s_host == null)
				s_host = new GameObject("AdMobFrames").AddComponent<AdFrames>();
			s_host.StartCoroutine(NextFrame(action));
		}

		static IEnumerator NextFrame(Action action)
		{
			yield return null;
			action();
		}
	}
}
