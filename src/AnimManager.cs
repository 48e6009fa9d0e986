/*
 * Keeps a list of Animations entries in insertion order and passes play and stop calls to them.
 * Entries are found either by name or by their position in that order.
 */
using UnityEngine;
using System.Collections;

public class AnimManager {
	
	private ArrayList flist; 
	public AnimManager()
	{
		flist = new ArrayList();
	}
	
	public void Add(string aName, float aDuration, Animations.TypeAnimation aMode)
	{
		flist.Add(new Animations(aName, aDuration, aMode));			
	}
	public void play(string aName)
	{
		Animations anim = getAnimation(aName);
		if(anim != null)
			anim.play();
	}
	
	public void stop(string aName)
	{
		Animations anim = getAnimation(aName);
		if(anim != null)
			anim.stop();
	}
	
	/// <summary>
	/// The search runs in insertion order. If two entries share a name, the first one added is
	/// returned. An unknown name returns null, and play and stop then do nothing.
	/// </summary>
	public Animations getAnimation(string aName)
	{
		Animations anim = null;
		for(int i = 0; i < flist.Count; i++)
		{
			anim = (Animations)flist[i];
			if(anim.name.Equals(aName))
				return anim;
		}
		
		return null;
	}
	
	
	public Animations getAnimation(int aIndex)
	{
		return (Animations)flist[aIndex];
	}
	
	public void playAll()
	{
		for(int i = 0; i < flist.Count; i++)
		{
			Animations anim = (Animations)flist[i];
			anim.play();
		}	
	}
	
	public void stopAll()
	{
		for(int i = 0; i < flist.Count; i++)
		{
			Animations anim = (Animations)flist[i];
			anim.stop();
		}		
	}
}
