/*
 * Drives the player's hand animations by sending messages to the "Hands" object, and checks clip
 * weights, arrow visibility and clip times. Each test starts a fresh game scene through Hands.
 */
using UnityEngine;
using Xunit;

public class AnimationTests
{
	private static PlayerAnimationController Hands()
	{
		Play.Game();
		return GameObject.Find("Hands").GetComponent<PlayerAnimationController>();
	}

	[Fact]
	public void WalkWeightMovesTowardTheSpeed()
	{
		PlayerAnimationController hands = Hands();
		hands.SetWalkSpeed(3f);
		// One SetWalkSpeed(3f) call moves the weights only part of the way: walk reads 0.1 and
		// idle 0.9, and the two add up to one.
		Assert.Equal(0.1f, hands.animRightHand["handHolderWalk"].weight, 4);
		Assert.Equal(0.9f, hands.animRightHand["handHolderIdle"].weight, 4);
	}

	[Fact]
	public void DrawShowsTheArrowsAndFollowsTheClip()
	{
		PlayerAnimationController hands = Hands();
		Play.Send("Hands", "PlayDrawAnimation");
		Assert.True(hands.arrowRenderer[0].enabled);
		Assert.Equal(new[] { 1f, 0f, 0f }, new[] { hands.animRightHand["handHolderDraw"].weight, hands.animRightHand["handHolderWalk"].weight, hands.animRightHand["handHolderIdle"].weight });
		Play.Frames(20);
		// After 20 frames the draw clip reads 0.5, checked to three decimals.
		Assert.Equal(0.5f, hands.DrawAnimationTime, 3);
		Play.Send("Hands", "StopDrawAnimation");
		// Stopping the draw hides the arrows and ends the draw clip, and both idle and walk play
		// again.
		Assert.False(hands.arrowRenderer[0].enabled || hands.animRightHand.IsPlaying("handHolderDraw"));
		Assert.True(hands.animRightHand.IsPlaying("handHolderIdle") && hands.animRightHand.IsPlaying("handHolderWalk"));
	}

	[Fact]
	public void EatFollowsTheClip()
	{
		PlayerAnimationController hands = Hands();
		Play.Send("Hands", "PlayEatAnimation");
		Assert.Equal(new[] { 1f, 0f }, new[] { hands.animRightHand["handHolderEat"].weight, hands.animRightHand["handHolderIdle"].weight });
		Play.Frames(40);
		// Eat needs 40 frames to reach the 0.5 mark that draw reaches in 20.
		Assert.Equal(0.5f, hands.EatAnimationTime, 3);
		Play.Send("Hands", "StopEatAnimation");
		Assert.False(hands.animRightHand.IsPlaying("handHolderEat"));
		Assert.True(hands.animRightHand.IsPlaying("handHolderIdle"));
	}

	[Fact]
	public void HitPlaysOnceAndFireOnTheLeftHand()
	{
		PlayerAnimationController hands = Hands();
		Play.Send("Hands", "PlayHitAnimation");
		Assert.True(hands.IsHitAnimationPlaying());
		Play.Frames(20);
		// Hit plays once and has stopped 20 frames later. Fire is checked on the left hand's
		// animation, not the right.
		Assert.False(hands.IsHitAnimationPlaying());
		Play.Send("Hands", "PlayFireAnimation");
		Assert.True(hands.animLeftHand.IsPlaying("handHolderFire"));
	}
}
