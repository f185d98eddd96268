// The engine's part: the script in the first scene, a copy in a later one, 100 seconds, then
// the calls that the game's other scripts make.
using UnityEngine;

new GameObject().AddComponent<GoogleMobileAdsImplement>();
new GameObject().AddComponent<GoogleMobileAdsImplement>();
Time.Advance(100);
GoogleMobileAdsImplement.Instance.HideBanner();
GoogleMobileAdsImplement.Instance.ShowUnityAds();
