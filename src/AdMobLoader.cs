using UnityEngine;
using UnityEngine.UI;
using System.Linq;
#if UNITY_IOS
using GoogleMobileAds.iOS;
#endif
#if UNITY_ANDROID
using GoogleMobileAds.Android;
#endif

public class AdMobLoader : MonoBehaviour
{
    public string[] android_ad_ids;

    public string[] ios_ad_ids;

    public float[] ratio;

    private static GoogleMobileAds.Api.BannerView banner_view = null;
    private GoogleMobileAds.Api.InterstitialAd interstitial;
    private GoogleMobileAds.Api.AdRequest request;
 
    // Use this for initialization
    void Start()
    {
        if (banner_view == null)
        {
            var total = Random.Range(0f, ratio.Sum());
            string[] ids = android_ad_ids;
            
            var current = 0f;
            try {
                string ad_id = ids[0];
                for (var i = 0; i < ids.Count(); i++)
                {
                    var probability = ratio[i];
                    current += probability;
                    if (total <= current)
                    {
                        ad_id = ids[i];
                        break;
                    }
                }
                loadAd(ad_id);
            } catch (System.Exception e) {
            }
        }
        else {
            banner_view.Show();
        }
    }

   public void loadAd(string ad_id) {
        if (banner_view == null) {
            banner_view = new GoogleMobileAds.Api.BannerView(ad_id, GoogleMobileAds.Api.AdSize.Banner, GoogleMobileAds.Api.AdPosition.Bottom);
        }
        GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
        banner_view.LoadAd(request);
    }
    // Update is called once per frame
    void Update()
    {

    }
    void OnDestroy()
    {
        if (banner_view != null)
        {
            banner_view.Hide();
        }
    }
}
