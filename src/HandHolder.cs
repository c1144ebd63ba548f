using UnityEngine;

public class HandHolder : MonoBehaviour
{
	// The held item (an id of the Item_Drawing table, 0 for the bare hand) and its durability.
	public int itemId;
	public int durability;
	public HandHolderState state;

	private void Awake()
	{
		state = new HandHolderState(this);
	}

	/// <summary>A held tool wears by 1; at 0 it breaks and the hand is empty.</summary>
	public void ReduceToolDurability()
	{
		if (ItemFileReader.items[itemId].durability > 0 && --durability <= 0)
		{
			itemId = 0;
			durability = 0;
		}
	}
}

public class HandHolderState
{
	protected HandHolder handHolder;

	public HandHolderState(HandHolder handHolder)
	{
		this.handHolder = handHolder;
	}

	public virtual bool NeedReduceSpeed()
	{
		return false;
	}

	public float GetAdditionDamage()
	{
		return ItemFileReader.items[handHolder.itemId].damage;
	}

	public virtual void InterruptCurrentAction()
	{
	}
}

public class HoldBowState : HandHolderState
{
	public static float[] arrowDamage;
	public static float[] arrowSpeed;
	public bool isDrawing;

	public HoldBowState(HandHolder handHolder) : base(handHolder)
	{
	}

	public static void InitializeArrow(float[] damage, float[] speed)
	{
		arrowDamage = damage;
		arrowSpeed = speed;
	}

	public override bool NeedReduceSpeed()
	{
		return isDrawing;
	}

	public override void InterruptCurrentAction()
	{
		isDrawing = false;
	}
}
