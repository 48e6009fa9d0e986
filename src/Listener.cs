/*
 * Sets global audio volume from Config.sound: 0 mutes, anything else plays at full volume.
 */
using UnityEngine;

public class Listener : MonoBehaviour {

	// Use this for initialization
	void Start () {
		turnOffOnListener();
	}
	
	public void turnOffOnListener(){
		if( Config.sound == 0 ) AudioListener.volume = 0;
		else AudioListener.volume = 1;
	}
}
