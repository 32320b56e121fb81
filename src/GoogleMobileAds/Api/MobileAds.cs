/*
 * Passes Initialize through to a platform client that is built by reflection the first time the
 * class is used. The client comes from the public static MobileAdsInstance method of
 * GoogleMobileAdsClientFactory in Assembly-CSharp. If that type or method cannot be found, the
 * static initializer throws and every later use of the class fails.
 */
using GoogleMobileAds.Api.Mediation;
using GoogleMobileAds.Common;
using System;
using System.Reflection;

namespace GoogleMobileAds.Api
{
    public class MobileAds
    {
        private static readonly IMobileAdsClient client = GetMobileAdsClient();

        public MobileAds()
        {
        }

        public static void Initialize(string appId)
        {
            client.Initialize(appId);
        }

        static GoogleMobileAds.Common.IMobileAdsClient GetMobileAdsClient()
        {
            Type sdkClientFactory = Type.GetType("GoogleMobileAds.GoogleMobileAdsClientFactory,Assembly-CSharp");
            MethodInfo mobileAdsInstanceFactory = sdkClientFactory.GetMethod("MobileAdsInstance", BindingFlags.Static | BindingFlags.Public);
            return (GoogleMobileAds.Common.IMobileAdsClient)mobileAdsInstanceFactory.Invoke(null, null);
        }
    }
}
