/*
 * Singleton base: each subclass's Awake stores itself in the static instance, so the last one
 * awakened is the one returned.
 */
using UnityEngine;

public class MonoInstance<T> : MonoBehaviour where T : MonoInstance<T>
{
	public static T instance;

	protected void Awake()
	{
		instance = (T)this;
	}
}
