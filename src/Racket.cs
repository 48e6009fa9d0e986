/*
 * Drives one player's paddle in a table-tennis rally, one step per frame. update first calls
 * checkEvents, which uses the ball's z position to decide whether the ball is on this side and
 * should be followed. It then calls followBall, which moves the paddle toward the ball or back to
 * its rest point, and moveRacketBeat, which swings the blade or brings it back. beat takes swing
 * input and builds force while the swing is held. collisionBall turns the current force, aim and
 * spin into a change in the ball's velocity. During service the ball hangs from the paddle until
 * the first beat releases it, and ControlGame is told when a serve is made and when service ends.
 */
using UnityEngine;

public class Racket  {
	
	private const float speedMax = 3.5f;
	private const float speedMin = 1f;
	/// <summary>
	/// side is used as a numeric sign in rotation angles, rest offsets and hit direction, not only
	/// as a label.
	/// </summary>
	private int side = Global.side_left;
	
	/// <summary>
	/// Sets how fast the shot force rises while a swing is held; configureSpeedForce replaces this
	/// value. The force stays between forceBeatMin and forceBeatMax.
	/// </summary>
	private float speedForce = 4;
	private float forceBeatMin = 2.5f;
	private float forceBeatMax = 7.5f;
	private float speed = 1.0f;
	private float speedMove = 2f;
	private float speedMoveBeat = 2.5f;
	private float speedRotation = 25f;
	/// <summary>
	/// Seconds a held swing may last, counted from the first press, before checkLastBeatTime sets
	/// timeOutBeat and forces the blade back.
	/// </summary>
	private float termBeat = 0.8f;
	
	private bool isServing = true;
	private bool canMove = true;
	
	private GameObject racket;
	private GameObject ball;
	private Transform inicial_point;
	private Transform inicial_point_racket;
	private Vector3 midle_point_table;
	
	private Transform xTransform;
	private Bola ballObject;
	private ControlGame controlGameObject;
	
	private Vector3 targetPosition;
	private Vector3 Net;
	
	private float forceBeatCurrent;
	private bool isBeating;
	private bool isBackBeat;
	private bool timeOutBeat;
	private float lastBeatTime;
	
	private bool isStartedService;
	private bool isBeatServe;
	private bool isServed;
	private bool isFollowing;
	private bool kickedInSide;
	private bool ballIsInSide;
	private bool racketHitBall;
	
	/// <summary>
	/// For this many seconds after the toss, DoCanService is true. During that time the blade stays
	/// back and collisionBall ignores contact.
	/// </summary>
	private float timeWaitService = 0.3f;
	
	private Vector3 posBallTouchSide;
	public Vector3 velocityBallKicked;
	private Vector3 directionBeat;
	private Vector3 directionSpin;
	private Vector3 targetRacket;
	
	private bool isCalculatedTarget;
	private bool controlForce;
	
	private Quaternion rotationOLD;
	private Transform xTransformBall;
	private Rigidbody xRigidbodyBall;
	private Rigidbody xRigidbody;
	private GameObject game;
	
	/// <summary>
	/// Holds the z range of the side bound's collider: x is the lower edge and y is the upper edge.
	/// </summary>
	private Vector2 sizeTableZ;
	
	
	/// <summary>
	/// Scales the spin passed to the ball. Its squared magnitude, 36 + 9 = 45, is used in
	/// collisionBall to rate how strong the incoming spin is.
	/// </summary>
	private Vector3 spinMax = new Vector3(6,3,0);
	private float timeStartedService;
	private float spinMaxMag;
	private float forceHitBall;
	
	/// <summary>
	/// Needs a ball with a Bola component and a paddle with a child named inicial_point. setGame
	/// must also be called before any call that changes the service state.
	/// </summary>
	public Racket(GameObject aRacket, GameObject aBall, GameObject aBoundSideTable, Transform aInicial_point_racket, int aSide)
	{
		racket = aRacket;
		xTransform = aRacket.transform;
		xRigidbody = aRacket.rigidbody;
		inicial_point_racket = aInicial_point_racket;
		
		// The dividing plane is the bound's edge at minimum z for the right side and at maximum z
		// for the left side. checkEvents compares the ball against this plane to decide which side
		// it is on.
		if(aSide == Global.side_right)
		{
			midle_point_table = new Vector3(aBoundSideTable.collider.bounds.center.x, 
				aBoundSideTable.collider.bounds.center.y, 
				(aBoundSideTable.collider.bounds.center.z - aBoundSideTable.collider.bounds.extents.z));
		} else {
			midle_point_table = new Vector3(aBoundSideTable.collider.bounds.center.x, 
				aBoundSideTable.collider.bounds.center.y, 
				(aBoundSideTable.collider.bounds.center.z + aBoundSideTable.collider.bounds.extents.z));
		}
		
		sizeTableZ.x = (aBoundSideTable.collider.bounds.center.z - aBoundSideTable.collider.bounds.extents.z);
		sizeTableZ.y = (aBoundSideTable.collider.bounds.center.z + aBoundSideTable.collider.bounds.extents.z);
		
		// Net is the same point raised by 0.35. calculateVelocity_Y aims the vertical speed at
		// this height.
		Net = new Vector3(midle_point_table.x, midle_point_table.y + 0.35f, midle_point_table.z);
		
		ball = aBall;
		ballObject = ball.GetComponent("Bola") as Bola;
		xTransformBall = aBall.transform;
		xRigidbodyBall = aBall.rigidbody;
		side = aSide;
		inicial_point = xTransform.Find("inicial_point");
		setControlForce(false);
		
		// Rolls the blade to 75 times side degrees. That orientation is saved as rotationOLD, the
		// rest pose that init restores and that backBeatMoviment eases back toward.
		xTransform.rotation = Quaternion.Euler(new Vector3(xTransform.eulerAngles.x, 
		                                                   xTransform.eulerAngles.y, 
		                                                   (75 * side)));
		
		setRotationOLD(xTransform.rotation);
		configureSpeedForce();
		
		// Stored once so that collisionBall can compare spin strength against it without
		// recomputing it.
		spinMaxMag = spinMax.sqrMagnitude;
	}
	
	private void configureSpeedForce()
	{
		// One-finger (gesture) control builds up force more slowly than other controls.
		if(Config.typeControl == Config.TypeControl.tc_One_finger)
		{
			speedForce = 3;
		} else {
			speedForce = 8;
		}
	}
	
	public void setGame(GameObject aGame)
	{
		game = aGame;
		controlGameObject = game.GetComponent("ControlGame") as ControlGame;
	}
	
	/// <summary>
	/// isServing starts as true, so the first init goes through setService(false), which calls
	/// controlGameObject.exitService. setGame must therefore run before init.
	/// </summary>
	public void init()
	{
		setService(false);
		setCanMove(true);
		xTransform.position = inicial_point_racket.position;
		xTransform.rotation = new Quaternion(rotationOLD.x, rotationOLD.y, rotationOLD.z, rotationOLD.w);
		
		setIsServed(false);
		setIsFollowing(false);
		setKickedInSide(false);
		setBallIsInSide(false);
		setLastBeatTime(0);
		setPosBallTouchSide(Vector3.zero);
		setVelocityBallKicked(Vector3.zero);
		setTargetRacket(Vector3.zero);
		setForceBeatCurrent(forceBeatMin);
		setRacketHitBall(false);
		setDirectionSpin(Vector3.zero);
		setIsBackBeat(false);
		timeStartedService = 0;
	}
	
	public void update()
	{
		checkEvents();
		followBall();	
		moveRacketBeat();
	}
	
	/// <summary>
	/// The aim scales with both the input and time. Example: input 0.5 held for 1 s gives x 1.0
	/// when serving (factor 2.0) and 1.65 in a rally (factor 3.3). The raw inputs are kept in
	/// directionSpin for calculateSpin.
	/// </summary>
	public void toAim(float aDirection, float aDirectionSpin, float aTime)
	{
		float direction = 0;
		if(isServing)
		{
			direction = 2.0f * aDirection * aTime;	
		} else {
			direction = 3.3f * aDirection * aTime;
		}
		
		setDirectionBeat(new Vector3(direction, 0, 0));
		setDirectionSpin(new Vector3(aDirection, aDirectionSpin, aTime));
	}
	
	/// <summary>
	/// Dividing by 3.3 turns the aim x back into an input between -1 and 1 that matches the other
	/// overload: 1.65 gives 0.5, and anything beyond ±3.3 is held at ±1.
	/// </summary>
	public void toAim(Vector3 aDirection, float aSpin, float aTime)
	{
		setDirectionBeat(aDirection);
		setDirectionSpin(new Vector3(Mathf.Clamp(aDirection.x / 3.3f, -1f, 1f), aSpin, aTime));
	}
	
	public void stop()
	{
		setCanMove(false);
	}
	
// Inicia o serviço
	private void service()
	{
		// Releases the ball from the paddle, turns gravity on and records the toss time, which
		// DoCanService measures against.
		if(isServing)
		{
			xRigidbodyBall.useGravity = true;
			xTransformBall.parent = null;
			xRigidbodyBall.WakeUp();
			setIsStartedService(true);
			timeStartedService = Time.time;
		}
	}
	
	private bool DoCanService()
	{
		return (isStartedService && (timeStartedService + timeWaitService > Time.time));
	}
	
// movimento da raquete para batida
	private void moveRacketBeat()
	{
		// While serving, the blade stays back before the toss and during the wait window.
		// Otherwise it swings forward only while the swing is held, not yet timed out and before
		// it has touched the ball.
		if(isServing)
		{
			if(!isStartedService)
			{
				backBeatMoviment();
				return;
			} else if(DoCanService())
			{
				backBeatMoviment();
				return;
			}
		}
		
		if(isBeating && !isBackBeat && !racketHitBall)
		{
			beatMovement();
		} else
		{
			backBeatMoviment();
		}
	}
	
	
	private void beatMovement()
	{
		Vector3 posBall = xTransformBall.position;
		Vector3 posRacket = xRigidbody.position;
		Vector3 _position = posRacket;
		
		if(!racketHitBall)
		{
			if(isFollowing || isServing)
			{
				// The paddle lunges to the ball's z only when it is more than 0.3 behind the
				// dividing plane on its own side. So a paddle near the plane keeps its z during
				// the swing.
				float offset = 0.3f;
				if(Global.side_left == side)
				{
					if(_position.z < midle_point_table.z - offset)
						_position.z = posBall.z;
					
				} else
				{
					if(_position.z > midle_point_table.z + offset)
						_position.z = posBall.z;	
				}
				
				// Aims height at where the ball will be 0.05 s ahead; the move below starts from
				// that height and keeps it.
				translatePositionY(posRacket, futureBallY(0.05f, posBall, xRigidbodyBall.velocity));
				posRacket = xRigidbody.position;
				_position.y = posRacket.y;
				
				float rotationSide = racketRotationSide();
				// In a rally the right side turns its yaw by up to 20 degrees with the joystick
				// direction. It keeps its yaw while serving. The left side always turns its yaw
				// with rotationSide.
				if(side == Global.side_right)
				{
					if(!isServing)
					{
						rotate(new Vector3((-5 * rotationSide), (rotationOLD.eulerAngles.y + (20 * Global.joystick.direction)), xRigidbody.rotation.eulerAngles.z));
					}
				} else
				{
					rotate(new Vector3((-5 * rotationSide), (rotationOLD.eulerAngles.y + (side * 10 * (-rotationSide))), xRigidbody.rotation.eulerAngles.z));
				}
				// A serve swing closes the gap 1.5 times faster than a rally swing.
				if(!isServing)
				{
					xRigidbody.position = Vector3.Lerp(posRacket, _position, Time.deltaTime * speedMoveBeat);
				} else
				{
					xRigidbody.position = Vector3.Lerp(posRacket, _position, (Time.deltaTime * speedMoveBeat) * 1.5f);
				}
			}
		}
	}
	
// movimento da raquete para voltar da batida
	private void backBeatMoviment()
	{
		// Eases the pitch back to 0 and the yaw back to rest. The roll is kept, so any tilt set by
		// rotateMove stays.
		rotate(new Vector3(0, rotationOLD.eulerAngles.y, xRigidbody.rotation.eulerAngles.z));
	}
	
// evento executado na batida	
	private void OnBeat(bool aFirstTime)
	{
		// When controlForce is set, force comes only from setForce; holding or releasing the swing
		// leaves it unchanged.
		if(!controlForce)
		{
			incForce(true);
		}
		setIsBackBeat(false);
	}
	
// Evento executado depois da batida	
	private void OnBackBeat()
	{
		if(!controlForce)
		{
			incForce(false);
		}
		setIsBackBeat(true);
	}
	
// Executa a batida
	public void beat(bool aIsBeating)
	{
		// The first press while serving tosses the ball. isBeatServe then ignores further input
		// until the button is released, so the toss press cannot also swing. Example: a press at
		// 5.0 with termBeat 0.8 swings until Time.time passes 5.8. After that timeOutBeat forces
		// the blade back until release, and release clears the timer.
		if(aIsBeating)
		{
			if(isServing && !isStartedService)
			{
				service();
				setIsBeatServe(true);
			}
			
			if(isBeatServe)
				return;
			
			bool firstTime = (aIsBeating && !isBeating);
			if(firstTime)
			{
				setLastBeatTime(Time.time);
			}
			
			if(!timeOutBeat)
			{
				setIsBeating(true);
				OnBeat(firstTime);
				checkLastBeatTime();
			} else
			{
				setIsBeating(false);
				OnBackBeat();
			}
		} else
		{
			setIsBeatServe(false);
			setTimeOutBeat(false);
			setIsBeating(false);
			OnBackBeat();
		}
	}
	
// Evento que é executado quando a bola bate na lateral da mesa.	
	public void OnKickedInSide()
	{
		// Saves the ball's position and velocity at the bounce; calculate_Z predicts the meeting
		// point from them. setKickedInSide ignores the bounce while serving.
		setKickedInSide(true);
		setPosBallTouchSide(xTransformBall.position);
		setVelocityBallKicked(xRigidbodyBall.velocity);
	}
	
// Verifica a batida	
	private void checkLastBeatTime()
	{
		// Only compares against the time of the first press, which is set once per press.
		if(Time.time > lastBeatTime + termBeat)
		{
			setTimeOutBeat(true);	
		}
	}
	
// colisão com a bola
	public void collisionBall()
	{
		// Contact during service, before the toss or inside the wait window, has no effect.
		if(isServing)
		{
			if(!isStartedService)
				return;
			
			if(DoCanService())
				return;
		}
		
		// A real hit needs at least 1.15 times the minimum force: 2.5 × 1.15 = 2.875. A weaker
		// touch only nudges the ball back toward the other side with a small impulse.
		float _forceMin = getForceMin() * 1.15f;
		if(getForce() >= _forceMin)
		{
			float force = 0;
			
			if(!isServing)
				force = getForce();
			else
				force = calculateforceService();
			
			setRacketHitBall(true);
			// Records getForce even for a serve, where the force actually applied comes from
			// calculateforceService.
			setForceHitBall(getForce());
			
			setIsFollowing(false);
			if(isServing)
				setIsServed(true);
			
			xRigidbodyBall.velocity = Vector3.zero;
			// Flips the side sign so that x aim and z force send the ball toward the opposite
			// side.
			float _side = side * -1;
			
			if(!isServing)
			{
				Vector3 ballSpin = ballObject.getBufferSpin();
				// Incoming spin weakens a rally shot by 5% at spinMax strength, and by more above
				// it. Example: force 6 with squared spin 22.5 gives 22.5 / 45 = 0.5, so 6 − 6 ×
				// 0.05 × 0.5 = 5.85.
				float multiply = ballSpin.sqrMagnitude / spinMaxMag;
				force -= force * 0.05f * multiply;
			}
					
			float _velocity_y = calculateVelocity_Y();
			
			if(isServing)
				_velocity_y = -_velocity_y;
			
			// Any y given through toAim is replaced by the computed vertical speed before forceHit
			// is built.
			setDirectionBeat(new Vector3(directionBeat.x, _velocity_y, 0));			
			Vector3 spinForce = calculateSpin();
			Vector3 forceHit = new Vector3(_side * directionBeat.x, directionBeat.y, force * _side);
		
			// VelocityChange ignores the ball's mass. The velocity was zeroed just above, so the
			// ball leaves with exactly forceHit.
			xRigidbodyBall.AddForce(forceHit, ForceMode.VelocityChange);
			ballObject.directionSpinRacket(spinForce);
		} else
		{
			setRacketHitBall(true);
			setIsFollowing(false);
			xRigidbodyBall.AddForce(((xRigidbodyBall.velocity.x * -0.1f)), 
				-0.05f, 
				((getForceMin() * 0.2f) * (side * -1)), 
				ForceMode.Impulse);
		}
	}
	
	/// <summary>
	/// Places the serve force 40% of the way up the force range: (7.5 − 2.5) × 0.4 + 2.5 = 4.5.
	/// </summary>
	private float calculateforceService()
	{
		float interv = getForceMax() - getForceMin();
		return interv * 0.4f + getForceMin();
	}
	
// Calcula a velocidade do eixo y	
	private float calculateVelocity_Y()
	{
		// Uses the full 3D distance from the ball to the Net point and the current force to get a
		// flight time. It then computes the vertical speed needed to cover the height gap to Net
		// in that time.
		float distanceZ = Vector3.Distance(Net, xTransformBall.position);
		float tForceZ = Global.calculateForceTime_XZ(distanceZ, getForce());
		float force_Y = Global.calculateForce_Y((Net.y - xTransformBall.position.y), tForceZ);
		
		return force_Y;
	}
	
// Calcula o Spin	
	private Vector3 calculateSpin()
	{		
		// Example: aim x 0.5 with spin 1 gives forceZ 0.5 and, because x is outside ±0.2, forceX
		// 0, so the spin is (3, 0, 0). Aim x 0.1 with spin −1 halves the spin to −0.5, giving
		// (−0.3, 1.5, 0). A serve halves both parts.
		float valExtent = 0.2f;
		
		if(directionSpin.y < 0)
			directionSpin.y *= 0.5f;
		
		float forceZ = (directionSpin.x * directionSpin.y);
		
		float forceX = 0;
		if( directionSpin.x > -valExtent &&  directionSpin.x < valExtent)
		{
			forceX = -directionSpin.y;
		}
		
		if(isServing)
		{
			forceZ *= 0.5f;
			forceX *= 0.5f;
		}
		
		Vector3 _spin = new Vector3(spinMax.x * forceZ, spinMax.y * forceX, 0);
		return _spin;
	}
	
	public Vector3 position()
	{
		return xRigidbody.position;
	}
	
	public	Quaternion rotation()
	{
		return xRigidbody.rotation;
	}
	
	public	void setRotationOLD(Quaternion aValue)
	{
		rotationOLD = aValue;
	}
	
	public void setCanMove(bool aCanMove)
	{
		canMove = aCanMove;
	}
	
	public bool getCanMove()
	{
		return canMove;
	}
	
	/// <summary>
	/// Multiplies into the current values, so repeated calls compound: two calls with 2 take
	/// speedMove from 2 to 8.
	/// </summary>
	public	void setSpeed(float aSpeed)
	{
		speed = aSpeed;
		speedMove *= speed;
		speedRotation *= speed;
	}
	
	/// <summary>
	/// Starting to follow runs OnUnFollow, which clears the old target and bounce data so
	/// calculate_Z works again for the new ball. Stopping runs OnFollow, which is empty.
	/// </summary>
	public	void setIsFollowing(bool aIsFollowing)
	{
		if(!aIsFollowing && isFollowing)
		{
			OnFollow();
		} else if(!isFollowing && aIsFollowing)
		{
			OnUnFollow();
		}
		
		isFollowing = aIsFollowing;
	}
	
	private	void OnFollow()
	{
	}
	
	private	void OnUnFollow()
	{
		setTargetRacket(Vector3.zero);
		setIsCalculatedTarget(false);
		setKickedInSide(false);
		setVelocityBallKicked(Vector3.zero);
	}

	public	bool getIsFollowing()
	{
		return isFollowing;	
	}
	
	/// <summary>
	/// Puts the ball on the paddle with gravity off and physics asleep. It is parented to the
	/// racket at inicial_point's offset, so it moves with the paddle until service() releases it.
	/// </summary>
	private void startGame()
	{
		xRigidbodyBall.useGravity = false;
		xRigidbodyBall.Sleep();
		xTransformBall.parent = racket.transform;
		xTransformBall.localPosition = inicial_point.transform.localPosition;
	}

	/// <summary>
	/// Leaving service tells ControlGame which side stopped and clears every service flag. Entering
	/// service puts the ball back on the paddle, even if the paddle was already serving.
	/// </summary>
	public	void setService(bool aIsServing)
	{
		if(isServing && !aIsServing)
		{
			 controlGameObject.exitService(side);	
		}
		
		isServing = aIsServing;
		if(!isServing)
		{
			setIsStartedService(false);
			setIsBeatServe(false);
			setIsServed(false);
		}
		
		if(isServing)
		{
			startGame();
		}
	}

	public	bool getIsServing()
	{
		return isServing;	
	}
	
	public	bool getIsStartedService()
	{
		return isStartedService;	
	}
	
	public	bool getIsServed()
	{
		return isServed;	
	}
	
	public	void setIsStartedService(bool aIsStartedService)
	{
		isStartedService = aIsStartedService;
	}
	public	void setIsBeatServe(bool aIsBeatServe)
	{
		isBeatServe = aIsBeatServe;
	}
	
	/// <summary>
	/// Calls serviceServed only on the change from false to true, so a repeat call with true does
	/// not notify ControlGame again.
	/// </summary>
	public	void setIsServed(bool aIsServed)
	{
		if(!isServed && aIsServed)
		{
			 controlGameObject.serviceServed();	
		}
		
		isServed = aIsServed;
	}

	/// <summary>
	/// While serving, a bounce is never recorded.
	/// </summary>
	public	void setKickedInSide(bool aKicked)
	{
		if(isServing)
		{
			kickedInSide = false;
		} else
		{
			kickedInSide = aKicked;
		}
	}
	
	private	void setBallIsInSide(bool aBallIsInSide)
	{
		ballIsInSide = aBallIsInSide;
	}

	private	void setIsBeating(bool aIsBeating)
	{
		isBeating = aIsBeating;
	}
	
	public bool getIsBeating()
	{
		return isBeating;	
	}
	
	private	void setIsBackBeat(bool aValue)
	{
		isBackBeat = aValue;
	}
	
	private	void setPosBallTouchSide(Vector3 aPosBallTouchSide)
	{
		posBallTouchSide = aPosBallTouchSide;
	}
	
	/// <summary>
	/// Clearing the timeout also resets lastBeatTime, so the next press starts a new swing window.
	/// </summary>
	private	void setTimeOutBeat(bool aTimeOutBeat)
	{
		if(!aTimeOutBeat)
		{
			setLastBeatTime(0);	
		}
		timeOutBeat = aTimeOutBeat;
	}

	private	void setVelocityBallKicked(Vector3 aVelocityBallKicked)
	{
		velocityBallKicked = aVelocityBallKicked;
	}
	
// Move a raquete de acordo com a bola	
	private	void followBall()
	{
		// The x position follows the ball every frame. The z target is computed once per follow,
		// after the bounce, and isCalculatedTarget blocks recomputing it until OnUnFollow clears
		// it.
		Vector3 posBall = xTransformBall.position;
		Vector3 posRacket = xRigidbody.position;
		Vector3 _position = posRacket;
		
		if(isFollowing && canMove)
		{
			_position.x = followX(posBall, posRacket);
			if(kickedInSide && !isCalculatedTarget)
			{
				calculate_Z(posRacket);
			}
			
			float distance = Vector3.Distance(posBall, posRacket);
			// The height only tracks the ball when the ball is within 0.5 of the paddle.
			if(distance < 0.5f)
			{
				translatePositionY(_position, posBall.y);
			}
			
			// z moves to the predicted target only when not swinging, so during a swing
			// beatMovement controls z.
			if(kickedInSide && isCalculatedTarget && !isBeating)
			{
				_position.z = followZ(targetRacket);
			}
			
		} else 
		{
			Vector3 _inicial_point = inicial_point_racket.position;
			// The rest point moves back by 0.5 times side in a rally. It moves by 0.03 times side
			// only when the right side is serving.
			if(!isServing)
			{
				_inicial_point[2] += (0.5f * side);
			} else if(side == Global.side_right)
			{
				_inicial_point[2] += (0.03f * side);
			}
			
			_position[1] = followY(_inicial_point);
			if(!isBeating)
			{
				_position[2] = followZ(_inicial_point);
			}
		}
		
		translatePosition(_position);	
	}
	
	private	float followY(Vector3 aTarget)
	{
		return aTarget.y;	
	}
	
	private	float followX(Vector3 aTarget, Vector3 aPositionRacket)
	{
		// Uses a dead zone of 0.008: with the ball at x 1.0, a paddle at 1.005 keeps its x, while
		// one at 1.02 heads to 1.0 and tilts through rotateMove.
		float response = aPositionRacket.x;
		float offset = 0.008f;
		float offsetMax = aTarget.x + offset;
		float offsetMin = aTarget.x - offset;
		if(aPositionRacket.x >= offsetMin && aPositionRacket.x <= offsetMax)
		{
			return response;	
		}
		
		response = aTarget.x;
		rotateMove();
		return response;
	}
	
	private	float followZ(Vector3 aTarget)
	{
		return aTarget.z;	
	}
	
	private	void calculate_Z(Vector3 aPositionRacket)
	{
		// The flight time, computed from the paddle's z and the bounce z speed, is clamped to
		// 0.1–0.4. It is then mapped to a lookahead: above 0.2 gives 0.2 and anything else gives
		// 0.25. So a computed 0.3 gives 0.2 and 0.15 gives 0.25. The target z is the bounce z
		// moved by that lookahead.
		float _timeBall = Mathf.Clamp(Global.calculateForceTime_XZ(aPositionRacket.z, velocityBallKicked.z), 0.1f, 0.4f);
		if(_timeBall > 0.2f)
		{
			_timeBall = 0.2f;
		} else
		{
			_timeBall = 0.25f;
		}
		
		Vector3 _targetRacket = new Vector3(targetRacket.x, targetRacket.y, futureBallZ(_timeBall, posBallTouchSide, velocityBallKicked));
			
		setTargetRacket(_targetRacket);
		setIsCalculatedTarget(true);
	}
	
	/// <summary>
	/// Enter and exit each fire once per crossing of the dividing plane. ballIsFar is true when the
	/// ball is on this side but more than 1 unit behind the paddle, away from the plane. The paddle
	/// follows only in a rally, with the ball on its side, not yet hit and not far behind.
	/// </summary>
	private	void checkEvents()
	{
		bool inSide = false;
		bool ballIsFar = false;
		if(xTransformBall.position.z < midle_point_table.z && Global.side_left == side)
		{
			inSide = true;
		} else if(xTransformBall.position.z > midle_point_table.z && Global.side_right == side)
		{
			inSide = true;	
		}
		
		if(inSide && !ballIsInSide)
		{
			setBallIsInSide(true);
			onEnterBallInSide();
		} else if(!inSide && ballIsInSide)
		{
			setBallIsInSide(false);
			onExitBallInSide();
		}
		
		if(inSide)
		{
			float dist = Mathf.Abs(xTransformBall.position.z - xRigidbody.position.z);
			if(Global.side_left == side)
			{
				ballIsFar = (xTransformBall.position.z <= xRigidbody.position.z && dist > 1);
			} else
			{
				ballIsFar = (xRigidbody.position.z <= xTransformBall.position.z && dist > 1);
			}
		}
		
		setIsFollowing((!isServing && ballIsInSide && !racketHitBall && !ballIsFar));
	}
	
// Evento executado quando a bola entra na região do jogador	
	private	void onEnterBallInSide()
	{
	}
	
// Evento executado quando a bola sai da região do jogador	
	private	void onExitBallInSide()
	{
		// Clearing racketHitBall lets the next return be hit. Service ends only after the served
		// ball has left this side.
		setPosBallTouchSide(Vector3.zero);
		setRacketHitBall(false);
		if(isServing && isServed)
		{
			setService(false);	
		}
	}
	
// Evento executado quando a bola esta perto da raquete	
	private	void OnBallIsNear()
	{
	}
	
	private	void setDirectionBeat(Vector3 aDirection)
	{
		directionBeat = aDirection;	
	}
	
	private	void setDirectionSpin(Vector3 aDirectionSpin)
	{
		directionSpin = aDirectionSpin;	
	}
	
	private void setForceBeatCurrent(float aValue)
	{
		forceBeatCurrent = aValue;
	}
	
	private void setLastBeatTime(float aLastBeatTime)
	{
		lastBeatTime = aLastBeatTime;
	}
	
	private	void setRacketHitBall(bool aRacketHitBall)
	{
		racketHitBall = aRacketHitBall;
	}
	
	private	void setForceHitBall(float aValue)
	{
		forceHitBall = aValue;
	}
	
	public	float getForceHitBall()
	{
		return forceHitBall;
	}
	
// Rotaciona a raquete na hora de mover. Regra para ela não ficar esquisita	
	private	float racketRotationSide()
	{
		// Gives 1 unless both the paddle and the ball are beyond the table's middle x toward +x,
		// which gives −1. The result is then scaled by the ball's height: the height is clamped to
		// 0..1 and values under 0.5 count as 0, so the result is sign × (1 − y). A ball at height
		// 0.8 gives 0.2, and a ball at 1 or higher gives 0.
		float _side = 1;
		
		if(midle_point_table.x >= xRigidbody.position.x)
		{
			if(midle_point_table.x >= xTransformBall.position.x)
			{
				_side = 1;	
			} 
			
		} else if(midle_point_table.x < xRigidbody.position.x)
		{
			if(midle_point_table.x < xTransformBall.position.x)
			{
				_side = -1;
			}
		}
		
			float _y = Mathf.Clamp(xRigidbodyBall.position.y, 0f, 1f);
			if(_y < 0.5f)
			{
				_y = 0f;
			}
		
			_side -= _side * _y;
		
		
		return _side;
	}
	
	/// <summary>
	/// Rolls the blade to 85 × rotationSide × side degrees and keeps the current pitch and yaw.
	/// </summary>
	private	void rotateMove()
	{
		float rotationSide = racketRotationSide();	
		Vector3 target = xRigidbody.rotation.eulerAngles;
		rotate(new Vector3(target.x, target.y, (85 * rotationSide * side)));
	}
	
	/// <summary>
	/// Eases toward the target each frame: at 60 fps with speedMove 2, the paddle covers about 3.3%
	/// of the remaining gap per frame.
	/// </summary>
	private	void translatePosition(Vector3 aDirection)
	{
		Vector3 posRacket = xRigidbody.position;
		xRigidbody.position = Vector3.Lerp(posRacket, aDirection, Time.deltaTime * speedMove);
	}
	
	/// <summary>
	/// Changes only the height, toward aNewPosition, at twice speedMove; x and z stay where they
	/// are.
	/// </summary>
	private	void translatePositionY(Vector3 aDirection, float aNewPosition)
	{
		Vector3 posRacket = xRigidbody.position;
		if(sizeTableZ.x >= aDirection.z && sizeTableZ.y <= aDirection.z)
		{
			if(aDirection.y < midle_point_table.y)
				aDirection.y = midle_point_table.y;
		} 
		
		if(aDirection.y > 0.9f)
		{
			aDirection.y = 0.9f;
		} else if(aDirection.y < -0.07f)
		{
			aDirection.y = -0.07f;
		}
		
		xRigidbody.position = Vector3.Lerp(posRacket, new Vector3(posRacket.x, aNewPosition, posRacket.z), Time.deltaTime * speedMove * 2);
	}

	/// <summary>
	/// Slerps by deltaTime × speedRotation, about 0.42 per frame at 60 fps with 25. At a factor of
	/// 1 or more it reaches the target at once.
	/// </summary>
	private	void rotate(Vector3 aTarget)
	{
		Quaternion target = Quaternion.Euler(aTarget.x, aTarget.y, aTarget.z);
		xRigidbody.rotation = Quaternion.Slerp(xRigidbody.rotation, target, Time.deltaTime * speedRotation);
	}

	private	void setTargetRacket(Vector3 aTargetRacket)
	{
		targetRacket = aTargetRacket;
	}
	
	private	void setIsCalculatedTarget(bool aIsCalculatedTarget)
	{
		isCalculatedTarget = aIsCalculatedTarget;
	}
	
	/// <summary>
	/// Holds the value within the range 2.5 to 7.5, so 9 becomes 7.5 and 1 becomes 2.5.
	/// </summary>
	public	void setForce(float aForce)
	{
		if(aForce > forceBeatMax)
		{
			aForce = forceBeatMax;	
		}else if(aForce < forceBeatMin)
		{
			aForce = forceBeatMin;
		}
		
		setForceBeatCurrent(aForce);
	}
	
	/// <summary>
	/// Force rises toward the maximum at speedForce and falls toward the minimum at half that rate.
	/// Example: from 2.5 with speedForce 8 and smoothDeltaTime 0.02, the factor is 0.16, giving 2.5
	/// + 5 × 0.16 = 3.3.
	/// </summary>
	private	void incForce(bool aInc)
	{
		if(aInc)
		{
			if(forceBeatCurrent < forceBeatMax)
				setForceBeatCurrent(Mathf.Lerp(forceBeatCurrent, forceBeatMax, Time.smoothDeltaTime * speedForce));
		} else if(forceBeatCurrent > forceBeatMin)
		{
			setForceBeatCurrent(Mathf.Lerp(forceBeatCurrent, forceBeatMin, Time.smoothDeltaTime * (speedForce / 2)));	
		}
	}
	
	public	float getForceMax()
	{
		return forceBeatMax;	
	}
	
	public float getForceMin()
	{
		return forceBeatMin;	
	}
	
	/// <summary>
	/// Also writes the floor back into forceBeatCurrent, so the stored value never stays below the
	/// minimum after a read.
	/// </summary>
	public	float getForce()
	{
		if(forceBeatCurrent < getForceMin())
		{
			forceBeatCurrent = getForceMin() ;
		}
		return forceBeatCurrent;	
	}
	
	public	void setControlForce(bool aControlForce)
	{
		controlForce = aControlForce;
	}
	
	public	float getDirectional()
	{
		return directionBeat.x;	
	}
	
	public	float getSpeedMax()
	{
		return speedMax;	
	}
	
	public	float getSpeedMin()
	{
		return speedMin;	
	}
	
	/// <summary>
	/// Global gives the displacement over aTime at the given speed, and the current coordinate is
	/// added to get a position.
	/// </summary>
	public	float futureBallZ(float aTime, Vector3 aPosBall, Vector3 aVelocity)
	{
		return (Global.calculateForceFinalPosition_XZ(aTime, aVelocity.z) + aPosBall.z);
	}
	
	public	float futureBallY(float aTime, Vector3 aPosBall, Vector3 aVelocity)
	{ 
		return (Global.calculateFinalPosition_Y(aTime, aVelocity.y) + aPosBall.y);
	}
}
