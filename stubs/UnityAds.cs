// Stand-in for Unity Ads: there is no ad network here, so a shown video is logged.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Show() => Debug.Log("Unity Ads video shown");
    }
}
