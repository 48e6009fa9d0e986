/*
 * When showEffect is set, an object tagged ball entering the trigger turns the material green;
 * backColor restores the colour saved in Start 0.05 s later.
 */
using UnityEngine;

public class EffectTable : MonoBehaviour
{
	public bool showEffect = false;
	
	private Material xMaterial;
	private Color oldColor;

	// Use this for initialization
	void Start ()
	{
		xMaterial = gameObject.renderer.material;
		oldColor = xMaterial.color;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (showEffect)
			if (other.gameObject.tag == "ball") {
				xMaterial.color = Color.green;
				Invoke ("backColor", 0.05f);
			}
	}
	
	void backColor()
	{	
		xMaterial.color = oldColor;
	}
}
