/*
 * Removes its game object timeLife seconds after the object starts.
 */
using UnityEngine;

public class Destroy : MonoBehaviour {
	
	public float timeLife;
	void Start () {
		Destroy(gameObject, timeLife);
	}
}
