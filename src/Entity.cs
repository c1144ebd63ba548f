using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A body in the world: its box falls under gravity and stops at the map's solid blocks. Entity keeps
/// Awake and Update for itself; subclasses use the Internal methods (S_EssePlayer has its own Start).
/// </summary>
public class Entity : MonoBehaviour
{
	private const float GRAVITY = 20f;
	private static List<Entity> entities = new List<Entity>();

	public Vector3 pos;
	public Vector3 velocity;
	public Vector3 pushVelocity;
	public Vector3 nextPosition;
	public Vector3 lastPosition;
	public AABB aabb;
	public float Height = 1.8f;
	public float width = 0.6f;
	public float moveSpeed = 4f;
	public float jumpSpeed = 8f;
	public bool isGrounded;
	public bool isInAir;
	public bool isInWater;
	public bool isOnWater;
	private bool started;
	private float fallStartY;

	private void Awake()
	{
		entities.Add(this);
		AwakeInternal();
	}

	private void Update()
	{
		if (!started)
		{
			started = true;
			StartInternal();
		}
		UpdateInternal();
		velocity.y -= GRAVITY * Time.deltaTime;
		MoveEntity(velocity.x * Time.deltaTime, velocity.y * Time.deltaTime, velocity.z * Time.deltaTime);
	}

	protected virtual void AwakeInternal()
	{
		aabb = new AABB();
		aabb.MinY = pos.y;
		aabb.MaxY = pos.y + Height;
		RefreshAABB();
	}

	protected virtual void StartInternal()
	{
	}

	protected virtual void UpdateInternal()
	{
	}

	protected virtual void OnJumpDown()
	{
	}

	public virtual void OnDamage(DamageType damageType, float amount)
	{
	}

	/// <summary>
	/// Moves the box one axis at a time; an axis that would enter a solid block stops. Landing more
	/// than 3 blocks below the highest point of the fall hurts.
	/// </summary>
	public virtual void MoveEntity(float x, float y, float z)
	{
		bool wasGrounded = isGrounded;
		if (!TryMove(new Vector3(x, 0f, 0f)))
		{
			velocity.x = 0f;
		}
		if (!TryMove(new Vector3(0f, 0f, z)))
		{
			velocity.z = 0f;
		}
		isGrounded = false;
		if (!TryMove(new Vector3(0f, y, 0f)))
		{
			if (y < 0f)
			{
				// Comes to rest on top of the block below.
				aabb.Offset(new Vector3(0f, MathHelper.FastFloor(aabb.MinY + y) + 1 - aabb.MinY, 0f));
				isGrounded = true;
			}
			velocity.y = 0f;
		}
		pos = nextPosition = aabb.getPos();
		transform.position = pos;
		isInAir = !isGrounded;
		isInWater = BlockAt(pos.y) == BlockType.Water;
		isOnWater = BlockAt(pos.y - 1f) == BlockType.Water;
		if (isGrounded && !wasGrounded)
		{
			OnJumpDown();
			if (fallStartY - pos.y > 3f)
			{
				OnDamage(DamageType.Fall, fallStartY - pos.y - 3f);
			}
		}
		if (isGrounded || pos.y > fallStartY)
		{
			fallStartY = pos.y;
		}
	}

	/// <summary>Adds the move to the push of every other entity that the box overlaps.</summary>
	protected void PushEntity(float x, float y, float z)
	{
		entities.RemoveAll(e => e == null);
		foreach (Entity e in entities)
		{
			AABB b = e.aabb;
			if (e != this && b.MinX < aabb.MaxX && b.MaxX > aabb.MinX && b.MinY < aabb.MaxY && b.MaxY > aabb.MinY && b.MinZ < aabb.MaxZ && b.MaxZ > aabb.MinZ)
			{
				e.pushVelocity += new Vector3(x, y, z);
			}
		}
	}

	public void RefreshAABB()
	{
		aabb.MinX = pos.x - width / 2f;
		aabb.MaxX = pos.x + width / 2f;
		aabb.MinZ = pos.z - width / 2f;
		aabb.MaxZ = pos.z + width / 2f;
	}

	private bool TryMove(Vector3 move)
	{
		aabb.Offset(move);
		for (int x = MathHelper.FastFloor(aabb.MinX); x <= MathHelper.FastFloor(aabb.MaxX - 0.001f); x++)
		{
			for (int y = MathHelper.FastFloor(aabb.MinY); y <= MathHelper.FastFloor(aabb.MaxY - 0.001f); y++)
			{
				for (int z = MathHelper.FastFloor(aabb.MinZ); z <= MathHelper.FastFloor(aabb.MaxZ - 0.001f); z++)
				{
					if (BlockAt(x, y, z) == BlockType.Stone)
					{
						aabb.Offset(-move);
						return false;
					}
				}
			}
		}
		return true;
	}

	private BlockType BlockAt(float y)
	{
		return BlockAt(MathHelper.FastFloor(pos.x), MathHelper.FastFloor(y), MathHelper.FastFloor(pos.z));
	}

	private BlockType BlockAt(int x, int y, int z)
	{
		World world = MonoInstance<World>.instance;
		x += world.centerAxis.x;
		z += world.centerAxis.z;
		return world.cytarenVib_Map.IsBlockExist(x, y, z) ? world.cytarenVib_Map.GetBlockType(x, y, z) : BlockType.Air;
	}
}
