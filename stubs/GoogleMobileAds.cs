// Stand-in for the ad service's request types (GoogleMobileAds.Api): plain types, only named by the
// client interfaces in src/GoogleMobileAds. No ad is ever requested or shown.
namespace GoogleMobileAds.Api {
	public class AdSize {
	}

	public class AdRequest {
	}
}
