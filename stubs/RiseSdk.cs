// Stand-in for the RiseSdk ad SDK: no video plays here, so a reward ad is reported as seen to the end.
using System;

public class RiseSdk
{
	public enum AdEventType
	{
		Watched,
		Completed
	}

	public static readonly RiseSdk Instance = new RiseSdk();

	public void Init()
	{
	}

	public void ShowRewardAd(int rewardId)
	{
		RiseSdkListener.Raise(AdEventType.Watched, rewardId);
		RiseSdkListener.Raise(AdEventType.Completed, rewardId);
	}
}

public static class RiseSdkListener
{
	public static event Action<RiseSdk.AdEventType, int, string> OnRewardAdEvent;

	internal static void Raise(RiseSdk.AdEventType result, int rewardId)
	{
		OnRewardAdEvent?.Invoke(result, rewardId, "reward");
	}
}
