// Stand-in for the Google Mobile Ads plug-in: the types that src/GoogleMobileAds names. No ad service
// is here, and no member of these is called.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest { }

	public class AdSize { }

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class CustomNativeEventArgs : EventArgs { }
}
