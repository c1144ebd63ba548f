/*
 * Shows the achievement list. The first Show creates one entry row per achievement from the
 * prefab. Every Show then refreshes the rows from GlobalData.achievementManager and replays the
 * scroll reset and scale animation. Row i stands for achievementArray[i], and Achieve relies on
 * that to find and complete the achievement behind a tapped row.
 */
using UnityEngine.Serialization;
using UnityEngine;

public class S_MenuAccomplish : NewUIBase
{
	/// <summary>
	/// Finds the row by reference. A row not in the list does nothing. Only a completable
	/// achievement plays the sound, completes, is reported with its level and has its row redrawn.
	/// </summary>
	public void Achieve(UIAchievementEntry entry)
	{
		if (GlobalData.achievementManager != null)
		{
			for (int i = 0; i < uiAchievementEntrys.Length; i++)
			{
				if (uiAchievementEntrys[i] == entry)
				{
					Achievement achievement = GlobalData.achievementManager.achievementArray[i];
					if (achievement.CheckComplete())
					{
						MonoInstance<ButtonSoundController>.instance.Play();
						achievement.OnComplete();
						Platform.FlurryAchievement(i, achievement.Level);
						uiAchievementEntrys[i].SetAchievement(achievement);
					}
					break;
				}
			}
		}
	}

	private void InstanceItems()
	{
		// If the manager is still null, hasInited stays false, so the next Show tries again.
		if (!hasInited)
		{
			if (GlobalData.achievementManager != null)
			{
				AchievementManager manager = GlobalData.achievementManager;
				uiAchievementEntrys = new UIAchievementEntry[manager.achievementArray.Length];
				for (int i = 0; i < uiAchievementEntrys.Length; i++)
				{
					GameObject itemObject = NGUITools.AddChild(menuScrollView.gameObject, achievementEntryPrefab);
					// Each row is set accomplishListOffset below the one before it, counting from
					// listFirstPos.
					itemObject.transform.localPosition = listFirstPos.localPosition + new Vector3(0, accomplishListOffset * i, 0);
					UIAchievementEntry entry = itemObject.GetComponent<UIAchievementEntry>();
					entry.uiAchievement = this;
					uiAchievementEntrys[i] = entry;
				}

				hasInited = true;
			}
		}
	}

	/// <summary>
	/// Depends on InstanceItems having built the rows first, which Show ensures by calling it
	/// before this method.
	/// </summary>
	private void RefreshAchievement()
	{
		if (GlobalData.achievementManager != null)
		{
			for (int i = 0; i < uiAchievementEntrys.Length; i++)
			{
				uiAchievementEntrys[i].SetAchievement(GlobalData.achievementManager.achievementArray[i]);
			}
		}
	}

	public override void Show()
	{
		InstanceItems();
		base.Show();
		RefreshAchievement();

		menuScrollView.ResetPosition();
		scaleTweener.ResetToBeginning();
		scaleTweener.PlayForward();
	}

	[FormerlySerializedAs("scrollView")]
	public UIScrollView menuScrollView;
	public Transform listFirstPos;
	public Transform listSecondPos;
	[FormerlySerializedAs("listOffset")]
	public float accomplishListOffset;
	public GameObject achievementEntryPrefab;
	public TweenScale scaleTweener;
	private UIAchievementEntry[] uiAchievementEntrys;

	private bool hasInited;
}
