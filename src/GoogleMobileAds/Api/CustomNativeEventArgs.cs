/*
 * Event data holding a settable CustomNativeTemplateAd in nativeAd, which is null after
 * construction.
 */
using System;

using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public class CustomNativeEventArgs : EventArgs
    {
        public CustomNativeEventArgs()
        {
        }

        public CustomNativeTemplateAd nativeAd
        {
            get;
            set;
        }
    }
}
