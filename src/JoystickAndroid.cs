/*
 * Turns touches into the shared Global.joystick values each frame: horizontal swipe as direction,
 * vertical swipe as spin, swipe duration as time, plus a fire flag. In two-finger mode, a touch
 * inside a fixed square at the bottom-right acts as the fire button and is kept out of the swipe.
 * Otherwise any touch sets fire, and the button texture is hidden. All input is ignored while
 * MenuGame.isShowingMenu is set.
 */
using UnityEngine;

public class JoystickAndroid : MonoBehaviour {
	private Vector2 xPosIni;
	private Vector2 xPosFin;
	private float xTimeIni, xTimeFin;
	private bool buttonIsDown;
	private int xFingerId, xFingerIdButton;
	private Rect dimensionFire, dimensionFireTest;
	/// <summary>
	/// A tenth of the screen width, capped at 84.5 px; it is the full-scale swipe distance for
	/// direction and, doubled, for spin.
	/// </summary>
	private float widthScreen10;
	
	private GUITexture guiButtonFire;
	private Color colorOld, colorPress;
	
	private bool isTwoFingersControl;
	
	/// <summary>
	/// Swipe duration is divided by this 0.1 s, then clamped to 1.
	/// </summary>
	private float timeAwnser = 0.1f;
	
	// Use this for initialization
	void Start () {
		widthScreen10 = Screen.width * 0.1f;
		widthScreen10 = Mathf.Clamp( widthScreen10, 0, 84.5f );
		
		guiButtonFire = gameObject.guiTexture;
		colorOld = guiButtonFire.color;
		colorPress = new Color( 1, 1, 1, 0.5f );
		configureButtons();
		
		isTwoFingersControl = Config.typeControl == Config.TypeControl.tc_Two_finger;
		if( !isTwoFingersControl ) guiTexture.enabled = false;
	}
	
	private void configureButtons(){
		float w 		= 170.2f;
		float d			= w * 0.1f;
		
		dimensionFire 	= new Rect( 0 - ( w + d ), d, w , w );
		guiButtonFire.pixelInset = dimensionFire;
		
		// Hit area in touch coordinates, which start at the bottom-left: a 170.2 px square, 17.02
		// px from the right and bottom edges.
		dimensionFireTest 	= new Rect( Screen.width - ( w + d ), d, dimensionFire.width, dimensionFire.height );
	}
	
	// Update is called once per frame
	public void Update () {
		updateJoystick();
	}
	
	private void updateJoystick(){
		if( MenuGame.isShowingMenu ) return;
		
		foreach( Touch t in Input.touches )
		{
			bool isTouching 			= ( t.phase != TouchPhase.Canceled && t.phase != TouchPhase.Ended );
			bool _fingerButton 	= false;
			
			if( isTwoFingersControl )
			{
				_fingerButton = dimensionFireTest.Contains( t.position );
				// The button's finger is remembered so that the button releases when that finger
				// lifts.
				if( _fingerButton ) xFingerIdButton = t.fingerId;
			}
			
			if( !_fingerButton )
			{
				if( isTouching && t.phase == TouchPhase.Began )
				{
					xPosIni = t.position;
					xTimeIni = Time.time;
					xFingerId = t.fingerId;
				}
				
				xPosFin = t.position;
				xTimeFin = Time.time;
			}
			
			// In one-finger mode, any touch counts as fire.
			if( !isTwoFingersControl ) setButtonIsDown( true );
			else if( xFingerIdButton == t.fingerId ) setButtonIsDown( _fingerButton );
			
			if( xFingerId == t.fingerId ) 
			{
				if( t.phase == TouchPhase.Canceled || t.phase == TouchPhase.Ended ) 
				{
					directionZero();
				}
			}
			
			if( isTwoFingersControl && xFingerIdButton == t.fingerId )
			{
				if( t.phase == TouchPhase.Canceled || t.phase == TouchPhase.Ended ) 
				{
					xFingerIdButton = 0;
					setButtonIsDown( false );
				}
			}
		}
		
		// With no touches, both fire and the swipe are cleared.
		if( Input.touchCount == 0 )
		{
			setButtonIsDown( false );
			directionZero();
		}
		
		setDirection();
		setButtonFire();
	}
	
	private void setButtonFire(){
		Global.joystick.isFire = buttonIsDown;
	}
	
	private void setDirection(){

		// With widthScreen10 = 84.5, a 42 px rightward swipe gives about 0.5 and 200 px clamps to
		// 1. Spin uses 169 px, so 84.5 px upward gives 0.5, and a 0.05 s swipe gives time 0.5.
		float direction 	= Mathf.Clamp( xPosFin.x - xPosIni.x, -widthScreen10, widthScreen10 ) / widthScreen10;
		
		float height_spin	= widthScreen10 * 2;
		float spin 			= Mathf.Clamp( xPosFin.y - xPosIni.y, -height_spin, height_spin ) / height_spin;
		
		float time			= Mathf.Clamp( xTimeFin - xTimeIni, 0, timeAwnser );
		time				/= timeAwnser;
		
		Global.joystick.direction	= direction;
		Global.joystick.directionBuffer	= direction;
		Global.joystick.spin		= spin;
		Global.joystick.time		= time;
	}
	
	private void directionZero(){
		xPosIni = Vector2.zero;
		xPosFin = Vector2.zero;
		xTimeIni = 0;
		xTimeFin = 0;
		xFingerId = 0;
	}

	private void setButtonIsDown( bool aValue ){
		buttonIsDown = aValue;
		
		if( !buttonIsDown )
		{
			guiButtonFire.color = colorOld;
		}
		else
		{
			// Time.time is the Lerp fraction, so from one second of play onward the pressed colour
			// is applied in full at once.
			guiButtonFire.color = Color.Lerp( guiButtonFire.color, colorPress, Time.time );
		}
		
	}
}
