/// <summary>
/// Enums shared by the game code, plus the purchase callback delegate. BlockType values are what
/// Map stores, and Entity collision treats only Stone as solid.
/// </summary>
public enum DamageType
{
	Entity,
	Fall,
	Hunger,
	Drown,
	Cactus
}

public enum MoneyType
{
	Coin,
	Gem
}

public enum JumpType
{
	Revive
}

public enum PlayerFlyState
{
	nofly,
	fly
}

public enum BlockType
{
	Air,
	Stone,
	Water,
	Portal,
	PortalSpace
}

/// <summary>Each value is the action's index in S_EssePlayer.actionExhuastion.</summary>
public enum PlayerAction
{
	Move = 0,
	Swing = 1,
	/// <summary>
	/// The values jump from 1 to 3; they are array indexes, so changing one moves which slot it
	/// reads.
	/// </summary>
	Dig = 3,
	Attack = 4,
	Hurt = 5
}

public delegate void PurchaseCallBack();
