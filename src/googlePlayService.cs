/*
 * Shared types for Android ad support: a dialog result enum, two event handler delegates, and an
 * ad interface covering setup, targeting, banner and interstitial control, and event subscription.
 */
using UnityEngine;

public enum AndroidDialogResult { YES, NO, RATED, REMIND, DECLINED, CLOSED }
public delegate void EventHandlerFunction ();
public delegate void DataEventHandlerFunction (CEvent e);

public interface GoogleMobileAdInterface
{
	void Init(string ad_unit_id);
	void CreateBannerAd(int gravity, int size);
 	void AddKeyword(string keyword);
 	void AddTestDevice(string deviceId);
 	void SetGender(int gender);

	// Banner Ad
    void HideAd();
    void ShowAd();
    void Refresh();
    void DestroyCurrentBanner();
			
	// Interstitial Ad
    void StartInterstitialAd();
    void LoadInterstitialAd ();
    void ShowInterstitialAd();
	
	/// <summary>
	/// The overloads take either a plain handler or a handler that receives a CEvent.
	/// </summary>
	void addEventListener(string eventName, EventHandlerFunction handler);
	void addEventListener(string eventName, DataEventHandlerFunction handler);
}
