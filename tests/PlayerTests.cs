/*
 * Runs the player in a fresh game scene. It checks landing and fall damage, armor, buffs and
 * cooldowns on damage, and death with revive by gems, ad or respawn. It also checks movement
 * speeds and food cost, riding, water and oxygen, biome and portal triggers, and tool wear and
 * recovery. Play.Game has already waited out the landing and the start cooldown. MoveTo sets a
 * position, rebuilds the box and runs two frames so that triggers at the new spot fire.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
	private static void MoveTo(S_EssePlayer player, float x, float y, float z)
	{
		player.pos = new Vector3(x, y, z);
		// The box is rebuilt after pos is set, so collisions use the new spot in the following
		// frames.
		player.ResetAABB();
		Play.Frames(2);
	}

	private static GameSceneController Scene
	{
		get { return MonoInstance<GameSceneController>.instance; }
	}

	[Fact]
	public void LandsFreeFirstThenAHighFallHurts()
	{
		S_EssePlayer player = Play.Game();
		Assert.True(player.isGrounded);
		Assert.Equal(4f, player.pos.y);
		Assert.Equal("20", player.manStatus.txtHealth.text);
		Assert.True(MonoInstance<AudioManager>.instance.jumpDownAudio.isPlaying);
		MoveTo(player, 0.5f, 10f, 0.5f);
		Play.Frames(50);
		// Dropped from height 10 onto ground at height 4, the player loses 3 health, going from 20
		// to 17.
		Assert.Equal(17f, player.GetRealHealth(), 1);
	}

	[Fact]
	public void DamageRules()
	{
		S_EssePlayer player = Play.Game();
		player.OnDamage(DamageType.Entity, 5f);
		// A hit of 5 costs only 4, taking health from 20 to 16, and the first armor piece's
		// durability reads 49.
		Assert.Equal(16f, player.GetRealHealth());
		Assert.Equal(49, player.armorMgr.durability[0]);
		Assert.True(player.cameraAnimation.IsPlaying("screenShake"));
		Assert.Equal(new Vector3(1.5f, 1.5f, 1f), Scene.uiGainMagic.transform.localScale);
		player.OnDamage(DamageType.Entity, 5f);
		// A second hit straight after changes nothing; 55 frames later a hit lands again.
		Assert.Equal(16f, player.GetRealHealth());

		// Ice adds its defense to the armor's.
		Play.Frames(55);
		player.buffMgr.level[EntityPlayerBuffController.ICE] = 2;
		player.buffMgr.timeLeft[EntityPlayerBuffController.ICE] = 10f;
		player.OnDamage(DamageType.Entity, 5f);
		// With ice at level 2, the hit of 5 costs 3.2, going from 16 to 12.8, and the health text
		// shows 13.
		Assert.Equal(12.8f, player.GetRealHealth(), 3);
		Assert.Equal("13", player.manStatus.txtHealth.text);

		player.ResetHealth(1f);
		Play.Frames(55);
		player.OnDamage(DamageType.Hunger, 1f);
		// Hunger never takes the last point: at 1 health, a hunger hit leaves 1.
		Assert.Equal(1f, player.GetRealHealth());

		player.ResetHealth(20f);
		player.skillManager.skillTree.passiveSkills[3].level = 5;
		player.OnDamage(DamageType.Fall, 4f);
		// Passive 3 at level 5 halves the fall: 4 becomes 2, so health goes from 20 to 18.
		Assert.Equal(18f, player.GetRealHealth());
	}

	[Fact]
	public void DeathOpensReviveExceptInTutorial()
	{
		S_EssePlayer player = Play.Game();
		Play.Send("Player", "OnDamage", "Entity", "100");
		Assert.True(player.IsDead);
		// uiRevive is a GameObject checked through active, while the playing UI is hidden.
		Assert.True(Scene.uiRevive.active && !Play.Shown(Scene.uiPlaying));
		Assert.True(MonoInstance<AudioManager>.instance.playerDeathAudio.isPlaying);

		player = Play.Game();
		MonoInstance<World>.instance.isTutorial = true;
		player.OnDamage(DamageType.Drown, 100f);
		Assert.True(player.IsDead);
		Assert.False(Scene.uiRevive.active);
	}

	[Fact]
	public void ReviveCostsGemsThatGrowAndOtherwiseOpensTheShop()
	{
		S_EssePlayer player = Play.Game();
		player.OnDamage(DamageType.Drown, 100f);
		GlobalData.gems = 1;
		player.OnRevive();
		// The first revive costs 2 gems. With only 1 gem, confirming opens the shop, closes the
		// confirmation and leaves the player dead.
		Assert.Equal("2", Scene.uiPurchaseComfirmation.txtPrice.text);
		Scene.uiPurchaseComfirmation.OnConfirm();
		Assert.True(player.IsDead && Play.Shown(Scene.uiInAppPurchase) && !Play.Shown(Scene.uiPurchaseComfirmation));

		GlobalData.gems = 10;
		player.hungerMgr.foodLevel = 3;
		player.OnRevive();
		Play.Send("PurchaseConfirmation", "OnConfirm");
		// With 10 gems the revive costs 2, leaving 8. Health and food refill to 20 and DeadNumber
		// becomes 2. The next revive shows a price of 4, so the price grows with each death.
		Assert.Equal(8, GlobalData.gems);
		Assert.Equal(20f, player.GetRealHealth());
		Assert.Equal(20, player.hungerMgr.foodLevel);
		Assert.Equal(2, S_EssePlayer.DeadNumber);
		Assert.True(!Scene.uiRevive.active && Play.Shown(Scene.uiPlaying));
		player.OnRevive();
		Assert.Equal("4", Scene.uiPurchaseComfirmation.txtPrice.text);

		// Enemies cannot hurt a revived player for 5 seconds.
		Play.Frames(60);
		player.OnDamage(DamageType.Entity, 5f);
		// 60 frames after the revive the hit is still blocked; after 200 more frames it lands,
		// going from 20 to 16.
		Assert.Equal(20f, player.GetRealHealth());
		Play.Frames(200);
		player.OnDamage(DamageType.Entity, 5f);
		Assert.Equal(16f, player.GetRealHealth());
	}

	[Fact]
	public void AdRevivesAndRespawnRevives()
	{
		S_EssePlayer player = Play.Game();
		player.OnDamage(DamageType.Drown, 100f);
		// PlayAD revives without paying and still raises DeadNumber to 2; a later respawn revives
		// without raising it.
		Play.Send("Player", "PlayAD");
		Assert.False(player.IsDead);
		Assert.Equal(2, S_EssePlayer.DeadNumber);
		Play.Frames(60);
		player.OnDamage(DamageType.Drown, 100f);
		player.OnRespawn();
		Assert.True(!player.IsDead && !Scene.uiRevive.active);
		Assert.Equal(2, S_EssePlayer.DeadNumber);
	}

	[Fact]
	public void MovingSpeedsAndFoodCost()
	{
		S_EssePlayer player = Play.Game();
		Transform camera = player.camTransform;
		player.SetVelocityByInput(Vector3.forward, camera);
		// Walking follows the camera's forward direction at speed 4. In 50 frames the player moves
		// from z 0.5 to 4.5 and builds 0.04 food exhaustion.
		Assert.Equal(new Vector3(0f, 0f, 4f), new Vector3(player.velocity.x, 0f, player.velocity.z));
		Play.Frames(50);
		Assert.Equal(4.5f, player.pos.z, 1);
		Assert.Equal(0.04f, player.hungerMgr.foodExhaustion, 2);

		player.flyState = PlayerFlyState.fly;
		player.SetVelocityByInput(Vector3.forward, camera);
		// Flying gives speed 20. Drawing the bow cuts walking to 0.4. After the camera turns 90
		// degrees in yaw, forward input moves along +x.
		Assert.Equal(20f, player.velocity.z);
		player.flyState = PlayerFlyState.nofly;
		player.handHolder.state = new HoldBowState(player.handHolder) { isDrawing = true };
		player.SetVelocityByInput(Vector3.forward, camera);
		Assert.Equal(0.4f, player.velocity.z, 4);
		player.handHolder.state.InterruptCurrentAction();
		camera.localRotation = Quaternion.Euler(0f, 90f, 0f);
		player.SetVelocityByInput(Vector3.forward, camera);
		Assert.Equal(4f, player.velocity.x, 4);

		// Nothing moves while the playing UI is hidden.
		Scene.uiPlaying.Hide();
		// The exhaustion is recorded so that no food cost added while the UI is hidden can go
		// unnoticed.
		float food = player.hungerMgr.foodExhaustion;
		Play.Frames(10);
		Assert.Equal(4.5f, player.pos.z, 1);
		Assert.Equal(food, player.hungerMgr.foodExhaustion);
	}

	[Fact]
	public void MountRidesOnFavorAndDismounts()
	{
		S_EssePlayer player = Play.Game();
		EntityLiving horse = GameObject.Find("Horse").GetComponent<EntityLiving>();
		TamedEntityManager tamed = MonoInstance<World>.instance.tamedEntityManager;
		// Favorability index 1 belongs to the horse; with 0 favor, mounting is refused and a
		// message is shown.
		tamed.favorability[1] = 0f;
		Play.Send("Player", "Mount", "Horse");
		Assert.False(player.isRiding);
		Assert.Equal("Not enough favor to ride", Scene.uiMessage.txtMessage.text);

		tamed.favorability[1] = 5f;
		player.Mount(horse);
		Assert.True(player.isRiding && !horse.CanBeRidden());
		Assert.Equal("Dismount", Scene.uiPlaying.txtMount.text);
		// Riding gives jump speed 10, halves a fall of 4 to 2, and moves at 8, twice the walking
		// speed.
		Assert.Equal(10f, player.GetJumpSpeed());
		player.OnDamage(DamageType.Fall, 4f);
		Assert.Equal(18f, player.GetRealHealth());
		player.SetVelocityByInput(Vector3.forward, player.camTransform);
		Assert.Equal(8f, player.velocity.z);
		Play.Frames(25);
		// Riding drains favor: 5 falls to 1 in 25 frames. The horse is kept at the player's next
		// position, and 10 frames later the rider is put down and the label reads Summon.
		Assert.Equal(1f, tamed.favorability[1], 1);
		Assert.Equal(player.nextPosition, horse.pos);
		Play.Frames(10);
		Assert.False(player.isRiding);
		Assert.Equal("Summon", Scene.uiPlaying.txtMount.text);

		tamed.favorability[1] = 5f;
		Vector3 body = player.mainTr.localPosition;
		player.Mount(horse);
		player.Dismount();
		// Dismounting restores the body's local position and frees the horse, and the box height
		// matches Height again.
		Assert.Equal(body, player.mainTr.localPosition);
		Assert.True(!player.isRiding && horse.CanBeRidden());
		Assert.Equal(player.Height, player.aabb.MaxY - player.aabb.MinY, 3);
	}

	[Fact]
	public void SummonSpotIsThreeBlocksBehindOnTheGround()
	{
		S_EssePlayer player = Play.Game();
		Vector3 back = player.GetBackPositionForSummoning();
		// From the start spot (0.5, 4, 0.5), the summon spot is 3 back along z, at -2.5, at ground
		// height 4.
		Assert.Equal(new Vector3(0.5f, 4f, -2.5f), back);
	}

	[Fact]
	public void WaterUsesOxygenThenDrownsAndLeavingRefills()
	{
		S_EssePlayer player = Play.Game();
		MoveTo(player, 4.5f, 4f, 0.5f);
		Assert.True(player.isInWater);
		Assert.True(MonoInstance<AudioManager>.instance.swimAudio.isPlaying);
		player.SetVelocityByInput(Vector3.forward, player.camTransform);
		// Swimming halves walking speed to 2.
		Assert.Equal(2f, player.velocity.z);
		player.StopMove();
		Play.Frames(50);
		Assert.Equal("9", player.manStatus.txtOxygen.text);
		Play.Frames(525);
		Assert.Equal("0", player.manStatus.txtOxygen.text);
		// Oxygen drops from 10 to 9 in 50 frames and reaches 0 after 525 more, by which time 1
		// health has gone.
		Assert.Equal(19f, player.GetRealHealth());
		MoveTo(player, 0.5f, 4f, 0.5f);
		// Two frames out of the water refill oxygen to 10 and stop the swim sound.
		Assert.Equal("10", player.manStatus.txtOxygen.text);
		Assert.False(MonoInstance<AudioManager>.instance.swimAudio.isPlaying);
	}

	[Fact]
	public void BiomeLabelAndPortalOncePerEntry()
	{
		S_EssePlayer player = Play.Game();
		Assert.Equal("Plains", Scene.uiPlaying.txtBiome.text);
		MoveTo(player, 4.5f, 4f, 2.5f);
		Assert.Equal("Desert", Scene.uiPlaying.txtBiome.text);
		PortalController portal = MonoInstance<World>.instance.portalController;
		MoveTo(player, -3.5f, 4f, 0.5f);
		Assert.True(portal.portalPanel.active);
		// Stepping onto x -3.5 opens the portal panel with portalPos.x 12.
		Assert.Equal(12, portal.portalPos.x);
		portal.portalPanel.active = false;
		// Closing the panel while still standing on the portal does not reopen it on the next
		// frame.
		Play.Frames(1);
		Assert.False(portal.portalPanel.active);
		MoveTo(player, 0.5f, 4f, 0.5f);
		player.ResetOnPortalState();
		MoveTo(player, -3.5f, 4f, 0.5f);
		Assert.False(portal.portalPanel.active);
	}

	[Fact]
	public void DamageToolWearAndRecovery()
	{
		S_EssePlayer player = Play.Game();
		// Base damage is 5, and a dig leaves the held tool at durability 59. At durability 1,
		// after an attack, damage falls to 1.
		Assert.Equal(5f, player.GetDamage());
		player.OnActionComplete(PlayerAction.Dig);
		Assert.Equal(59, player.handHolder.durability);
		player.handHolder.durability = 1;
		player.OnActionComplete(PlayerAction.Attack);
		Assert.Equal(1f, player.GetDamage());
		Assert.Equal(0.325f, player.hungerMgr.foodExhaustion, 3);

		player.ResetHealth(10f);
		player.OnRecovery(2.5f);
		// From 10 health, recovering 2.5 gives 12.5, which is shown as 13. OnRecoveryAll refills
		// health to 20 and magic to 100.
		Assert.Equal("13", player.manStatus.txtHealth.text);
		player.skillManager.magic = 0f;
		player.OnRecoveryAll();
		Assert.Equal(20f, player.GetRealHealth());
		Assert.Equal(100f, player.skillManager.magic);
	}
}
