/*
 * Checks that starting the game scene loads the player data tables into static fields and the
 * skill tree. It also checks that a table with a bad value makes loading fail. Read directly, a
 * bad table returns false and the buff tables are not reached. Hit during scene start, it makes
 * the game ask to quit.
 */
using UnityEngine;
using Xunit;

public class PlayerTableTests
{
	[Fact]
	public void GameSceneLoadsThePlayerTables()
	{
		S_EssePlayer player = Play.Game();
		SkillTree tree = player.skillManager.skillTree;
		Assert.Equal(new[] { 2f, 3f, 4f, 6f }, HoldBowState.arrowDamage);
		Assert.Equal(32f, HoldBowState.arrowSpeed[3]);
		Assert.Equal(new[] { 0f, 2f, 4f, 6f, 8f, 10f }, BuffAttributes.iceDefense);
		Assert.Equal(60f, BuffAttributes.strengthDuration[5]);
		Assert.Equal("PIERCING ARROW", tree.combatSkills.routes[1][1].skillName);
		Assert.Equal("Hits one enemy,hard", tree.combatSkills.routes[0][0].description);
		Assert.Equal(30, tree.combatSkills.routes[2][2].magicCost[5]);
		Assert.Equal(new[] { 1f, 1.2f, 1.4f, 1.6f, 1.8f, 2f }, tree.passiveSkills[0].values);
		Assert.Equal(43310, player.skillManager.levelUpExperience[60]);
		Assert.Equal("10", player.manStatus.txtOxygen.text);
		// Passive 0 at level 1 uses its value 1.2, so max oxygen goes from 10 to 12. Passive 3 at
		// level 2 gives a fall damage factor of 0.8.
		tree.passiveSkills[0].level = 1;
		tree.passiveSkills[3].level = 2;
		Assert.Equal(12, player.skillManager.MaxOxygenLevel);
		Assert.Equal(0.8f, player.skillManager.FallDamageReduce);
	}

	[Fact]
	public void ABrokenTableStopsTheLoadAndQuitsTheGame()
	{
		Play.Game();
		// The buff tables are cleared first, so a null iceDefense afterwards shows that loading
		// stopped before reaching them.
		BuffAttributes.Init(null, null, null, null, null);
		Play.WithTable("Player_Arrow", "name,damage,speed\nA,x,1\nB,1,1\nC,1,1\nD,1,1\n", () => Assert.False(PlayerFileReader.SetPlayerAttribute()));
		Assert.Null(BuffAttributes.iceDefense);
		Assert.False(Application.quitRequested);
		// An experience table with a single row, met during scene start, sets quitRequested.
		Play.WithTable("Player_Experience", "level,experience\n1,100\n", () => Play.Game());
		Assert.True(Application.quitRequested);
	}
}
