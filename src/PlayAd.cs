/*
 * Puts a rewarded video ad behind a five-minute cooldown. The next allowed watch time is a static
 * field shared by every PlayAd and is saved in PlayerPrefs as an invariant-culture string. Start
 * reloads it, and each frame Update shows either the button or an mm:ss countdown. A watched
 * reward with id 1 adds gems and restarts the cooldown.
 */
using System;
using System.Globalization;
using UnityEngine;

public class PlayAd : MonoBehaviour
{
	private static DateTime lastWatchDateTime;
	private static DateTime nextWatchDateTime;
	public UIButton btShowAd;
	public UILabel TimeText;
	public UISprite imgGem;
	private static string watchVideoTimeTag = "watchVideoTime";
	private static float coolingDownTime = 300f;
	public int rewardGemNum;

	public void DisplayShowAd()
	{
		btShowAd.enabled = true;
		btShowAd.isEnabled = true;
		imgGem.enabled = true;
		TimeText.text = string.Empty;
	}

	public static string GetCoolingDownTime()
	{
		TimeSpan timeSpan = nextWatchDateTime - DateTime.Now;
		// Shows only minutes and seconds, which is enough for the 300-second cooldown. With 90
		// seconds left it prints "01:30".
		return string.Format("{0:D2}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds);
	}

	private void GetFreeGem(RiseSdk.AdEventType result, int rewardId, string tag)
	{
		if (result == RiseSdk.AdEventType.Watched)
		{
			// Id 1 is the id that ShowAd requests.
			if (rewardId == 1)
			{
				GlobalData.gems += rewardGemNum;
				SetLastWatchTime();
			}
			Debug.LogError("success: free coin " + rewardId);
		}
		else
		{
			Debug.LogError("fail: free coin " + rewardId);
		}
	}

	public void HideShowAd()
	{
		btShowAd.enabled = false;
		btShowAd.isEnabled = false;
		imgGem.enabled = false;
		TimeText.text = GetCoolingDownTime();
	}

	public static bool IsCoolingDownOver()
	{
		return DateTime.Compare(DateTime.Now, nextWatchDateTime) > 0;
	}

	private void OnDisable()
	{
		RiseSdkListener.OnRewardAdEvent -= GetFreeGem;
		nextWatchDateTime = DateTime.Parse(PlayerPrefs.GetString(watchVideoTimeTag, DateTime.Now.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
	}

	private void OnEnable()
	{
		// Removing the handler first stops a re-enabled component from subscribing twice.
		RiseSdkListener.OnRewardAdEvent -= GetFreeGem;
		RiseSdkListener.OnRewardAdEvent += GetFreeGem;
	}

	public static void SetLastWatchTime()
	{
		nextWatchDateTime = DateTime.Now.AddSeconds(coolingDownTime);
		PlayerPrefs.SetString(watchVideoTimeTag, nextWatchDateTime.ToString(CultureInfo.InvariantCulture));
	}

	public void ShowAd()
	{
		RiseSdk.Instance.ShowRewardAd(1);
		HomeKey.handAd = true;
	}

	private void Start()
	{
		// If PlayerPrefs has no entry, the default is the current time, so on first run the
		// cooldown is already over by the next frame.
		nextWatchDateTime = DateTime.Parse(PlayerPrefs.GetString(watchVideoTimeTag, DateTime.Now.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
	}

	private void Update()
	{
		if (IsCoolingDownOver())
		{
			DisplayShowAd();
		}
		else
		{
			HideShowAd();
		}
	}
}
