/// <summary>
/// How a rewarded video ended, as AdController reports it through onRewardedVideoAd.
/// </summary>
public enum AdStatus {
	Completed
}
