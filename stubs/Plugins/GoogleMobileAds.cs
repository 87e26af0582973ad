// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): ads load at once (an empty ad unit id fails to load); shows print a line; an interstitial closes on a later frame.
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
		public string Message { get; set; }
	}

	public class BannerView
	{
		public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		bool m_shown;
		readonly string m_adUnitId;

		/// <summary>
		/// The size and position are ignored, while the plug-in places a banner of that size on
		/// screen.
		/// </summary>
		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			m_adUnitId = adUnitId;
		}

		/// <summary>
		/// Loading finishes inside this call, unlike the plug-in, which raises the load events
		/// later from the SDK.
		/// </summary>
		public void LoadAd(AdRequest request)
		{
			if (string.IsNullOrEmpty(m_adUnitId))
			{
				AdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "Invalid ad unit id" });
				return;
			}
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

		/// <summary>
		/// This does nothing here, while the plug-in releases the native ad.
		/// </summary>
		public void Destroy() { }
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		bool m_loaded;
		readonly string m_adUnitId;

		public InterstitialAd(string adUnitId)
		{
			m_adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			if (string.IsNullOrEmpty(m_adUnitId))
			{
				AdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "Invalid ad unit id" });
				return;
			}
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
