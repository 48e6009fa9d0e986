/*
 * Drives the player's racket. Awake builds a Racket for the right side, and Start colours it in
 * the team colour and sets its speed from the team's defence value. Each physics step advances the
 * racket. Each frame moves a marker arrow above the racket and, once hitting is allowed, passes
 * the global joystick's aim, spin, time and fire state to it. init resets the racket and unlocks
 * hitting half a second later, and ball contact can trigger an Android vibration scaled by shot
 * force.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
	public GameObject controlGame;
	public GameObject ball;
	public GameObject boundSideTable;
	public Racket racket;
	
	public JoystickAndroid joystick;
	public Transform inicial_point_racket;
	
	public GameObject arrow;
	private Transform xTransformArrow;
	private Transform xTransform;
	
	private bool isScene_Glow;
	private float arrowHeight = 0.2f;
	private bool canBeat;
	
	/// <summary>
	/// The current Android activity, fetched only on Android; vibrate calls its Vibrate method.
	/// </summary>
	private AndroidJavaObject vibrator;
	
	private void Awake()
	{
		createVibrate();
		// Created in Awake so Start, FixedUpdate and outside callers find it ready; FixedUpdate
		// still checks it for null.
		racket = new Racket(gameObject, ball, boundSideTable, inicial_point_racket, Global.side_right);
		racket.setGame(controlGame);
	}
	
	private void createVibrate()
	{
		if(Application.platform == RuntimePlatform.Android)
	    {
	        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	        vibrator = jc.GetStatic<AndroidJavaObject>("currentActivity");
	    }
	}
	
	private void Start()
	{
		setCanBeat(false);
		
		// Must be set before configureRacket below, which reads it.
		isScene_Glow = Application.loadedLevelName.Equals("Scene04");
		setDefence(Game.getPlayerTeam().Defesa);
		
		configureRacket();
		xTransform = transform;
		xTransformArrow = arrow.transform;
	}
	
	public void configureRacket()
	{
		Material m = transform.Find("rubber_back").gameObject.renderer.material;
		m.color = Game.getPlayerTeam().color;
		
		m = transform.Find("rubber_front").gameObject.renderer.material;
		m.color = Game.getPlayerTeam().color;
		
		if(isScene_Glow)
		{
			m = transform.Find("handle").gameObject.renderer.material;
			m.color = Game.getPlayerTeam().color;
			
			m = transform.Find("base").gameObject.renderer.material;
			m.color = Game.getPlayerTeam().color;
		}
		else
		{
			// Outside Scene04 both rubbers are recoloured again with their alpha set to 0.7; only
			// Scene04 also colours the handle and base.
			m = transform.Find("rubber_back").gameObject.renderer.material;
			m.color = Game.getPlayerTeam().color;
			m.color = new Color(m.color.r, m.color.g, m.color.b, 0.7f);
			
			m = transform.Find("rubber_front").gameObject.renderer.material;
			m.color = Game.getPlayerTeam().color;
			m.color = new Color(m.color.r, m.color.g, m.color.b, 0.7f);
		}
	}

	public void init()
	{
		racket.init();
		// Hitting stays locked for 0.5 s after the reset, and UnlokRacket then enables it.
		Invoke("UnlokRacket", 0.5F);
	}
	
	private void FixedUpdate()
	{
		if(racket != null)
		{
			racket.update();
		}
	}
	
	private void Update()
	{
		setPositionArrow();
	
		commandsTouch();
	}

	
	private void commandsTouch()
	{
		if(canBeat)
		{
			racket.toAim(Global.joystick.direction, Global.joystick.spin, Global.joystick.time);
			racket.beat(Global.joystick.isFire);
		}
		else
		{
			// Clearing fire on every frame while locked keeps a press made during the lock from
			// firing once hitting is enabled.
			Global.joystick.isFire = false;
		}	
	}
	
	private void setPositionArrow()
	{
		xTransformArrow.position = xTransform.position;
		xTransformArrow.position += Vector3.up * arrowHeight;
	}
	
	public void collisionBall()
	{
		racket.collisionBall();
		if(Config.vibrate == 1 && Application.platform == RuntimePlatform.Android)
			vibrate();
	}
	
	private void vibrate()
	{
		// The force ratio is scaled to 0..30, truncated, then clamped to 10..30. A ratio of 0.5
		// gives 15, and a ratio of 0.2 gives 6, which is raised to 10.
		float forceScale = racket.getForce()/racket.getForceMax();
		forceScale *= 30;
		forceScale = Mathf.Clamp((int)forceScale, 10, 30);
		vibrator.Call("Vibrate", (long)forceScale);
	}

	public void hitTable()
	{
		racket.OnKickedInSide();
	}
	
	public void setService(bool aValue)
	{
		racket.setService(aValue);
	}
	
	public void stop()
	{
		setCanBeat(false);
		racket.stop();
	}
	
	public void setDefence(int aDefense)
	{
		float dif = racket.getSpeedMax() - racket.getSpeedMin();
		// Defence is raised by 2 and capped at 10, then mapped linearly between the minimum and
		// maximum speed. Defence 5 gives the minimum plus 0.7 of the range, and defence 8 or more
		// gives the maximum.
		aDefense += 2;
		if(aDefense > 10)
			aDefense = 10;
		
		racket.setSpeed(racket.getSpeedMin() + (dif * (aDefense) / 10));
	}
	
	public void setCanBeat(bool aValue)
	{
		canBeat = aValue;
	}
	
	public bool getCanBeat()
	{
		return canBeat;
	}
	
	private void UnlokRacket()
	{
		setCanBeat(true);
	}
	
	private void habilitaVibrador()
	{
		iPhoneUtils.Vibrate();
	}
}
