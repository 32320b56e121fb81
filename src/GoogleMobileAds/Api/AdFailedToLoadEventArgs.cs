/*
 * Event data with a settable Message string, which is null after construction.
 */
using System;
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public AdFailedToLoadEventArgs()
        {
        }

        public string Message
        {
            get;
            set;
        }
    }
}
