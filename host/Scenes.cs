/*
 * Builds the menu scene and the game scene in code. Each Add call creates a named GameObject under
 * a parent, sets its active flag and attaches one component, and the builder then wires the
 * references between components. Objects made with active false are panels hidden at start.
 * BuildGame also fills a 32 by 16 by 32 Map with stone, a water pool and a portal block, places a
 * horse and the player, and gives the Animation components clips that have only a length and a
 * wrap mode.
 */
using UnityEngine;

/// <summary>Builds the two scenes in code, as the editor's scene files would: objects, components, fields.</summary>
public static class Scenes
{
	public static S_MainMenuController BuildMenu()
	{
		// Clearing first keeps objects of a previous scene from surviving a rebuild.
		Engine.ClearScene();
		Add<Platform>("Platform", null);
		UIRoot root = Add<UIRoot>("UI Root", null);
		S_MainMenuController menu = Add<S_MainMenuController>("MainMenuController", null);
		menu.menuRoot = root;
		// The background AudioSource sits on the controller's own object, not on a child.
		menu.bgAudio = menu.gameObject.AddComponent<AudioSource>();
		menu.menuStaticLoading = Add<Transform>("Loading", root).gameObject;
		// The main menu starts inactive, like every panel below that is passed false.
		menu.menuMain = Add<S_MenuMain>("MainMenu", root, false);
		menu.menuMain.imgMoreGamesTip = Add<UISprite>("MoreGamesTip", menu.menuMain);
		menu.textGold = Add<UILabel>("Coins", menu.menuMain);
		menu.textGem = Add<UILabel>("Gems", menu.menuMain);
		PlayAd freeGem = Add<PlayAd>("FreeGem", menu.menuMain);
		freeGem.btShowAd = freeGem.gameObject.AddComponent<UIButton>();
		freeGem.TimeText = Add<UILabel>("Time", freeGem);
		freeGem.imgGem = Add<UISprite>("Gem", freeGem);
		freeGem.rewardGemNum = 10;
		menu.menuSelect = Add<MenuSelect>("WorldSelect", root);
		menu.menuTutorialSelect = Add<S_MenuCrouseSelect>("CourseSelect", root);
		menu.menuSettings = Add<S_MenuSettings>("Settings", root);
		menu.menuDailyReward = Add<MenuDailyReward>("DailyReward", root);
		menu.menuBuyComfirmation = Add<UIPurchaseConfirmationInMain>("PurchaseConfirmation", root, false);
		menu.menuExit = Add<UIQuit>("Exit", root, false);
		menu.menuRate = Add<MenuRate>("Rate", root, false);
		menu.menuCredit = Add<UICredit>("Credit", root, false);
		menu.menuIntro = Add<S_MenuIntro>("Intro", root, false);
		menu.menuVideoBouns = Add<UIVideoComfirmation>("VideoBonus", root, false).gameObject;
		// The shared helper makes a fresh inactive Shop under this root on each call, and
		// BuildGame uses it too.
		menu.menuInAppBuy = InAppPurchase(root);
		ButtonSoundController sound = Add<ButtonSoundController>("ButtonSound", null);
		sound.buttonAudio = sound.gameObject.AddComponent<AudioSource>();

		S_MenuAccomplish accomplish = Add<S_MenuAccomplish>("Achievements", root);
		accomplish.menuScrollView = Add<UIScrollView>("List", accomplish);
		accomplish.listFirstPos = Add<Transform>("FirstPos", accomplish.menuScrollView);
		accomplish.accomplishListOffset = -100f;
		accomplish.scaleTweener = accomplish.gameObject.AddComponent<TweenScale>();
		// The scale tween starts from half size in x and y.
		accomplish.scaleTweener.from = new Vector3(0.5f, 0.5f, 1f);
		// The prefab is an asset, not part of the screen: it waits under an inactive holder.
		UIAchievementEntry entry = Add<UIAchievementEntry>("Entry", Add<Transform>("Prefabs", null, false));
		entry.btClaim = entry.gameObject.AddComponent<UIButton>();
		entry.txtName = Add<UILabel>("Name", entry);
		entry.txtProgress = Add<UILabel>("Progress", entry);
		entry.txtLevel = Add<UILabel>("Level", entry);
		// The entry's GameObject, not the component, is stored as the prefab.
		accomplish.achievementEntryPrefab = entry.gameObject;
		menu.menuAccomplish = accomplish;
		return menu;
	}

	/// <summary>
	/// The world is 32 x 16 x 32 blocks around the origin: stone up to y 4, water on it east of the
	/// spawn, a portal to the west, Plains west of x 2 and Desert from there; a tamed horse stands
	/// beside the player.
	/// </summary>
	public static S_EssePlayer BuildGame()
	{
		Engine.ClearScene();
		// Platform is added first in both scenes.
		Add<Platform>("Platform", null);
		Add<TimeManager>("TimeManager", null);
		AudioManager audio = Add<AudioManager>("AudioManager", null);
		// Each sound gets its own child object with its own AudioSource.
		audio.playerHitAudio = Add<AudioSource>("HitAudio", audio);
		audio.playerDeathAudio = Add<AudioSource>("DeathAudio", audio);
		audio.jumpDownAudio = Add<AudioSource>("JumpDownAudio", audio);
		audio.swimAudio = Add<AudioSource>("SwimAudio", audio);

		UIRoot root = Add<UIRoot>("UI Root", null);
		GameSceneController game = Add<GameSceneController>("GameSceneController", null);
		game.uiPlaying = Add<NewUIPlaying>("Playing", root);
		game.uiPlaying.txtBiome = Add<UILabel>("Biome", game.uiPlaying);
		game.uiPlaying.txtMount = Add<UILabel>("Mount", game.uiPlaying);
		// The starting text equals the name of NewUIPlaying.MountState.Summon, which is the form
		// SetMountButton writes.
		game.uiPlaying.txtMount.text = "Summon";
		game.uiPlaying.txtMagic = Add<UILabel>("Magic", game.uiPlaying);
		NewUIPlayerStatus status = Add<NewUIPlayerStatus>("Status", root);
		status.txtHealth = Add<UILabel>("Health", status);
		status.txtDefense = Add<UILabel>("Defense", status);
		status.txtOxygen = Add<UILabel>("Oxygen", status);
		game.uiMessage = Add<NewUIMessage>("Message", root, false);
		game.uiMessage.txtMessage = Add<UILabel>("Text", game.uiMessage);
		game.uiGainMagic = Add<NewUIGainMagic>("GainMagic", root);
		game.uiGainMagic.hurtTween = game.uiGainMagic.gameObject.AddComponent<TweenScale>();
		game.uiGainMagic.hurtTween.from = new Vector3(1.5f, 1.5f, 1f);
		game.uiPurchaseComfirmation = Add<UIPurchaseConfirmation>("PurchaseConfirmation", root, false);
		game.uiPurchaseComfirmation.txtMessage = Add<UILabel>("Message", game.uiPurchaseComfirmation);
		game.uiPurchaseComfirmation.txtPrice = Add<UILabel>("Price", game.uiPurchaseComfirmation);
		game.uiInAppPurchase = InAppPurchase(root);
		game.adDisplayManager = Add<AdDisplayManager>("Ads", root);
		game.adDisplayManager.fullScreenAd = Add<Transform>("FullScreenAd", game.adDisplayManager).gameObject;
		// A bare inactive object; GameSceneController's ShowRevive and HideRevive switch it on and
		// off.
		game.uiRevive = Add<Transform>("Revive", root, false).gameObject;

		World world = Add<World>("World", null);
		// Entity.BlockAt adds centerAxis to world x and z, so world x 0 reads map column 16, and
		// the map covers world -16 to 15.
		world.centerAxis = new Vector3i(16, 0, 16);
		// 32 blocks wide, 16 high and 32 deep.
		world.cytarenVib_Map = new Map(32, 16, 32);
		for (int x = 0; x < 32; x++)
		{
			for (int z = 0; z < 32; z++)
			{
				// Map x below 18 is biome 0 (Plains in Biome.biomeList), the rest is 1 (Desert);
				// map x 18 is world x 2.
				world.cytarenVib_Map.SetBiome(x, z, x < 18 ? 0 : 1);
				// Layers y 0 to 3 are stone, so the top solid layer is y 3 and feet rest at y 4.
				for (int y = 0; y < 4; y++)
				{
					world.cytarenVib_Map.SetBlock(x, y, z, BlockType.Stone);
				}
				// Map x 20 to 22 and z 14 to 17 is world x 4 to 6 and z -2 to 1: a 3 by 4 pool,
				// one layer deep, on the stone.
				if (x >= 20 && x < 23 && z >= 14 && z < 18)
				{
					world.cytarenVib_Map.SetBlock(x, 4, z, BlockType.Water);
				}
			}
		}
		// Map (12, 4, 16) is world (-4, 4, 0), west of the spawn.
		world.cytarenVib_Map.SetBlock(12, 4, 16, BlockType.PortalSpace);
		world.portalController = Add<PortalController>("Portal", world);
		world.portalController.portalPanel = Add<Transform>("PortalPanel", root, false).gameObject;
		world.tamedEntityManager = world.gameObject.AddComponent<TamedEntityManager>();
		// The key 1 matches the entityID given to the horse below.
		world.tamedEntityManager.favorability[1] = 10f;
		EntityLiving horse = Add<EntityLiving>("Horse", null);
		horse.entityID = 1;
		// World position on the stone's top face at y 4.
		horse.pos = new Vector3(2.5f, 4f, 2.5f);

		S_EssePlayer player = Add<S_EssePlayer>("Player", null);
		world.sochoVib_Man = player;
		// Two blocks above the stone top, so the player drops onto it; Entity.MoveEntity only
		// hurts a fall of more than 3 blocks.
		player.pos = new Vector3(0.5f, 6f, 0.5f);
		player.maxDefense = 5;
		player.manStatus = status;
		player.armorMgr = player.gameObject.AddComponent<cytarenClass_ArmorMgr>();
		// Two armour pieces with defense 2 and 3, whose sum equals maxDefense 5, each with 50
		// durability.
		player.armorMgr.defense = new int[] { 2, 3 };
		player.armorMgr.durability = new int[] { 50, 50 };
		player.hungerMgr = player.gameObject.AddComponent<cytarenClass_HungerHolder>();
		player.mainTr = Add<Transform>("Body", player);
		player.camTransform = Add<Transform>("Camera", player.mainTr);
		player.cameraAnimation = player.camTransform.gameObject.AddComponent<Animation>();
		// Clip registers under this name a clip that has only a length and a wrap mode.
		Clip(player.cameraAnimation, "screenShake", 0.3f, WrapMode.Once);
		player.handHolder = Add<HandHolder>("HandHolder", player.camTransform);
		// Item id 1 of the Item_Drawing table with 60 durability, which
		// HandHolder.ReduceToolDurability counts down.
		player.handHolder.itemId = 1;
		player.handHolder.durability = 60;

		PlayerAnimationController hands = Add<PlayerAnimationController>("Hands", player.handHolder);
		hands.animRightHand = Add<Animation>("RightHand", hands);
		Clip(hands.animRightHand, "handHolderIdle", 1f, WrapMode.Loop);
		Clip(hands.animRightHand, "handHolderWalk", 0.8f, WrapMode.Loop);
		Clip(hands.animRightHand, "handHolderHit", 0.3f, WrapMode.Once);
		// ClampForever keeps the state at its end once it finishes, where Once stops it.
		Clip(hands.animRightHand, "handHolderDraw", 0.8f, WrapMode.ClampForever);
		Clip(hands.animRightHand, "handHolderEat", 1.6f, WrapMode.ClampForever);
		hands.animLeftHand = Add<Animation>("LeftHand", hands);
		Clip(hands.animLeftHand, "handHolderFire", 0.3f, WrapMode.Once);
		hands.arrowRenderer = new Renderer[] { Add<Renderer>("Arrow", hands) };
		// The arrow starts hidden.
		hands.arrowRenderer[0].enabled = false;
		return player;
	}

	private static UIInAppPurchase InAppPurchase(Component root)
	{
		UIInAppPurchase shop = Add<UIInAppPurchase>("Shop", root, false);
		shop.textCoins = Add<UILabel>("Coins", shop);
		shop.textGems = Add<UILabel>("Gems", shop);
		return shop;
	}

	private static void Clip(Animation animation, string name, float length, WrapMode wrapMode)
	{
		animation.AddClip(new AnimationClip { length = length, wrapMode = wrapMode }, name);
	}

	private static T Add<T>(string name, Component parent, bool active = true) where T : Component, new()
	{
		GameObject go = new GameObject(name);
		// A null parent makes a root object.
		go.transform.parent = parent == null ? null : parent.transform;
		go.active = active;
		// Every GameObject already has a Transform, so asking for one returns the existing
		// Transform instead of adding another.
		return typeof(T) == typeof(Transform) ? go.transform as T : go.AddComponent<T>();
	}
}
