/*
 * Adds each frame's deltaTime to time, so time counts seconds of Update calls.
 */
using UnityEngine;

public class TimeManager : MonoInstance<TimeManager>
{
	public float time;

	private void Update()
	{
		time += Time.deltaTime;
	}
}
