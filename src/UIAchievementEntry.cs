/*
 * Fills one achievement row and hands clicks to its S_MenuAccomplish; the claim button is enabled
 * only while CheckComplete is true.
 */
using UnityEngine;

public class UIAchievementEntry : MonoBehaviour
{
	public S_MenuAccomplish uiAchievement;
	public UILabel txtName;
	public UILabel txtProgress;
	public UILabel txtLevel;
	public UIButton btClaim;

	public void SetAchievement(Achievement achievement)
	{
		txtName.text = achievement.name;
		// Past the last target the index is clamped, so level 5 with three targets shows
		// targets[2].
		txtProgress.text = achievement.count + "/" + achievement.targets[Mathf.Clamp(achievement.Level, 0, achievement.targets.Length - 1)];
		txtLevel.text = "Lv " + achievement.Level;
		btClaim.isEnabled = achievement.CheckComplete();
	}

	private void OnClick()
	{
		uiAchievement.Achieve(this);
	}
}
