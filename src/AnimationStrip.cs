/*
 * Serializable sprite animation with frames, rate and loop settings; FrameDuration is
 * 1/FramesPerSecond, so 6 gives about 0.167 s.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimationStrip
{
	public string Name = "anim";

	public int FramesPerSecond = 6;

	public int LoopToFrame;

	public int MaxLoops;

	public Sprite[] Cels;

	public float FrameDuration => 1f / (float)FramesPerSecond;
}
