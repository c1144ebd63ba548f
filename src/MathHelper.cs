/*
 * Small numeric helpers used by the world and entity code: a floor to int, an integer vector, a
 * Regulator that lets an action fire once per interval of the time it is fed, and the axis-aligned
 * box that Entity moves and tests against blocks.
 */
using System;
using UnityEngine;

public static class MathHelper
{
	public static int FastFloor(float f)
	{
		// Floors toward negative infinity, so -0.5 gives -1 where a plain int cast would give 0.
		return (int)Math.Floor(f);
	}
}

public struct Vector3i
{
	public int x;
	public int y;
	public int z;

	public Vector3i(int x, int y, int z)
	{
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public static explicit operator Vector3i(Vector3 v)
	{
		// Each axis is floored, so (-0.2, 4.9, 1.0) gives (-1, 4, 1).
		return new Vector3i(MathHelper.FastFloor(v.x), MathHelper.FastFloor(v.y), MathHelper.FastFloor(v.z));
	}
}

/// <summary>Lets something happen once per interval of the time it is fed.</summary>
public class Regulator
{
	private float interval;
	private float elapsed;

	public Regulator(float interval)
	{
		this.interval = interval;
	}

	public bool IsReady(float deltaTime)
	{
		elapsed += deltaTime;
		if (elapsed < interval)
		{
			return false;
		}
		// Subtracting keeps the leftover time; with interval 1, feeds of 0.6 give false, true (0.2
		// left), false, true (0.4 left).
		elapsed -= interval;
		return true;
	}

	public void Reset()
	{
		elapsed = 0f;
	}
}

public class AABB
{
	public float MinX;
	public float MinY;
	public float MinZ;
	public float MaxX;
	public float MaxY;
	public float MaxZ;

	/// <summary>The centre of the bottom face.</summary>
	public Vector3 getPos()
	{
		// For a box spanning x 0.2 to 0.8 with MinY 4, this gives x 0.5 and y 4; Entity copies it
		// back into pos.
		return new Vector3((MinX + MaxX) / 2f, MinY, (MinZ + MaxZ) / 2f);
	}

	public AABB copy()
	{
		// The six fields are plain floats, so the copy moves independently of the original.
		return (AABB)MemberwiseClone();
	}

	public void Offset(Vector3 offset)
	{
		MinX += offset.x;
		MaxX += offset.x;
		MinY += offset.y;
		MaxY += offset.y;
		MinZ += offset.z;
		MaxZ += offset.z;
	}

	/// <summary>
	/// Grows this box until it also encloses other.
	/// </summary>
	public void Union(AABB other)
	{
		MinX = Math.Min(MinX, other.MinX);
		MinY = Math.Min(MinY, other.MinY);
		MinZ = Math.Min(MinZ, other.MinZ);
		MaxX = Math.Max(MaxX, other.MaxX);
		MaxY = Math.Max(MaxY, other.MaxY);
		MaxZ = Math.Max(MaxZ, other.MaxZ);
	}
}
