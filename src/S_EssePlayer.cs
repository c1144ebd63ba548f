/*
 * Runs the player entity: health, armor, hunger, oxygen, mounting, movement, death and revival.
 * Damage enters through OnDamage. It filters hits by cooldown, first fall, the hunger floor and
 * post-revive invisibility, then scales the amount. It then updates both the fractional realHealth
 * and the whole-number health that drives IsDead and the status UI. UpdateInternal ticks oxygen
 * while in water, animates the death or revive rotation, ends invisibility and opens portals.
 * Movement and other actions call OnActionComplete, which charges hunger from a per-action table.
 * Gem and ad revives both end in ReviveCallBack and then OnRecoveryAll.
 */
using System;
using UnityEngine.Serialization;
using UnityEngine;

public class S_EssePlayer : Entity
{
	/// <summary>
	/// Denominator of entity-hit scaling. Armor plus ice defense is capped at 20, so at least 5/25
	/// of an entity hit still lands.
	/// </summary>
	private const float MAX_ARMOR_VALUE = 25f;
	/// <summary>
	/// Movement multiplier that SpeedReduce returns while the held item's state asks for slowed
	/// movement.
	/// </summary>
	private const float DRAW_SPEED_REDUCE = 0.1f;
	/// <summary>
	/// Minimum time, on TimeManager's clock, between two accepted hits of any damage type.
	/// </summary>
	private const float DAMAGE_COOL_TIME = 1f;
	/// <summary>
	/// Time after a paid revive during which entity hits are ignored, measured from
	/// reviveStartTime.
	/// </summary>
	private const float INVISIBLE_TIME = 5f;

	[FormerlySerializedAs("uiPlayerStatus")]
	public NewUIPlayerStatus manStatus;
	public HandHolder handHolder;
	[FormerlySerializedAs("armorManager")]
	public cytarenClass_ArmorMgr armorMgr;
	[FormerlySerializedAs("trCamera")]
	public Transform camTransform;
	public SkillManager skillManager;
	[FormerlySerializedAs("mainTransform")]
	public Transform mainTr;
	/// <summary>
	/// Whole-number health: the ceiling of realHealth, clamped to 0..maxHealth. IsDead,
	/// IsFullHealth and the status UI read this value.
	/// </summary>
	private int health;
	/// <summary>
	/// Fractional health that damage and recovery change. For example, a realHealth of 19.2 shows
	/// as a health of 20.
	/// </summary>
	private float realHealth;
	[FormerlySerializedAs("hungerController")]
	public cytarenClass_HungerHolder hungerMgr;
	public int maxDefense;
	private int defense;
	/// <summary>
	/// While submerged, each oxygenTickTimer tick lowers this by one. Once it reaches zero, each
	/// tick deals 1 drown damage instead.
	/// </summary>
	private int oxygen;
	private Regulator oxygenTickTimer;
	/// <summary>
	/// True while in water. It tracks entry and exit so the timer reset, oxygen refill and swim
	/// sound happen once per change, not every update.
	/// </summary>
	private bool isDrowned;
	public int currentBiomeID;
	public bool isDoubleJumped;
	/// <summary>
	/// Time of the last accepted hit of any type, used for the shared cooldown.
	/// </summary>
	private float lastDamageTime;
	/// <summary>
	/// Time of the last entity hit, read by IsInHurtState.
	/// </summary>
	private float lastEnemyDamageTime;
	[HideInInspector]
	public bool isRiding;
	[HideInInspector]
	public EntityLiving ridingEntity;
	public Animation cameraAnimation;
	[FormerlySerializedAs("buffController")]
	public EntityPlayerBuffController buffMgr;
	/// <summary>
	/// Latches after a portal opens, so standing on the block does not reopen it every update. It
	/// clears when the player stands on a non-portal block.
	/// </summary>
	private bool isOnPortal;
	private Quaternion deadRotation;
	private bool isInRevive;
	private bool isInvisible;
	private float reviveStartTime;
	public bool forbidPortal;
	/// <summary>
	/// Static count used to price gem revives at DeadNumber * 2. It is reset to 1 in Start, so the
	/// first revive costs 2 and each revive adds 2.
	/// </summary>
	public static int DeadNumber;
	public int baseDamage = 1;
	public int maxHealth = 20;
	/// <summary>
	/// While true, the next fall hit is absorbed. It clears on ground contact or after absorbing
	/// one fall, and it is set again on revive and respawn.
	/// </summary>
	private bool firstFall = true;
	public PlayerFlyState flyState = PlayerFlyState.nofly;
	/// <summary>
	/// Four 70-degree tilts. On death, one is picked at random as the pose UpdateInternal turns the
	/// body toward.
	/// </summary>
	private Quaternion[] deadRotationList = new Quaternion[]
	{
		Quaternion.Euler(-70f, 0f, 0f),
		Quaternion.Euler(70f, 0f, 0f),
		Quaternion.Euler(0f, 0f, -70f),
		Quaternion.Euler(0f, 0f, 70f)
	};

	/// <summary>
	/// Hunger cost per PlayerAction, indexed by the enum's integer value, so the enum order must
	/// line up with this array. OnActionComplete multiplies the entry by a count or distance.
	/// </summary>
	private static float[] actionExhuastion = new float[] { 0.01f, 0.015f, 0.2f, 0.025f, 0.3f, 0.3f, 0.3f, 3f };

	/// <summary>
	/// Sets full health and defense and builds the skill and buff managers from this player's
	/// status UI. It then pushes the starting values to that UI.
	/// </summary>
	protected override void AwakeInternal()
	{
		base.AwakeInternal();
		health = maxHealth;
		realHealth = health;
		defense = maxDefense;
		oxygenTickTimer = new Regulator(1f);
		isDrowned = false;
		isRiding = false;
		skillManager = new SkillManager(manStatus);
		skillManager.Init();
		buffMgr = new EntityPlayerBuffController(this);
		manStatus.SetHealthLevel(health);
		manStatus.SetDefenseLevel(defense);
		flyState = PlayerFlyState.nofly;
	}

	/// <summary>
	/// Reverses Mount. It gives an upward kick and restores the player's own box height. It lowers
	/// the rig by the Height/3 that Mount added and frees the ridden entity before dropping the
	/// reference.
	/// </summary>
	public void Dismount()
	{
		if (isRiding)
		{
			velocity.y += 3f;
			ResetAABB();
			mainTr.localPosition -= Vector3.up * Height / 3f;
			isRiding = false;
			ridingEntity.ResetRidden();
			ridingEntity = null;
			MonoInstance<GameSceneController>.instance.uiPlaying.SetMountButton(NewUIPlaying.MountState.Summon);
		}
	}

	/// <summary>
	/// Returns a point 3 units behind the player's facing direction, one unit above the terrain
	/// height there. Map lookups use world coordinates, so the floored local position is shifted by
	/// centerAxis.
	/// </summary>
	public Vector3 GetBackPositionForSummoning()
	{
		Vector3 forward = handHolder.transform.forward;
		// Flattening stops looking up or down from shortening the 3-unit step back.
		forward.y = 0f;
		Vector3 backPos = pos - forward.normalized * 3f;
		World world = MonoInstance<World>.instance;
		backPos.y = world.cytarenVib_Map.GetHeight(MathHelper.FastFloor(backPos.x) + world.centerAxis.x, MathHelper.FastFloor(backPos.z) + world.centerAxis.z) + 1;
		return backPos;
	}

	public float GetDamage()
	{
		return baseDamage + handHolder.state.GetAdditionDamage();
	}

	private void GetFreeCoin(RiseSdk.AdEventType result, int rewardId, string tag)	//광고를 보고 새 목숨을 받음(보석을 쓰는 것대신 광고를 볼 경우)
	{
		if (result == RiseSdk.AdEventType.Completed)
		{
			// Only reward id 1, the id PlayAD requests, grants a revive.
			if (rewardId == 1)
			{
                OnReviveByAd();
			}

			Debug.LogError("success: free coin " + rewardId);
		}
		else
		{
			Debug.LogError("fail: free coin " + rewardId);
		}
	}

	/// <summary>
	/// Uses the mount's jump speed while riding. Both cases are scaled by the skill bonus.
	/// </summary>
	public float GetJumpSpeed()
	{
		if (!isRiding)
		{
			return jumpSpeed * skillManager.JumpSpeedUp;
		}
		return ridingEntity.ridingJumpSpeed * skillManager.JumpSpeedUp;
	}

	public float GetRealHealth()
	{
		return realHealth;
	}

	public Quaternion GetRotation()
	{
		return camTransform.localRotation;
	}

	/// <summary>
	/// Refuses with a message when the mount's favorability is too low. Otherwise it moves the
	/// player box onto the mount and unions the two boxes so they move and collide as one. It also
	/// raises the rig by Height/3, which Dismount later subtracts.
	/// </summary>
	public void Mount(EntityLiving entity, bool checkSpace = true)
	{
		if (entity != null && !isRiding && entity.CanBeRidden())
		{
			if (!MonoInstance<World>.instance.tamedEntityManager.IsFavorabilityEnough(entity.entityID))
			{
				MonoInstance<GameSceneController>.instance.uiMessage.ShowErrorMessage(GlobalStringManager.dict["error_no_enough_favor"]);
			}
			else
			{
				Vector3 offset = entity.aabb.getPos() - aabb.getPos();
				// Entity id 29 is seated an extra 10 units higher than other mounts.
				if (entity.entityID == 29)
				{
					offset.y += Height / 4f + 10f;
				}
				else
				{
					offset.y += Height / 4f;
				}
				if (checkSpace)
				{
					AABB testBox = aabb.copy();
					testBox.Offset(offset);
					testBox.Union(entity.aabb);
				}
				aabb.Offset(offset);
				aabb.Union(entity.aabb);
				mainTr.localPosition += Vector3.up * Height / 3f;
				isRiding = true;
				ridingEntity = entity;
				entity.SetRidden(this);
				MonoInstance<GameSceneController>.instance.uiPlaying.SetMountButton(NewUIPlaying.MountState.Dismount);
			}
		}
	}

	/// <summary>
	/// Zeroes horizontal movement while the playing UI is hidden. It also dismounts by force once
	/// the mount's favorability runs out mid-ride.
	/// </summary>
	public override void MoveEntity(float x, float y, float z)
	{
		if (!MonoInstance<GameSceneController>.instance.uiPlaying.gameObject.active)
		{
			velocity.x = 0f;
			velocity.z = 0f;
			x = 0f;
			z = 0f;
		}
		if (isRiding && !MonoInstance<World>.instance.tamedEntityManager.IsFavorabilityEnough(ridingEntity.entityID))
		{
			MonoInstance<GameSceneController>.instance.uiMessage.ShowErrorMessage(GlobalStringManager.dict["error_no_enough_favor"]);
			Dismount();
			velocity.x = 0f;
			velocity.z = 0f;
			x = 0f;
			z = 0f;
		}
		// A zero deltaTime makes a dead player take no push displacement, though explicit movement
		// still passes through.
		float deltaTime = Time.deltaTime;
		if (IsDead)
		{
			deltaTime = 0f;
		}
		// Push velocity is turned into this update's displacement. UpdateInternal clears
		// pushVelocity, so a push lasts one update unless it is reapplied.
		float moveX = x + pushVelocity.x * deltaTime;
		float moveY = y + pushVelocity.y * deltaTime;
		float moveZ = z + pushVelocity.z * deltaTime;
		base.MoveEntity(moveX, moveY, moveZ);
		PushEntity(moveX, moveY, moveZ);
		// Hunger is charged by horizontal input distance only, not push or vertical motion. For
		// example, x=3 and z=4 cost 5 times the Move or Swing rate.
		float distance = Mathf.Sqrt(x * x + z * z);
		if (isInWater)
		{
			OnActionComplete(PlayerAction.Swing, distance);
		}
		else
		{
			OnActionComplete(PlayerAction.Move, distance);
		}
		// The mount is snapped to the player's next position and loses favorability in proportion
		// to the distance travelled.
		if (isRiding)
		{
			ridingEntity.pos = nextPosition;
			MonoInstance<World>.instance.tamedEntityManager.DecreaseFavorability(ridingEntity.entityID, distance);
		}
	}

	/// <summary>
	/// times scales the per-action rate, so callers pass counts or distances. Dig and Attack also
	/// wear down the held tool.
	/// </summary>
	public void OnActionComplete(PlayerAction playerAction, float times = 1f)
	{
		hungerMgr.AddFoodExhuastion(actionExhuastion[(int)playerAction] * times * skillManager.HungerExhuastionReduce);
		if (playerAction == PlayerAction.Dig || playerAction == PlayerAction.Attack)
		{
			handHolder.ReduceToolDurability();
		}
	}

	public override void OnDamage(DamageType damageType, float amount)
	{
		if (IsDead)
		{
			return;
		}
		// One fall hit before the first ground contact, or after a revive or respawn, deals no
		// damage.
		if (firstFall && damageType == DamageType.Fall)
		{
			firstFall = false;
			return;
		}
		// This cooldown applies to every damage type, including drown and hunger ticks, so a hit
		// inside the window is dropped rather than delayed.
		if (MonoInstance<TimeManager>.instance.time - lastDamageTime < DAMAGE_COOL_TIME)
		{
			return;
		}
		// Hunger alone cannot kill. A hunger hit that would bring realHealth to 0 or below is
		// dropped entirely.
		if (damageType == DamageType.Hunger && realHealth <= amount)
		{
			return;
		}
		// Reached when 0 < realHealth - amount < 1. The hit lands, and health rounds up to 1.
		if (damageType == DamageType.Hunger && realHealth - amount < 1f)
		{
			Platform.FlurryDeath(DamageType.Hunger);
		}
		// Falls while riding get both the mount's and the skill's reduction. Falls on foot get
		// only the skill's reduction.
		if (isRiding && damageType == DamageType.Fall && ridingEntity != null)
		{
			amount *= ridingEntity.fallDamageReduceRatio * skillManager.FallDamageReduce;
		}
		else if (damageType == DamageType.Fall)
		{
			amount *= skillManager.FallDamageReduce;
		}
		// Entity hits are ignored while invisible and otherwise scaled by armor. For example, 15
		// armor with no ice defense turns 20 damage into (25-15)/25*20 = 8. Only entity hits wear
		// down armor.
		if (damageType == DamageType.Entity)
		{
			if (isInvisible)
			{
				return;
			}
			amount = Mathf.Max((MAX_ARMOR_VALUE - Mathf.Min(20f, armorMgr.GetTotalArmorDefense() + buffMgr.IceDefense)) / MAX_ARMOR_VALUE * amount, 0f);
			armorMgr.ReduceDurability();
			lastEnemyDamageTime = MonoInstance<TimeManager>.instance.time;
		}
		MonoInstance<GameSceneController>.instance.uiGainMagic.PlayHurtAnim();
		OnActionComplete(PlayerAction.Hurt, 1f);
		// realHealth floors at 0, and health is its ceiling, so 0.3 left still counts as alive.
		realHealth = Mathf.Max(realHealth - amount, 0f);
		health = Mathf.Clamp(Mathf.CeilToInt(realHealth), 0, maxHealth);
		lastDamageTime = MonoInstance<TimeManager>.instance.time;
		cameraAnimation.Play("screenShake");
		// In the tutorial, health can reach 0 without OnDie running, though IsDead then reads
		// true.
		if (!MonoInstance<World>.instance.isTutorial && health <= 0)
		{
			Platform.FlurryDeath(damageType);
			OnDie();
		}
		else
		{
			MonoInstance<AudioManager>.instance.PlayPlayerHitAudio();
		}
		manStatus.SetHealthLevel(health);
	}

	/// <summary>
	/// Shows the revive screen, interrupts the held item's action and picks the tilt that
	/// UpdateInternal turns the body toward.
	/// </summary>
	private void OnDie()
	{
		MonoInstance<AudioManager>.instance.PlayPlayerDeathAudio();
		MonoInstance<GameSceneController>.instance.ShowRevive();
		handHolder.state.InterruptCurrentAction();
		deadRotation = deadRotationList[UnityEngine.Random.Range(0, deadRotationList.Length)];
	}

	/// <summary>
	/// Pairs with the subscription made in Start.
	/// </summary>
	private void OnDisable()
	{
		RiseSdkListener.OnRewardAdEvent -= GetFreeCoin;
	}

	protected override void OnJumpDown()
	{
		MonoInstance<AudioManager>.instance.PlayJumpDownAudio();
		isDoubleJumped = false;
	}

	/// <summary>
	/// Does nothing at full health. Otherwise it heals fractionally and caps at maxHealth; for
	/// example, 18.5 + 3 gives 20.
	/// </summary>
	public void OnRecovery(float amount)
	{
		if (health < maxHealth)
		{
			realHealth = Mathf.Min(realHealth + amount, maxHealth);
			health = Mathf.Clamp(Mathf.CeilToInt(realHealth), 0, maxHealth);
			manStatus.SetHealthLevel(health);
		}
	}

	/// <summary>
	/// Refills health, hunger, oxygen and magic. Restarting the oxygen timer gives a full tick
	/// before the next oxygen loss.
	/// </summary>
	public void OnRecoveryAll()
	{
		realHealth = maxHealth;
		health = maxHealth;
		health = Mathf.Clamp(Mathf.CeilToInt(realHealth), 0, maxHealth);
		manStatus.SetHealthLevel(health);
		hungerMgr.OnRecoveryAll();
		oxygen = skillManager.MaxOxygenLevel;
		oxygenTickTimer.Reset();
		manStatus.SetOxygen(oxygen);
		skillManager.RecoveryMagic(skillManager.maxMagic);
	}

	/// <summary>
	/// Free respawn. Unlike ReviveCallBack, it leaves DeadNumber unchanged, grants no invisibility
	/// and sets the rotation upright at once.
	/// </summary>
	public void OnRespawn()
	{
		Platform.FlurryRevive(1);
		OnRecoveryAll();
		MonoInstance<GameSceneController>.instance.HideRevive();
		firstFall = true;
		transform.rotation = Quaternion.identity;
	}

	/// <summary>
	/// Asks the player to confirm spending DeadNumber * 2 gems. ReviveCallBack runs only if the
	/// purchase goes through.
	/// </summary>
	public void OnRevive()
	{
		MonoInstance<GameSceneController>.instance.uiPurchaseComfirmation.Show(GlobalStringManager.dict["purchase_revive"], DeadNumber * 2, MoneyType.Gem, ReviveCallBack, JumpType.Revive);
	}

	public void OnReviveByAd()
	{
		ReviveCallBack();
	}

	public void OnStartDie()
	{
		deadRotation = deadRotationList[UnityEngine.Random.Range(0, deadRotationList.Length)];
	}

    /// <summary>
    /// Requests reward id 1. The result comes back later through GetFreeCoin.
    /// </summary>
    public void PlayAD()
    {
        RiseSdk.Instance.ShowRewardAd(1);
        HomeKey.handAd = true;
    }

	/// <summary>
	/// Restores the vertical extent to the player's own height from pos, undoing the union with a
	/// mount box.
	/// </summary>
	public void ResetAABB()
	{
		aabb.MinY = pos.y;
		aabb.MaxY = pos.y + Height;
		RefreshAABB();
	}

	/// <summary>
	/// realHealth takes the value as given; only the displayed health is clamped to 0..maxHealth.
	/// </summary>
	public void ResetHealth(float health)
	{
		realHealth = health;
		this.health = Mathf.Clamp(Mathf.CeilToInt(realHealth), 0, maxHealth);
		manStatus.SetHealthLevel(this.health);
	}

	/// <summary>
	/// While forbidPortal stays true, UpdateInternal opens no portal.
	/// </summary>
	public void ResetOnPortalState()
	{
		forbidPortal = true;
	}

	/// <summary>
	/// Starts the revive window: a 3-second upright turn and 5 seconds of immunity to entity hits,
	/// both timed from reviveStartTime.
	/// </summary>
	private void ReviveCallBack()
	{
		DeadNumber++;
		Platform.FlurryRevive(0);
		OnRecoveryAll();
		MonoInstance<GameSceneController>.instance.HideRevive();
		firstFall = true;
		isInRevive = true;
		isInvisible = true;
		reviveStartTime = MonoInstance<TimeManager>.instance.time;
	}

	public void SetRotation(Quaternion rotation)
	{
		camTransform.localRotation = rotation;
	}

	/// <summary>
	/// dir is input relative to the camera: x moves along the camera's right and z along its
	/// forward, both flattened to the ground plane. Riding uses separate forward and backward
	/// speeds picked by the sign of z.
	/// </summary>
	public void SetVelocityByInput(Vector3 dir, Transform cameraTransform)
	{
		dir.Normalize();
		float speedX = dir.x;
		float speedZ = dir.z;
		if (isRiding)
		{
			speedX *= ridingEntity.ridingSpeedHorizontal;
			speedZ *= dir.z > 0f ? ridingEntity.ridingSpeedForward : ridingEntity.ridingSpeedBack;
		}
		else
		{
			speedX *= moveSpeed;
			speedZ *= moveSpeed;
		}
		Vector3 right = cameraTransform.right;
		right.y = 0f;
		right.Normalize();
		right = right.normalized * speedX * SpeedReduce;
		Vector3 forward = cameraTransform.forward;
		forward.y = 0f;
		forward.Normalize();
		forward = forward.normalized * speedZ * SpeedReduce;
		forward += right;
		velocity.x = forward.x;
		velocity.z = forward.z;
		// Flying multiplies horizontal speed by 5.
		if (flyState == PlayerFlyState.fly)
		{
			velocity.x = forward.x * 5f;
			velocity.z = forward.z * 5f;
		}
	}

	/// <summary>
	/// Removing the handler before adding it keeps GetFreeCoin registered only once.
	/// </summary>
	private void Start()
	{
		DeadNumber = 1;
		RiseSdkListener.OnRewardAdEvent -= GetFreeCoin;
		RiseSdkListener.OnRewardAdEvent += GetFreeCoin;
	}

	/// <summary>
	/// A far-past enemy hit time makes IsInHurtState start false.
	/// </summary>
	protected override void StartInternal()
	{
		isInAir = false;
		oxygen = skillManager.MaxOxygenLevel;
		manStatus.SetOxygen(oxygen);
		lastEnemyDamageTime = -100f;
	}

	public void StopMove()
	{
		velocity.x = velocity.z = 0f;
	}

	protected override void UpdateInternal()
	{
		if (IsDead)
		{
			// The dead body eases toward its chosen tilt, and the upright revive turn is skipped
			// while dead.
			transform.rotation = Quaternion.Slerp(transform.rotation, deadRotation, Time.deltaTime * 4f);
		}
		else if (isInRevive)
		{
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.identity, Time.deltaTime * 6f);
			if (MonoInstance<TimeManager>.instance.time - reviveStartTime > 3f)
			{
				isInRevive = false;
			}
		}
		// Invisibility is checked on its own, so it outlasts the 3-second revive turn by 2
		// seconds.
		if (isInvisible && MonoInstance<TimeManager>.instance.time - reviveStartTime > INVISIBLE_TIME)
		{
			isInvisible = false;
		}
		if (firstFall && isGrounded)
		{
			firstFall = false;
		}
		pushVelocity = Vector3.zero;
		lastPosition = pos;
		if (isInWater && !isDrowned)
		{
			isDrowned = true;
			oxygenTickTimer.Reset();
			MonoInstance<AudioManager>.instance.PlaySwimSound();
		}
		else if (!isInWater && isDrowned)
		{
			isDrowned = false;
			oxygenTickTimer.Reset();
			oxygen = skillManager.MaxOxygenLevel;
			manStatus.SetOxygen(oxygen);
			MonoInstance<AudioManager>.instance.StopSwimSound();
		}
		// Each timer tick costs one oxygen. At zero, each tick requests 1 drown damage, which the
		// damage cooldown can still drop.
		if (isDrowned && oxygenTickTimer.IsReady(Time.deltaTime))
		{
			if (oxygen > 0)
			{
				oxygen--;
				manStatus.SetOxygen(oxygen);
			}
			else
			{
				OnDamage(DamageType.Drown, 1f);
			}
		}
		World world = MonoInstance<World>.instance;
		// pos is truncated to block coordinates and then shifted into the map's world space by
		// centerAxis.
		Vector3i blockPos = (Vector3i)pos;
		blockPos.x += world.centerAxis.x;
		blockPos.z += world.centerAxis.z;
		if (!IsDead && world.cytarenVib_Map.IsBlockExist(blockPos.x, blockPos.y, blockPos.z))
		{
			currentBiomeID = world.cytarenVib_Map.GetBiomeAt(blockPos.x, blockPos.z);
			MonoInstance<GameSceneController>.instance.uiPlaying.txtBiome.text = Biome.biomeList[currentBiomeID].name;
			BlockType blockType = world.cytarenVib_Map.GetBlockType(blockPos.x, blockPos.y, blockPos.z);
			// A portal opens on a PortalSpace block, or on a Portal block whose metadata is above
			// 0.
			if (blockType == BlockType.PortalSpace || (blockType == BlockType.Portal && world.cytarenVib_Map.GetBlockMetaData(blockPos.x, blockPos.y, blockPos.z) > 0))
			{
				if (!isOnPortal && !forbidPortal)
				{
					world.portalController.OpenPortal(blockPos);
					isOnPortal = true;
				}
			}
			else
			{
				isOnPortal = false;
			}
		}
		skillManager.UpdateTimer(Time.deltaTime);
		buffMgr.Update();
		MonoInstance<GameSceneController>.instance.uiPlaying.RefreshMagicButton();
	}

	public bool IsDead
	{
		get { return health <= 0; }
	}

	public bool IsFullHealth
	{
		get { return health >= maxHealth; }
	}

	/// <summary>
	/// True within 10 seconds of the last entity hit.
	/// </summary>
	public bool IsInHurtState
	{
		get { return MonoInstance<TimeManager>.instance.time - lastEnemyDamageTime < 10f; }
	}

	/// <summary>
	/// Water takes priority: half speed, raised by the swim skill. The draw slowdown applies only
	/// on land.
	/// </summary>
	private float SpeedReduce
	{
		get
		{
			if (isInWater || isOnWater)
			{
				return 0.5f * skillManager.SwimSpeedUp;
			}
			if (handHolder.state.NeedReduceSpeed())
			{
				return DRAW_SPEED_REDUCE;
			}
			return 1f;
		}
	}
}
