/*
 * Checks the achievement screen of the main menu. Its entries are built once and reused when the
 * screen is reopened. Claiming pays gems and raises the level only for a finished achievement.
 * Both tests open the screen with SelectWorld and then EnterAccomplishment, and read the entries
 * through Entries.
 */
using UnityEngine;
using Xunit;

public class AccomplishTests
{
	private static UIAchievementEntry[] Entries(S_MainMenuController menu)
	{
		UIScrollView list = menu.menuAccomplish.menuScrollView;
		// Keeps only UIAchievementEntry components whose parent is the scroll view itself, so
		// entries placed anywhere else in the scene are skipped; the order follows GameObject.all.
		return System.Array.FindAll(GameObject.all.ConvertAll(g => g.GetComponent<UIAchievementEntry>()).ToArray(), e => e != null && e.transform.parent == list.transform);
	}

	[Fact]
	public void ShowListsEachAchievementOnceBelowTheOneBefore()
	{
		S_MainMenuController menu = Play.Menu();
		menu.SelectWorld();
		menu.EnterAccomplishment();
		UIAchievementEntry[] entries = Entries(menu);
		Assert.Equal(5, entries.Length);
		Assert.Equal(new[] { "Hunter", "0/10", "Lv 0" }, new[] { entries[1].txtName.text, entries[1].txtProgress.text, entries[1].txtLevel.text });
		Assert.Equal(-200f, entries[2].transform.localPosition.y);
		Assert.NotSame(entries[0].txtName, entries[1].txtName);
		menu.HIdeAccomplish();
		menu.EnterAccomplishment();
		// The same entry objects come back in the same order after hiding and reopening, so
		// reopening adds no second set.
		Assert.Equal(entries, Entries(menu));
	}

	[Fact]
	public void ClaimPaysOnlyACompleteAchievement()
	{
		Play.NewPlayer();
		PlayerPrefs.SetInt("Achievement0Count", 150);
		S_MainMenuController menu = Play.Menu(false);
		menu.SelectWorld();
		menu.EnterAccomplishment();
		UIAchievementEntry[] entries = Entries(menu);
		Assert.True(entries[0].btClaim.isEnabled);
		// A count of 150 is stored before the menu is built; the claim moves the first achievement
		// from level 0 to 1, pays 5 gems, and its next goal reads 150/500.
		Play.Send("Entry(Clone)", "OnClick");
		Assert.Equal(5, GlobalData.gems);
		Assert.Equal(1, PlayerPrefs.GetInt("Achievement0Level"));
		Assert.Equal(new[] { "150/500", "Lv 1" }, new[] { entries[0].txtProgress.text, entries[0].txtLevel.text });
		Assert.False(entries[0].btClaim.isEnabled);
		Assert.True(MonoInstance<ButtonSoundController>.instance.buttonAudio.isPlaying);

		// Entry 1 is unfinished (0/10) and entry 0 has just been claimed, so neither click changes
		// gems or levels.
		entries[1].gameObject.SendMessage("OnClick");
		entries[0].gameObject.SendMessage("OnClick");
		Assert.Equal(5, GlobalData.gems);
		Assert.Equal(0, GlobalData.achievementManager.achievementArray[1].Level);
		Assert.Equal("Lv 1", entries[0].txtLevel.text);
	}
}
