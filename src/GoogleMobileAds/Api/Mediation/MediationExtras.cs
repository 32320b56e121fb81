using System.Collections.Generic;

using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api.Mediation
{
    /// <summary>
    /// Service to support additional parameters that are not part of the ad request.
    /// </summary>
    public abstract class MediationExtras
    {
        /// <summary>
        /// The constructor is protected, so only subclasses create instances.
        /// </summary>
        protected MediationExtras()
        {
        }

        /// <summary>
        /// Gets the extras.
        /// </summary>
        /// <value>The extras.</value>
        public Dictionary<string, string> Extras
        {
            get;
            // Only subclasses can assign Extras; until one does, it is null.
            protected set;
        }

        /// <summary>
        /// Gets the class name of the Android mediation extras builder.
        /// </summary>
        /// <value>The name of the android mediation extra builder class.</value>
        public abstract string AndroidMediationExtraBuilderClassName
        {
            // Each subclass names one builder class per platform, so a single extras type serves
            // both Android and iOS.
            get;
        }

        /// <summary>
        /// Gets the class name of the iOS mediation extras builder.
        /// </summary>
        /// <value>The name of the iOS mediation extra builder class.</value>
        public abstract string IOSMediationExtraBuilderClassName
        {
            get;
        }
    }
}
