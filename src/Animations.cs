/*
 * Tracks whether a named, timed animation is playing, using Time.time. play stamps the start time.
 * isPlaying reports false once the duration has passed, unless the mode is looping.
 */
using UnityEngine;

public class Animations {
	
	public enum TypeAnimation
	{
		ta_once,
		ta_looping
	}
	
	public string name;
	public float duration;
	TypeAnimation modeAnimation;	
	private bool isPlay;
	private bool started;
	private float startedTime;

	public Animations(string aName, float aDuration, Animations.TypeAnimation aModeAnimation)
	{
		duration = aDuration;
		name = aName;
		modeAnimation = aModeAnimation;
		setIsPlaying(false);
	}
	
	/// <summary>
	/// Example: an entry started at 2.0 with duration 1.5 reports false once Time.time passes 3.5.
	/// That call also clears the start stamp, so the entry stays stopped until play is called
	/// again.
	/// </summary>
	public bool isPlaying()
	{
		bool stop = ((startedTime + duration < Time.time) && (modeAnimation != TypeAnimation.ta_looping));
		setIsPlaying(started && !stop);
		return isPlay;
	}
	
	public void play()
	{
		if(!isPlay)
			setIsPlaying(true);
	}
	
	public void stop()
	{
		setIsPlaying(false);
		startedTime = 0;
		setStarted(false);
	}
	
	private void setIsPlaying(bool aValue)
	{	
		if(!aValue && isPlay)
		{
			startedTime = 0;
			setStarted(false);
		} else if(aValue && !isPlay)
		{
			startedTime = Time.time;
			setStarted(true);
		}
		isPlay = aValue;
	}
	
	private void setStarted(bool aValue)
	{
		started = aValue;
	}
}
