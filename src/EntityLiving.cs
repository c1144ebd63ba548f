/*
 * An entity that can carry one rider. SetRidden and ResetRidden set and clear the rider, and
 * CanBeRidden is true only when riding is allowed and nobody is on it. While ridden, its own
 * movement stops and its box is rebuilt around pos.
 */
using UnityEngine;

public class EntityLiving : Entity
{
	public int entityID;
	public float ridingSpeedHorizontal = 3f;
	public float ridingSpeedForward = 8f;
	public float ridingSpeedBack = 3f;
	public float ridingJumpSpeed = 10f;
	public float fallDamageReduceRatio = 0.5f;
	public bool canBeRidden = true;
	private S_EssePlayer rider;

	public bool CanBeRidden()
	{
		return canBeRidden && rider == null;
	}

	public void SetRidden(S_EssePlayer player)
	{
		rider = player;
	}

	public void ResetRidden()
	{
		rider = null;
	}

	/// <summary>While ridden, the rider sets pos; the box only follows it.</summary>
	public override void MoveEntity(float x, float y, float z)
	{
		if (rider == null)
		{
			base.MoveEntity(x, y, z);
			return;
		}
		// Velocity and push are cleared so they cannot build up while ridden, then the box is
		// rebuilt from pos and Height.
		velocity = pushVelocity = Vector3.zero;
		aabb.MinY = pos.y;
		aabb.MaxY = pos.y + Height;
		RefreshAABB();
	}
}
