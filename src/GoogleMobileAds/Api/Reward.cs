using System;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Represents a Google AdMob Rewarded Video user reward.
	/// </summary>
	public class Reward : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="GoogleMobileAds.Api.Reward"/> class.
		/// </summary>
		public Reward()
		{
		}

		/// <summary>
		/// Gets or sets the type.
		/// </summary>
		/// <value>The type of the reward.</value>
		public string Type {
			// Type names the kind of reward that Amount counts.
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the amount.
		/// </summary>
		/// <value>The amount to reward for the reward type.</value>
		public double Amount {
			// Amount is a double, so fractional amounts are kept.
			get;
			set;
		}
	}
}
