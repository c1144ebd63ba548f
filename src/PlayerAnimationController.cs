/*
 * Drives the first-person hand animations. The right hand blends idle, walk, draw and eat states
 * by weight and plays hit by cross-fade; the left hand plays a fire clip. Awake caches the
 * right-hand states, so the Play/Stop pairs and SetWalkSpeed only change enabled flags and
 * weights.
 */
using UnityEngine;

public class PlayerAnimationController : MonoBehaviour
{
	public Animation animRightHand;
	public Animation animLeftHand;

	private const string idleAnimName = "handHolderIdle";
	private const string walkAnimName = "handHolderWalk";
	private const string hitAnimName = "handHolderHit";
	private const string drawAnimName = "handHolderDraw";
	private const string eatAnimName = "handHolderEat";

	private const string fireAnimName = "handHolderFire";

	private AnimationState animIdle;
	private AnimationState animWalk;
	private AnimationState animDraw;
	private AnimationState animEat;
	public Renderer[] arrowRenderer;
	public float DrawAnimationTime
	{
		get
		{
			// Progress of the draw state, where 0.5 means halfway through one pass.
			return animDraw.normalizedTime;
		}
	}

	public float EatAnimationTime
	{
		get
		{
			return animEat.normalizedTime;
		}
	}

	private void Awake()
	{
		animIdle = animRightHand[idleAnimName];
		animWalk = animRightHand[walkAnimName];
		animDraw = animRightHand[drawAnimName];
		animEat = animRightHand[eatAnimName];
		// Layer -1 is below the default layer 0, and higher layers take blend weight first. A
		// state left on layer 0, such as the hit state, which is not moved here, can therefore
		// override these.
		animIdle.layer = -1;
		animWalk.layer = -1;
		animIdle.enabled = true;
		animWalk.enabled = true;
		animIdle.weight = 1f;
		animDraw.layer = -1;
		animEat.layer = -1;
	}

	public bool IsHitAnimationPlaying()
	{
		return animRightHand.IsPlaying(hitAnimName);
	}

	public void PlayDrawAnimation()
	{
		for (int i = 0; i < arrowRenderer.Length; i++)
		{
			arrowRenderer[i].enabled = true;
		}
		animDraw.enabled = true;
		animDraw.weight = 1f;
		// Zeroing idle and walk leaves draw as the only weighted state among these.
		animWalk.weight = 0f;
		animIdle.weight = 0f;
	}

	public void PlayEatAnimation()
	{
		animEat.enabled = true;
		animEat.weight = 1f;
		animWalk.weight = 0f;
		animIdle.weight = 0f;
	}

	public void PlayFireAnimation()
	{
		animLeftHand.Play(fireAnimName);
	}

	public void PlayHitAnimation()
	{
		animRightHand.CrossFade(hitAnimName, 0.1f);
	}

	public void SetWalkSpeed(float speed)
	{
		float value = Mathf.Clamp01(speed);
		// Eases toward the clamped target. From a walk weight of 0, with speed 1 and a 0.02 s
		// frame, the factor 0.1 gives walk 0.1 and idle 0.9; the two weights always add up to 1.
		animWalk.weight = Mathf.Lerp(animWalk.weight, value, Time.deltaTime * 5f);
		animIdle.weight = 1f - animWalk.weight;
	}

	public void StopDrawAnimation()
	{
		for (int i = 0; i < arrowRenderer.Length; i++)
		{
			arrowRenderer[i].enabled = false;
		}
		// Stop disables the draw state, and idle and walk are re-enabled. Their weights, zeroed by
		// PlayDrawAnimation, come back on the next SetWalkSpeed call.
		animRightHand.Stop(drawAnimName);
		animIdle.enabled = true;
		animWalk.enabled = true;
	}

	public void StopEatAnimation()
	{
		animRightHand.Stop(eatAnimName);
		animIdle.enabled = true;
		animWalk.enabled = true;
	}
}
