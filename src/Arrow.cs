/*
 * Turns the aiming arrow with the joystick direction and tints it yellow while spin or direction
 * input is active, fading it toward clear otherwise; joystick state is read from Global every
 * frame.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
    //instantiate objects
    public Player player;

    //private vars
    private Material xMat;
    private Transform xTransform;

    private Color colorOld;
    private Color colorSpin;
    
	private void Start () 
    {
        xMat = gameObject.renderer.material;
        xTransform = transform;

        colorOld = xMat.color;

        colorSpin = Color.yellow;
        colorSpin.a = 0.7f;
	}

    private void Update()
    {
        if (Global.joystick.direction != 0)
        {
            // Yaw grows with direction and hold time; for example direction 1 and time 0.5 give
            // 3.5 × 1 × 0.5 × 10 = 17.5 degrees.
            Quaternion rotation = Quaternion.Euler(0, 3.5f * Global.joystick.direction * Global.joystick.time * 10, 0);
            xTransform.rotation = Quaternion.Lerp(xTransform.rotation, rotation, Time.time);
        }
        else
        {
            xTransform.rotation = Quaternion.identity;
        }
        changeColor();
    }

    private void changeColor()
    {
        // Tint is allowed when not serving, or during a serve only once the ball has been served.
        bool showTint = player.racket.getIsServing();
        if (showTint)
        {
            showTint = player.racket.getIsServed();
        }
        else
        {
            showTint = true;
        }
        if ((Global.joystick.direction != 0 || Global.joystick.spin != 0) && showTint)
        {
            xMat.color = Color.Lerp(colorOld, colorSpin, Mathf.Abs(Global.joystick.spin) * Global.joystick.time);
        }
        else if (xMat.color.a != Color.clear.a)
        {
            xMat.color = Color.Lerp(xMat.color, Color.clear, Time.time);
        }
    }
}
