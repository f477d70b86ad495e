/*
 * Singleton that drives banner and interstitial ads and the AppC Gamers leaderboard. Awake builds
 * the AppCCloud client and activates the leaderboard, and Start then loads the interstitial and
 * the banners. The interstitial state is updated by showIntersticial and hideIntersticial and by
 * the nend load and show events. The AdMob path instead records closing in a separate flag.
 */
using System;
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using NendUnityPlugin.AD;
using NendUnityPlugin.Common;

/// <summary>
/// Chooses nend for Japanese localization and AdMob otherwise, and rechecks GARNETORCommon on every
/// call. Load, show and hide must therefore see the same localization result.
/// </summary>
public class MNZADManager: MonoBehaviour
{
	/// <summary>
	/// Order of use in the shown code: LOADING on a nend load, READY after a load event or hide,
	/// OPENING on show, and SHOW once nend reports the ad shown.
	/// </summary>
	public enum INTERSTICIAL_STATE
	{
		LOADING = 0,
		READY,
		OPENING,
		SHOW
	};

	/// <summary>
	/// Scene objects assigned in the inspector, expected to carry a NendAdBanner. They are read
	/// only on the Japanese path.
	/// </summary>
	public GameObject NedBannerHeader;
	public GameObject NedBannerFooter;

	/// <summary>
	/// Starts as LOADING, the zero value, until a handler or call changes it.
	/// </summary>
	private INTERSTICIAL_STATE m_IntersticialState;

	// Nend
	private NendAdBanner m_scriptNendBannerHeader;
	private NendAdBanner m_scriptNendBannerFooter;

	// APP.C
	private AppCCloud m_AppCCloud;

	// AddMob
	private InterstitialAd m_InterstitialAdMob;
	private BannerView m_TopBannerViewAdMob;
	private BannerView m_BottomBannerViewAdMob;
	/// <summary>
	/// Set true by HandleAdClosedAdmob and reset to false for every newly loaded AdMob
	/// interstitial.
	/// </summary>
	private bool m_bAdMobIntersticialClosed;

	protected static MNZADManager instance;
	public static MNZADManager Instance
	{
		get 
		{
			// The instance is looked up lazily once. If no object is in the scene, an error is
			// logged and null is returned.
			if (instance == null) 
			{ 
				instance = (MNZADManager)FindObjectOfType(typeof(MNZADManager));
				if (instance == null)
				{
					Debug.LogError("MNZADManager Instance Error");
				}
			}
			return instance;
		}
	}

	void Awake()
	{
		Debug.Log ("init appc");

		// Start() is called last in the fluent chain, after the media key and both APIs are
		// configured.
		m_AppCCloud = new AppCCloud ()
			.SetMK_iOS (Common.APPC_MEDIA_KEY)
			.On (AppCCloud.API.Gamers)
			.On (AppCCloud.API.Notification)
			.Start ();

		Debug.Log ("start appc leadersboard");
		// setLeaderBoard writes to this same board id, so the two literals must stay equal.
		int[] boardIDlist = { 1670 };
		m_AppCCloud.Gamers.setActiveLeaderBoards ( boardIDlist );
		Debug.Log ("start appc leadersboard finish");
	}

	// Use this for initialization
	void Start () 
	{
		// Runs in Start, after Awake has built the AppC client.
		loadIntersticial ();
		loadBanner ();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	void OnDestroy()
	{
		if (GARNETORCommon.Instance.LOCALIZATION_JAPANESE()) 
		{
		}
		else
		{
			// These objects only exist if loadBanner and loadIntersticial ran on the AdMob path.
			m_TopBannerViewAdMob.Destroy ();
			m_BottomBannerViewAdMob.Destroy ();
			m_InterstitialAdMob.Destroy ();
		}
	}

	public void init()
	{
	}

	// -------------------------------------------------------

	public void loadBanner()
	{
		if (GARNETORCommon.Instance.LOCALIZATION_JAPANESE()) 
		{
			// The nend banners already exist in the scene, so only their components are fetched.
			// showBanner and hideBanner depend on this step.
			m_scriptNendBannerHeader = NedBannerHeader.GetComponent<NendAdBanner> ();
			m_scriptNendBannerFooter = NedBannerFooter.GetComponent<NendAdBanner> ();
		}
		else
		{
			m_TopBannerViewAdMob = new BannerView("YOUR_ADMOB_TOP_BANNER_UNIT_ID", AdSize.Banner, AdPosition.Top);
			// Each banner is loaded with its own request.
			AdRequest requestTop = new AdRequest.Builder().Build();
			m_TopBannerViewAdMob.LoadAd(requestTop);

			m_BottomBannerViewAdMob = new BannerView("YOUR_ADMOB_BOTTOM_BANNER_UNIT_ID", AdSize.Banner, AdPosition.Bottom);
			AdRequest requestBottom = new AdRequest.Builder().Build();
			m_BottomBannerViewAdMob.LoadAd(requestBottom);
		}
	}

	public void showBanner()
	{
		if (GARNETORCommon.Instance.LOCALIZATION_JAPANESE()) 
		{
			// Banners are resumed before being shown, and hideBanner reverses this by hiding
			// before pausing.
			m_scriptNendBannerHeader.Resume ();
			m_scriptNendBannerFooter.Resume ();

			m_scriptNendBannerHeader.Show ();
			m_scriptNendBannerFooter.Show ();
		}
		else
		{
			m_TopBannerViewAdMob.Show();
			m_BottomBannerViewAdMob.Show();
		}
	}

	public void hideBanner()
	{
		if (GARNETORCommon.Instance.LOCALIZATION_JAPANESE()) 
		{
			m_scriptNendBannerHeader.Hide ();
			m_scriptNendBannerFooter.Hide ();

			m_scriptNendBannerHeader.Pause ();
			m_scriptNendBannerFooter.Pause ();
		}
		else
		{
			m_TopBannerViewAdMob.Hide();
			m_BottomBannerViewAdMob.Hide();
		}
	}

	public void loadIntersticial()
	{
		if (GARNETORCommon.Instance.LOCALIZATION_JAPANESE()) 
		{
			NendAdInterstitial.Instance.Load(Common.AD_NEND_API_KEY, Common.AD_NEND_SPOT_ID);

			// Only the nend path resets the state to LOADING. The AdMob path leaves it unchanged.
			m_IntersticialState = INTERSTICIAL_STATE.LOADING;
			NendAdInterstitial.Instance.AdLoaded += this.OnFinishLoadInterstitialAd;
			NendAdInterstitial.Instance.AdShown += this.OnShowInterstitialAd;
			NendAdInterstitial.Instance.AdClicked += this.OnClickInterstitialAd;
		}
		else
		{
			// The previous AdMob interstitial is destroyed before a new one replaces it, whether or
			// not its AdClosed has fired.
			if (m_InterstitialAdMob != null)
			{
				m_InterstitialAdMob.Destroy();
			}

			m_InterstitialAdMob = new InterstitialAd(Common.AD_ADMOB_INTERSTITIAL_UNIT_ID);
			AdRequest request = new AdRequest.Builder().Build();
			m_InterstitialAdMob.LoadAd(request);

			// The handler is attached to the new object, so each interstitial object gets one
			// subscription.
			m_InterstitialAdMob.AdClosed += this.HandleAdClosedAdmob;

			// Marks the new object as not yet closed.
			m_bAdMobIntersticialClosed = false;
		}
	}

	public void showIntersticial()
	{
		// OPENING is set before the SDK check, so on AdMob with no loaded ad the state stays
		// OPENING and nothing is shown.
		m_IntersticialState = INTERSTICIAL_STATE.OPENING;
		if (GARNETORCommon.Instance.LOCALIZATION_JAPANESE()) 
		{
			NendAdInterstitial.Instance.Show();
		}
		else
		{
			if (m_InterstitialAdMob.IsLoaded())
			{
				m_InterstitialAdMob.Show();
			}
		}
	}

	public void hideIntersticial()
	{
		m_IntersticialState = INTERSTICIAL_STATE.READY;
		if (GARNETORCommon.Instance.LOCALIZATION_JAPANESE()) 
		{
			NendAdInterstitial.Instance.Dismiss();
		}
		else
		{
			// On AdMob, hiding does not dismiss anything. It loads a replacement, which destroys
			// the current interstitial.
			loadIntersticial ();
		}
	}

	public INTERSTICIAL_STATE getIntersticialState()
	{
		return m_IntersticialState;
	}

	public void OnFinishLoadInterstitialAd(object sender, NendAdInterstitialLoadEventArgs args)
	{
		// nend load event: the interstitial can now be shown.
		m_IntersticialState = INTERSTICIAL_STATE.READY;
	}

	public void OnClickInterstitialAd(object sender, NendAdInterstitialClickEventArgs args)
	{
	}

	public void OnShowInterstitialAd(object sender, NendAdInterstitialShowEventArgs args)
	{
		// nend show event: the ad is on screen.
		m_IntersticialState = INTERSTICIAL_STATE.SHOW;
	}

	private void HandleAdClosedAdmob(object sender, EventArgs e)
	{
		m_bAdMobIntersticialClosed = true;
	}

	public void showGamers()
	{
		m_AppCCloud.Gamers.OpenGamersView ();
	}

	public void setLeaderBoard(int score)
	{
		// Posts the score to the board activated in Awake.
		m_AppCCloud.Gamers.SetLeaderBoard (1670, score);
		Debug.Log ("MNZADManager::setLeaderBoard " + score);

	}

	public void incPlayCount()
	{
		m_AppCCloud.Gamers.IncPlayCount ();
	}
}
