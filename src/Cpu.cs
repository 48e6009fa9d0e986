using UnityEngine;

/// <summary>
/// Computer opponent on the left side. It plays its serve automatically and aims its returns using
/// its team's attack, force and defence and the game difficulty.
/// </summary>
public class Cpu : MonoBehaviour
{
	
	public Racket racket;
	private Transform positionOld;

	private float timeOutService = 1.2f;
	private float magnitudeAttack;
	private bool isBeat = false;
	private bool isBack = false;
	private bool tookAim = false;
	private float timeReleaseService = 0f;
	private bool isReleaseBallService = false;
	private float forceService;
	private int Force = 1, Attack = 1, Defense = 1;

	public GameObject controlGame;
	public GameObject ball;
	public Transform Inicial_point_racket;
	public Player player;
	public GameObject sideTablePlayer, boundSideTable;

	private Transform xTransformBall;
	private float inicialLimitTablePlayer_X, finalLimitTablePlayer_X;
	private Vector3 centerTablePlayer, extentsTablePlayer;
	private Transform xTransformPlayer;
	private bool isSceneGlow;
	private bool isReturnService = false;

	void Awake()
	{
		racket = new Racket (gameObject, ball, boundSideTable, Inicial_point_racket, Global.side_left);
		racket.setControlForce (true);
		racket.setGame (controlGame);
	}
	
	// Use this for initialization
	void Start ()
	{
		xTransformPlayer = player.gameObject.transform;
		xTransformBall = ball.transform;
		
		int subtraction = 0;
		
		// Lower difficulty lowers the CPU's defence, which lowers its racket speed: by 3 at
		// difficulty 0 and by 1 at difficulty 1.
		if(Game.difficulty == 0)
			subtraction = 3;
		else if(Game.difficulty == 1)
			subtraction = 1;
		
		setDefence (Game.getCpuTeam().Defesa - subtraction);
		setAttack (Game.getCpuTeam().Ataque);
		setForce(Game.getCpuTeam().Forca);

		// calculateMagnitudeAttack reads Attack, so setAttack has to run before it.
		isSceneGlow = (Global.getScene() == Global.Scene.s_glow);
		configureRacket ();
		
		calculateBounds();
		calculateMagnitudeAttack ();
	}
	
	// Colours the rubbers with the team colour; in the glow scene also the handle and base.
	public void configureRacket(){
		Material xMat;
		xMat = transform.Find("rubber_back").gameObject.renderer.material;
		xMat.color = Game.getCpuTeam().color;
		xMat = transform.Find("rubber_front").gameObject.renderer.material;
		xMat.color = Game.getCpuTeam().color;
		if (isSceneGlow) {
			xMat = transform.Find("handle").gameObject.renderer.material;
			xMat.color = Game.getCpuTeam().color;
			xMat = transform.Find("base").gameObject.renderer.material;
			xMat.color = Game.getCpuTeam().color;
		} 
	}

	public void init ()
	{
		racket.init();
		setIsBeat (false);
		setIsBack(false);
		setIsReleaseBallService (false);
		setTimeReleaseService (0f);
		setIsReturnService (true);
	}
	
	void FixedUpdate()
	{
		racket.update ();
	}
	
	void Update ()
	{
		if (racket.getIsServing () && !racket.getIsServed()) {
			beatService ();
		} else {
			beat ();
		}
	}

	private void beat()
	{
		if (racket.getIsFollowing ()) {
			Vector3 posBall = xTransformBall.position;
			Vector3 posRacket = racket.position();
			
			float distanceWithBall = Vector3.Distance(posRacket, posBall);
			float distanceRange = 0.3f;
			// When the ball comes within 0.3 units, the CPU aims once per following phase and
			// swings. If it is not already returning, it stops the swing after 1 s.
			if ( distanceWithBall <= distanceRange) {
				if(!tookAim)
				{
					toAim();
					tookAim = true;
				}
				setIsBeat(true);
				if(!isBack)
					Invoke("setFalseIsBeat", 1f);
			}
		}else{
			tookAim = false;
		}
		
		racket.beat (isBeat);		
	}
	
	private void beatService()
	{
		// The first call only releases the ball for the serve. The strike comes later, once
		// getCanStrikeService allows it.
		if(!racket.getIsStartedService() && !isReleaseBallService){
			realeaseBallService();
			return;
		}
		if (!getCanStrikeService ())
			return;
		
		racket.setForce (forceService);
		racket.toAim (new Vector3 (0f, 0f, 0f), 0f, 0f);
		setIsBeat (true);
		if (racket.getIsServed ())
			setFalseIsBeat ();
		racket.beat (isBeat);
	}
	
	private void realeaseBallService()
	{
		racket.beat (true);
		racket.beat (false);
		setTimeReleaseService (Time.time);
		setIsReleaseBallService (true);
	}
	
	private void calculateBounds ()
	{
		inicialLimitTablePlayer_X = sideTablePlayer.collider.bounds.center.x - sideTablePlayer.collider.bounds.extents.x;
		finalLimitTablePlayer_X = sideTablePlayer.collider.bounds.center.x + sideTablePlayer.collider.bounds.extents.x;
		
		centerTablePlayer = sideTablePlayer.collider.bounds.center;
		extentsTablePlayer = sideTablePlayer.collider.bounds.extents;
	}
	
	private void toAim()
	{
		//verify that the player has no attack speed.
		bool isConsidered = player.racket.getForceHitBall() > magnitudeAttack;
		if (isReturnService) {
			isConsidered = true;
			setIsReturnService(false);
		}
		
		//positions that will be used
		Vector3 posPlayer = xTransformPlayer.position;
		Vector3 posBall = xTransformBall.position;
			
		//if the attack speed was not considered, that is not a dangerous ball, the CPU will return a ball gently
		if (!isConsidered) {					//check if the speed is considered large.
			
			//define the cpu player speed.
			float radiusSpeed = racket.getForceMax () - racket.getForceMin();
			float recordSpeed = radiusSpeed * (Force / 10f);
			// The force is between half and all of recordSpeed. Example: a force range of 10 with
			// Force 6 gives recordSpeed 6 and a random value from 3 to 6.
			float valueRandomForce = Random.Range (0f, recordSpeed * 0.5f) + recordSpeed * 0.5f;
			float valueRandomSpin = 0f;
			float typeEffect = 0f;
			float forceSpin = 0f;
			
			if(Attack >= 7 && Game.difficulty >= 1)	//Conditions for effect
			{

				// Spin is only possible for strong attackers above the lowest difficulty. Range(0,
				// 5) returns whole values from 0 to 4, so spin is added about one time in five.
				typeEffect = Random.Range(0, 5);
				forceSpin = Mathf.Clamp( Random.Range(0.5f, 1f), 0.5f, 1f );
				
				if(typeEffect == 0)
					valueRandomSpin = Random.Range(0.1f, 0.6f);
			}
			
			racket.setForce(racket.getForceMin() + valueRandomForce);
			
			//Calling method that defines the destination
			Vector3 newDestine = calculateDestine(posPlayer, posBall);
			//Calling method that defines the attack speed.
			float valueVelocity = calculateVelocity (newDestine, posBall);
			//Calling the method that defines the attack in the correct direction.
			float valueSignal = checkDirection (newDestine.x, posBall.x);
			racket.toAim (new Vector3 (valueVelocity * valueSignal, 0f, 0f), valueRandomSpin, forceSpin);
		} else {	//if speed has been considered
			
			/*		(AVOID)	*/
			float radiusSpeed = racket.getForceMax () - racket.getForceMin(); //get the speed space of the racket
			racket.setForce(racket.getForceMin() + radiusSpeed * 0.5f); //define in the racket the record speed.
			// The random upper bound is exclusive. With Attack at 3 or below the result is always
			// 1, so the ball goes to the table centre only when it lies outside the table's x
			// range.
			int probabilityOfAvoiding = Random.Range(1, Mathf.RoundToInt(Attack * 0.5f));	//uses the level of attack of the racket if you want to exit
																							//of the court to not attack the ball.
			
			if(posBall.x <= inicialLimitTablePlayer_X || posBall.x >= finalLimitTablePlayer_X || probabilityOfAvoiding > 1){
				Vector3 newDestine = new Vector3(centerTablePlayer.x, centerTablePlayer.y, centerTablePlayer.z);
				float valueVelocity = calculateVelocity(newDestine, posBall);
				float signal = checkDirection(newDestine.x, posBall.x);
				racket.toAim(new Vector3(valueVelocity * signal, 0f,0f), 0f, 0f);
			}else{
				racket.toAim (new Vector3 (0f, 0f, 0f), 0f, 0f);
			}
			/*     ---  END  ---  */
		}
	}
	
	// Think that the Vector3 is a moviment in the table, or space,of side right or side left
	private Vector3 calculateDestine(Vector3 aPosPlayer, Vector3 aPosBall)
	{
		int moviment = Global.side_right;	//this variable checks the side where the player is now.
		
		if(aPosPlayer.x < centerTablePlayer.x){
			moviment = Global.side_left;
		}else if(aPosPlayer.x > centerTablePlayer.x){
			moviment = Global.side_right;
		}
		
		
		
		float newDestineX = 0f;
		//This variable calculates the area where the CPU player will diminish the move
		float partAttack = (extentsTablePlayer.x - extentsTablePlayer.x * 0.2f) * (Attack / 10f); 
		//define the area of that the CPU is now
		float inicialLimitAttack = Mathf.Clamp(aPosPlayer.x - partAttack, inicialLimitTablePlayer_X, finalLimitTablePlayer_X); 
		
		float attackPlayer_L = aPosPlayer.x - partAttack * Attack / 10f;
		float attackPlayer_R = aPosPlayer.x + partAttack * Attack / 10f;
		
		//calculates the destination
		int sideDestine = Global.side_left;
		
		// Range(1, 3) returns 1 or 2, which gives a 50/50 choice of side.
		int prob = Random.Range (1, 3);
		if (prob == 1) {	//probability of 50% to choose the side where the ball that the player is, or the contrary side of the player
			sideDestine = Global.side_right;
		} else {
			sideDestine = Global.side_left;
		}
		
		// Higher Attack makes it more likely to aim toward the side the player stands on. With
		// Attack 2 or below the coin-flip side is always kept.
		int calculadeDestine = Random.Range (1, Attack);
		if (calculadeDestine > 1) {	//calculating the position where the player is moving, defines that if the value of the
									//Attack is equal or less than 3 will be a probability of 30% to hit in a vacant spot
			sideDestine = moviment;
		}
		
		//Define the destination where the ball will be hit
		if (sideDestine == Global.side_right) {
			newDestineX = Random.Range(inicialLimitAttack, attackPlayer_L);
		} else {
			newDestineX = Random.Range(aPosPlayer.x, attackPlayer_R);
		}
		
		Vector3 posDestine = new Vector3(newDestineX, centerTablePlayer.y, centerTablePlayer.z);
		
		return posDestine;
	}
	
	private float calculateVelocity(Vector3 aDestine, Vector3 aPosBall)
	{
		//speed proportion of the ball to the time that takes to hit on table, for keep the balance of the speed 
		float speedProportion = Vector3.Distance(aDestine, aPosBall)/racket.getForce();
		
		float velocity = (Mathf.Abs(aDestine.x - aPosBall.x) / speedProportion);
		// The 0.8 factor keeps the lateral speed below the exact value for that distance.
		return velocity * 0.8f;
	}
	
	private float checkDirection(float aPosDestineX, float aPosBallX)
	{
		// The side constants are used as ±direction signs for the x velocity.
		float signal = Global.side_right;
		if(aPosDestineX >= aPosBallX)
			signal = Global.side_right;
		else if(aPosDestineX < aPosBallX)
			signal = Global.side_left;
		
		return signal;
	}
	
	void setFalseIsBeat()
	{
		racket.setIsFollowing (false);
		setIsBeat (false);
		setIsBack (true);
	}
	
	void setIsBack(bool aIsBack)
	{
		isBack = aIsBack;
	}
	
	void setIsBeat(bool aIsBeat)
	{
		isBeat = aIsBeat;
		if(aIsBeat)
			setIsBack(false);
	}
	
	private void setTimeReleaseService(float aValue)
	{
		timeReleaseService = aValue;
	}
	
	private void setIsReleaseBallService(bool aValue)
	{
		isReleaseBallService = aValue;
	}
	
	private bool getCanStrikeService()
	{
		bool strike = racket.position().y < xTransformBall.position.y;
		
		// The serve is struck only after timeOutService (1.2 s) from the release, and only while
		// the ball is above the racket.
		return ((timeReleaseService + timeOutService < Time.time) && strike);
	}
	
	public void setDefence (int aDefense)
	{
		Defense = aDefense;
		float speedSpace = racket.getSpeedMax() - racket.getSpeedMin();
		// Defense 0..10 maps linearly onto the racket's speed range. Example: range 2..6 with
		// Defense 5 gives 4.
		racket.setSpeed (racket.getSpeedMin() + speedSpace * aDefense / 10f);
	}
	
	public void setAttack (int aAttack)
	{
		Attack = aAttack;
	}
	
	public void setForce (int aForce)
	{
		Force = aForce;
		
		// The service force is always the middle of the force range, whatever the team's Force
		// value.
		float forceSpace = racket.getForceMax () - racket.getForceMin();
		forceService = forceSpace * 0.5f + racket.getForceMin();
	}
	
	private void setGame(GameObject aGame)
	{
		racket.setGame (aGame);
	}
	
	private void setMagnitudeAttack(float aValue)
	{
		magnitudeAttack = aValue;
	}
	
	private void calculateMagnitudeAttack () {
		float forceSpace = racket.getForceMax() - racket.getForceMin();
		forceSpace = racket.getForceMin() + forceSpace * 0.5f;	//50% of the force;
		
		magnitudeAttack = forceSpace;
		float pathAttackPositive = 0f;
		
		if (Game.difficulty == 0)
			pathAttackPositive = 0.2f;
		else if (Game.difficulty == 1)
			pathAttackPositive = 0.3f;
		else if (Game.difficulty == 2)
			pathAttackPositive = 0.4f;
		
		// Starts at the middle of the force range and raises it by up to 20/30/40 % depending on
		// difficulty, scaled by Attack. Example: 5 × (1 + 0.8 × 0.3) = 6.2.
		magnitudeAttack = magnitudeAttack + (Attack/ 10f) * pathAttackPositive * magnitudeAttack;
	}
	
	public void collisionBall ()
	{
		racket.collisionBall ();
		racket.setIsFollowing (false);
	}
	
	public void hitTable()
	{
		racket.OnKickedInSide ();
	}
	
	public void setService(bool aValue)
	{
		racket.setService (aValue);
	}
	
	public void stop()
	{
		racket.stop ();
	}
	
	public void setIsReturnService(bool aValue)
	{
		isReturnService = aValue;
	}
}
