/*
 * Referees a table tennis rally and runs the match flow around it. Other components report each
 * ball contact through Collisions, and setTypeColl keeps the last two contacts, updates the
 * hitting player and lets rules judge that pair. rules raises point or repeat-service events
 * through eventGame. eventGame pauses input, updates Scoring, asks the GUI to show the result and
 * starts the selectServer coroutine. After a delay, selectServer resets rackets, ball and camera
 * and assigns the next server. When a player wins the match, GameTerminator hands off to the menu
 * or the tournament flow.
 */
using UnityEngine;
using System.Collections;

public class ControlGame : MonoBehaviour
{
	
	private Player RacketObject_R;
	private Cpu RacketObject_L;
	private Bola ballObject;
	private Cam camObject;
	
	public GameObject racket_R, racket_L;
	public GameObject cam, ball;
	public GUIGame guiGame;
	public MenuGame menu;
	public GUISkin skin;

	public enum PeriodGame : int{ pg_beginning, pg_end }
	/// <summary>
	/// Static, so it can be read without a reference to this component; Start resets it to
	/// pg_beginning and GameTerminator sets pg_end just before leaving the match.
	/// </summary>
	public static PeriodGame periodGame = PeriodGame.pg_beginning;
	
	public enum TypeEvent : int{ te_point, te_startGame, te_newSet, te_newService, te_repeatService, te_fineshedGame }
	
	
	private Texture2D tex_player, tex_cpu;
	private Rect GUI_point_player;
	private Rect GUI_point_cpu;
	/// <summary>
	/// Each rules call resets it to a single space before any check runs.
	/// </summary>
	private string foul = " ";
	
	/// <summary>
	/// movePlayer is the player credited with the latest racket contact, or the current server;
	/// setMovePlayer shifts the previous value into movePlayerOLD, so the pair tells whether two
	/// consecutive racket reports came from the same side.
	/// </summary>
	private Global.Player movePlayer;
	private Global.Player movePlayerOLD;
	private Global.Player playerWinnerSet;
	
	/// <summary>
	/// The previous and latest reported contacts; rules judges only this pair, and initMove clears
	/// both to tcUnknow before each rally.
	/// </summary>
	private Global.TypeCollision typeColl_OLD = Global.TypeCollision.tcUnknow;
	private Global.TypeCollision typeColl = Global.TypeCollision.tcUnknow;
	private const float timeSelectServer = 1.5f;
	private const float timeTerminateGame = 2f;
	private bool isServing = false;
	private bool isStartedServing = false;
	private bool isServed = false;
	private bool isPaused = false;
	/// <summary>
	/// Services in a row by lastPlayerServer, kept between 0 and 2: setService sets it to 1 for a
	/// new server or raises it to at most 2, and selectServer switches server when it reaches 2.
	/// </summary>
	private int countServices = 0;
	private Global.Player lastPlayerServer;
	/// <summary>
	/// Whoever served first in the current set; the next set starts with the other player.
	/// </summary>
	private Global.Player playerStartedLastSet;
	private Scoring scoring;
	/// <summary>
	/// Set once the finished-game event reaches callGUI; after that the Escape and Menu keys no
	/// longer open the menu.
	/// </summary>
	private bool isGameOver = false;
	private GUIText guitext;
	
	
	void Awake()
	{
		// Disable Gui Layout for increase performance.
		useGUILayout = false;

		//loading class objects
		RacketObject_R = racket_R.GetComponent("Player") as Player;
		RacketObject_L = racket_L.GetComponent("Cpu") as Cpu;
		ballObject = ball.GetComponent("Bola") as Bola;
		camObject = cam.GetComponent("Cam") as Cam;
		
		ballObject.setControlGame(this);
	}

	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
		{
			if(!isGameOver)
				callMenu();
		}
				
	}
	
	void OnLevelWasLoaded(int level)
	{
		
	}

	/// <summary>
	/// Toggles the pause menu: when the menu is inactive it gets the current scoring, is paused and
	/// activated; while it is active, menu.start is called instead.
	/// </summary>
	private void callMenu()
	{
		if(!menu.gameObject.active)
		{
			menu.setScoring(scoring);
			menu.pause();
			menu.gameObject.active = true;
		}else
		{
			menu.start();
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		setIsGameOver(false);
		configureTextures();
		// Created before startGame because the te_startGame event goes through callGUI, which
		// reads the scores from it.
		scoring = new Scoring(Game.bestOf);
		init();
		startGame();
		periodGame = PeriodGame.pg_beginning;
	}

	public void init()
	{
		initMove();
	}

	private void startGame()
	{
		// With countServices at 0, setService ends with it at 1 whether or not lastPlayerServer
		// already holds pRight: the else branch sets 1, and addCountServices raises 0 to 1.
		countServices = 0;
		setService (Global.Player.pRight);
		setPlayerStartedLastSet (Global.Player.pRight);
		eventGame (TypeEvent.te_startGame, Global.Player.pRight);
	}

	private void configureTextures()
	{
		// A team with a null name is treated as unset and replaced with a default team before its
		// flag is loaded.
		if(Game.playerTeam.Nome == null)
			Game.playerTeam = Team.loadTeam("Orange");
		
		if(Game.cpuTeam.Nome == null)
			Game.cpuTeam = Team.loadTeam("Blue");
		
		tex_player = loadTextureOfFlag(Game.playerTeam);
		tex_cpu	= loadTextureOfFlag(Game.cpuTeam);
	}

	public void initMove()
	{
		typeColl_OLD = Global.TypeCollision.tcUnknow;
		typeColl = Global.TypeCollision.tcUnknow;
		RacketObject_R.init();
		RacketObject_L.init();
		ballObject.init();
		camObject.init();
		setIsPaused (false);
	}

	private void rules()
	{
		// foul records which check fired. Rules 12 and 13 return at once, so rules 8 and 9, which
		// judge the same pair, do not give a second point for it.
		foul = " ";
		
		//verification uses the last variations of the collisions.
		bool tocouRacket = typeColl == Global.TypeCollision.tcRacket_R || typeColl == Global.TypeCollision.tcRacket_L;
		// Each flag says whether the latest contact (or, with _old, the previous one) was with a
		// racket, a table half or the net; the checks below combine them.
		bool tocouRacket_old = typeColl_OLD == Global.TypeCollision.tcRacket_R || typeColl_OLD == Global.TypeCollision.tcRacket_L;
		bool tocouTable = typeColl == Global.TypeCollision.tcTable_R || typeColl == Global.TypeCollision.tcTable_L;
		bool tocouTable_old = typeColl_OLD == Global.TypeCollision.tcTable_R || typeColl_OLD == Global.TypeCollision.tcTable_L;
		bool tocouNet = typeColl == Global.TypeCollision.tcNet;
		bool tocouNet_old = typeColl_OLD == Global.TypeCollision.tcNet;
		
		// While serving, only the two service checks run, and only after serviceServed has set
		// isServed; exitService ends the serving phase, after which the rally checks apply.
		if(isServing)
		{
			if (isServed)
			{
				//checked if the service is valid
				if(tocouTable_old && tocouNet){ 														//rule 3
					// Table then net during a serve is a let: te_repeatService makes the same
					// server serve again and no point is given.
					foul = "regra 3";
					eventGame(TypeEvent.te_repeatService, movePlayer);
				}else if(tocouTable_old && tocouTable && typeColl == typeColl_OLD) {					//rule 11 check
					eventGame(TypeEvent.te_point, Global.invertPlayer(movePlayer));
					foul = "regra 11";
				}
			}
		}else{
			// movePlayerOLD equal to movePlayer means the racket just reported belongs to the side
			// recorded before it, so net then that racket is judged against that side.
			if(tocouNet_old && tocouRacket && movePlayerOLD == movePlayer){							//rule 12 check
				eventGame(TypeEvent.te_point, Global.invertPlayer(movePlayerOLD));
				foul = "regra 12";
				return;
			}
			if(tocouTable_old && tocouRacket && movePlayerOLD == movePlayer){ 							//rule 13 check
				eventGame(TypeEvent.te_point, Global.invertPlayer(movePlayerOLD));
				foul = "regra 13";
				return;
			}
			// Two racket contacts in a row: both branches give the point against movePlayer, the
			// owner of the latest racket, whether the two rackets are the same or different.
			if(tocouRacket && tocouRacket_old){													//verification of the collisions with 2 times the rackets
				if(typeColl == typeColl_OLD){ 													    //rule 1 check
					foul = "regra 1";
					eventGame(TypeEvent.te_point, Global.invertPlayer(movePlayer));
				}else if(typeColl != typeColl_OLD){ 												//rule 2 check
					foul = "regra 2";
					eventGame(TypeEvent.te_point, Global.invertPlayer(movePlayer));
				}
			}else if(tocouTable && tocouTable_old && typeColl == typeColl_OLD){						//rule 4 check
				foul = "regra 4";
				if(typeColl == Global.TypeCollision.tcTable_R){
					eventGame(TypeEvent.te_point, Global.invertPlayer(Global.Player.pRight));
				}else{
					eventGame(TypeEvent.te_point, Global.invertPlayer(Global.Player.pLeft));
				}
			}
			// A racket contact followed by that racket's own table half (right racket then right
			// half, or left then left) counts against the hitter.
			if(tocouRacket_old && tocouTable){													//check after hit the table of the correct side
				if(typeColl_OLD == Global.TypeCollision.tcRacket_R && typeColl == Global.TypeCollision.tcTable_R) {		//rule 5 check
					foul = "regra 5";
					eventGame(TypeEvent.te_point, Global.invertPlayer(Global.Player.pRight));
				}else if(typeColl_OLD == Global.TypeCollision.tcRacket_L && typeColl == Global.TypeCollision.tcTable_L) {//rule 5 check
					foul = "regra 5";
					eventGame(TypeEvent.te_point, Global.invertPlayer(Global.Player.pLeft));
				}
			} 
			// A net contact followed by a tcUnknow report counts against movePlayer, the last
			// hitter.
			if(tocouNet_old && typeColl == Global.TypeCollision.tcUnknow){						//rule 7 check
				foul = "regra 7";
				eventGame(TypeEvent.te_point, Global.invertPlayer(movePlayer));
			}else if(tocouNet_old && tocouRacket){ 											    //rule 8 check
				foul = "regra 8";
				if(typeColl == Global.TypeCollision.tcRacket_R){
					eventGame(TypeEvent.te_point, Global.invertPlayer(Global.Player.pRight));
				}else{
					eventGame(TypeEvent.te_point, Global.invertPlayer(Global.Player.pLeft));
				}
			}else if(tocouTable_old && tocouRacket){ 											//rule 9 check
				foul = "regra 9";
				if(movePlayerOLD == getPlayerFromRacket(typeColl))
					eventGame(TypeEvent.te_point, Global.invertPlayer(movePlayerOLD));
			}else if(tocouNet_old && tocouRacket){												//rule 10 check
				foul = "regra 10";
				if(movePlayerOLD == getPlayerFromRacket(typeColl))
					eventGame(TypeEvent.te_point, Global.invertPlayer(movePlayerOLD));
			}
		}
		//Check if the last hit is racket gives point
		if(tocouRacket_old && typeColl == Global.TypeCollision.tcUnknow) {						//rule 6 check
			// This check runs in the serving phase too: a racket contact followed by tcUnknow
			// counts against movePlayer.
			foul = "regra 6";
			eventGame(TypeEvent.te_point, Global.invertPlayer(movePlayer));
		}
		//Check if the last hit is table gives point
		if(tocouTable_old && typeColl == Global.TypeCollision.tcUnknow){
			// A table contact followed by tcUnknow is scored by the half touched last. Example:
			// last contact tcTable_L with movePlayer pRight gives pRight the point; with any other
			// movePlayer the point goes to Global.invertPlayer of it. tcTable_R mirrors this with
			// pLeft.
			if(typeColl_OLD == Global.TypeCollision.tcTable_L){
				if(movePlayer == Global.Player.pRight){
					eventGame(TypeEvent.te_point, movePlayer);
				}else{
					eventGame(TypeEvent.te_point, Global.invertPlayer(movePlayer));
				}
			}else if(typeColl_OLD == Global.TypeCollision.tcTable_R){
				if(movePlayer == Global.Player.pLeft){
					eventGame(TypeEvent.te_point, movePlayer);
				}else{
					eventGame(TypeEvent.te_point, Global.invertPlayer(movePlayer));
				}
			}
			foul = "foi ponto";
		}
	}
	
	/// <summary>
	/// Any value other than tcRacket_R, including table, net or tcUnknow, maps to pLeft.
	/// </summary>
	private Global.Player getPlayerFromRacket(Global.TypeCollision aRacket)
	{
		if(aRacket == Global.TypeCollision.tcRacket_R)
			return Global.Player.pRight;
		else
			return Global.Player.pLeft;
	}
	
	/// <summary>
	/// Only racket contacts change the hitter; table, net and tcUnknow reports leave movePlayer and
	/// movePlayerOLD as they were.
	/// </summary>
	private void changePlayer()
	{
		if(typeColl == Global.TypeCollision.tcRacket_R){
			setMovePlayer(Global.Player.pRight);
		}else if(typeColl == Global.TypeCollision.tcRacket_L){
			setMovePlayer (Global.Player.pLeft);
		}
	}
	
	private void setMovePlayer(Global.Player aPlayer)
	{
		movePlayerOLD = movePlayer;
		movePlayer = aPlayer;
	}
	
	/// <summary>
	/// Leaving the serving phase also clears the started and served flags, so the next serve starts
	/// from a clean state; entering it passes the serving state to the ball.
	/// </summary>
	void setIsServing (bool aIsServing)
	{
		isServing = aIsServing;
		if (!isServing) {
			setIsStartedServing (false);
			setIsServed (false);
		} else {
			ballObject.setIsServing(true);
		}
	}

	public bool getIsServing()
	{
		return isServing;
	}

	private void setIsStartedServing(bool aIsStartedServing)
	{
		isStartedServing = aIsStartedServing;
	}
	
	private void setIsServed(bool aIsServed)
	{
		isServed = aIsServed;
	}
	
	private void actionPause() {
		setIsPaused (true);
	}
	
	/// <summary>
	/// Returns whether this point finished a set. A match win takes precedence over the set result,
	/// so only one of the three hooks runs per point.
	/// </summary>
	private bool addPoint(Global.Player aPlayer)
	{
		bool isSet = scoring.addPointPlayer (aPlayer);
		bool haveWinner = scoring.weHaveAWinner ();
		
		if (haveWinner) 
			OnWinnerGame();
		else if (isSet)
		{
			setWinnerSet(aPlayer);
			OnWinnerSet();
		}
		else
			OnCheckPoint ();
		
		return isSet;
	}
	
	/// <summary>
	/// Every event except te_startGame stops both rackets and pauses, so Collisions ignores further
	/// contacts until initMove in selectServer unpauses. A point that ends the match re-enters with
	/// te_fineshedGame and returns, so the GUI is called once, from the inner call, and no serve is
	/// scheduled.
	/// </summary>
	private void eventGame(TypeEvent aEvent, Global.Player aPlayer)
	{
		AnimateCamera (aEvent, aPlayer);
		if (aEvent != TypeEvent.te_startGame) {
			RacketObject_R.stop();
			RacketObject_L.stop();
			actionPause ();
		}
		if (aEvent == TypeEvent.te_fineshedGame) {
			RacketObject_L.stop();
			RacketObject_R.stop();
		} else if (aEvent == TypeEvent.te_point) {
			bool isSet = addPoint (aPlayer);
			if (scoring.weHaveAWinner ()) {
				eventGame(TypeEvent.te_fineshedGame, aPlayer);
				return;
			} else if (isSet) {
				StartCoroutine (selectServer (TypeEvent.te_newSet));	//change the server
				// Reported to callGUI as te_newSet so the new-set message is shown instead of a
				// point message.
				aEvent = TypeEvent.te_newSet;	//ajust to new set
			} else
				StartCoroutine (selectServer (TypeEvent.te_newService));//keeps the server
				
		}else if(aEvent == TypeEvent.te_repeatService){
			StartCoroutine (selectServer (TypeEvent.te_repeatService));//keeps the server
		}
		
		callGUI (aEvent, aPlayer);
	}
	
	/// <summary>
	/// The camera's intro animation plays only at the start of the match and at each new set.
	/// </summary>
	private void AnimateCamera(TypeEvent aEvent, Global.Player aPlayer)
	{
		if (aEvent == TypeEvent.te_newSet || aEvent == TypeEvent.te_startGame)
			camObject.AnimateIN ();
	}
	
	/// <summary>
	/// Picks one message by priority: match end (win when pRight won, lose otherwise), game point,
	/// point won or lost by the right player, then new set; any other event shows tgi_none. The
	/// score fields are filled from scoring in every case.
	/// </summary>
	private void callGUI(TypeEvent aEvent, Global.Player aPlayer)
	{
		//define the type of point
		GUIGame.GUIGameInfo infos;
		infos = new GUIGame.GUIGameInfo ();
		infos.info = GUIGame.TGameInfo.tgi_none;
		
		//testa se o ponto foi de encerramento
		if(aEvent == TypeEvent.te_fineshedGame) {
			// Flagged before the terminator coroutine starts, so Escape cannot open the menu
			// during its wait.
			setIsGameOver(true);
			StartCoroutine(GameTerminator());
			if(aPlayer == Global.Player.pRight){
				infos.info = GUIGame.TGameInfo.tgi_win;
			}else{
				infos.info = GUIGame.TGameInfo.tgi_lose;
			}
		} else
		if (aEvent == TypeEvent.te_point && scoring.getIsGamePoint ())
			infos.info = GUIGame.TGameInfo.tgi_gamePoint;
		else
		if (aEvent == TypeEvent.te_point && aPlayer == Global.Player.pRight)
			infos.info = GUIGame.TGameInfo.tgi_Point_won;
		else if (aEvent == TypeEvent.te_point && aPlayer == Global.Player.pLeft)
			infos.info = GUIGame.TGameInfo.tgi_Point_lost;
		else if (aEvent == TypeEvent.te_startGame || aEvent == TypeEvent.te_newSet)
			infos.info = GUIGame.TGameInfo.tgi_new_set;
		
		//sets the points set the players
		infos.points_R = scoring.getPointsPlayerR ();
		infos.points_L = scoring.getPointsPlayerL ();
		infos.sets_R = scoring.getSetsPlayerR ();
		infos.sets_L = scoring.getSetsPlayerL ();
		// The right side shows the human team's flag and the left the CPU's, matching
		// RacketObject_R as Player and RacketObject_L as Cpu.
		infos.flag_R = tex_player;
		infos.flag_L = tex_cpu;
		infos.sets_count = scoring.getCountSets ();
		
		//GUI calling
		guiGame.showGUI (infos);
	}
	
	private void OnCheckPoint()
	{
	}
	
	private void OnWinnerSet()
	{
	}

	private void OnWinnerGame()
	{
	}
	
	private void setWinnerSet(Global.Player aPlayer)
	{
		playerWinnerSet = aPlayer;
	}
	
	/// <summary>
	/// Stops the rackets, waits timeSelectServer (1.5 s), then resets the rally and assigns the
	/// server. Worked sequence: after a server's first point countServices is 1, so the same server
	/// is set again and it becomes 2; after the next point it equals 2, so the other player serves
	/// and it is reset to 1, giving two serves each.
	/// </summary>
	private IEnumerator selectServer(TypeEvent aEvent)
	{
		stopRackets ();
		yield return new WaitForSeconds(timeSelectServer);
		initMove();
		
		if (aEvent == TypeEvent.te_repeatService) {	//repeats service
			// A let does not count as a service: setService counts it again.
			countServices--;
			// For example, 2 drops to 1 and setService brings it back to 2, so the switch still
			// comes after the same number of counted serves.
			setService (lastPlayerServer);
		} else if (aEvent == TypeEvent.te_newSet) {	//change the server
			// The new set's server is chosen against who started the previous set, not against the
			// last server.
			Global.Player xPlayer = Global.invertPlayer(playerStartedLastSet);
			setService (xPlayer);
			setPlayerStartedLastSet(xPlayer);
		}
		else
		if (countServices == 2) 
		{ 				//switch servers
			if (lastPlayerServer == Global.Player.pRight)
				setService (Global.Player.pLeft);
			else
				setService (Global.Player.pRight);
		}
		else
			setService (lastPlayerServer);
	}
	
	/// <summary>
	/// Order matters: the count is compared with lastPlayerServer before setLastPlayerServer
	/// overwrites it. setMovePlayer makes the server the current hitter, which rules uses to judge
	/// the serve.
	/// </summary>
	private void setService(Global.Player aPlayer)
	{
		if (aPlayer == lastPlayerServer)
			addCountServices ();
		else
			countServices = 1;
		
		setLastPlayerServer (aPlayer);
		setMovePlayer (aPlayer);
		setIsServing (true);
		
		if (aPlayer == Global.Player.pRight)
			RacketObject_R.setService (true);
		else if (aPlayer == Global.Player.pLeft)
			RacketObject_L.setService (true);
	}
	
	private void setTypeColl(Global.TypeCollision aTypeColl)
	{
		// The old value is shifted before the new one is stored; changePlayer then runs before
		// rules, so the checks see the hitter for this contact.
		typeColl_OLD = typeColl;
		typeColl = aTypeColl;
		
		changePlayer ();
		rules();
	}
	
	private void setIsPaused(bool aIsPaused)
	{
		isPaused = aIsPaused;
	}
	
	private void addCountServices()
	{
		if (countServices < 2)
			countServices++;
	}
	
	private void setLastPlayerServer(Global.Player aPlayer)
	{
		lastPlayerServer	= aPlayer;
	}
	
	private void setPlayerStartedLastSet(Global.Player aPlayer)
	{
		playerStartedLastSet = aPlayer;
	}
	
	/// <summary>
	/// Only a report from the current movePlayer's side ends the serving phase; a report from the
	/// other side is ignored.
	/// </summary>
	public void exitService(int aSide)
	{
			if (movePlayer == Global.Player.pRight && aSide == Global.side_right)
				setIsServing (false);
			else if (movePlayer == Global.Player.pLeft && aSide == Global.side_left)
				setIsServing (false);
	}
	
	/// <summary>
	/// Turns on the service checks in rules and makes the camera follow the ball.
	/// </summary>
	public void serviceServed()
	{
		setIsServed (true);
		camObject.setIsFollowBall (true);
	}
	
	/// <summary>
	/// Any side value other than Global.side_right goes to the left (CPU) racket.
	/// </summary>
	public void collisionBalltable(int aSide)
	{
		if (aSide == Global.side_right)
			RacketObject_R.hitTable ();
		else
			RacketObject_L.hitTable ();
	}
	
	/// <summary>
	/// Contacts reported while paused, between an event and the next initMove, are dropped and do
	/// not shift the collision pair.
	/// </summary>
	public void Collisions (Global.TypeCollision aTypeCol)
	{
		if (!isPaused)
			setTypeColl (aTypeCol);
	}
	
	public Texture2D loadTextureOfFlag (Team aTeam)
	{
		if(!aTeam.isCountry)
			return Team.getFlag (aTeam.Nome);
		else
			return Team.getFlag(aTeam.Nome);
	}
	
	void setIsGameOver(bool aValue)
	{
		isGameOver = aValue;
	}
	
	void stopRackets()
	{
		RacketObject_L.stop();
		RacketObject_R.stop();
	}

	IEnumerator GameTerminator()
	{
		// A friendly match waits timeTerminateGame (2 s) and then shows the menu. Tournaments wait one
		// second less and then go to the tournament flow.
		if (Game.typeGame == Game.TypeGame.tg_friendly)
			yield return new WaitForSeconds(timeTerminateGame);
		else
			yield return new WaitForSeconds(timeTerminateGame - 1);

		// Set before the hand-off so any code reading the static periodGame sees the match as
		// ended.
		periodGame = PeriodGame.pg_end;
		if (Game.typeGame == Game.TypeGame.tg_friendly)
			callMenu ();
		else
			callTournament ();

	}
	
	/// <summary>
	/// Only amateur and world tournaments act here; other game types do nothing. Both open the menu
	/// in loading state, report the result to the cup and load the Menu scene.
	/// </summary>
	void callTournament()
	{
		if(Game.typeGame == Game.TypeGame.tg_amateur)
		{
			menu.setIsLoading(true);
			callMenu();
			
			MenuManager.tournamentWhoCalled = true;
			
			int pointWin = (scoring.getWinner() == Global.Player.pRight ? 0 : 1);
			// Result record for the cup: winner flag (0 when the right player won, 1 otherwise),
			// then sets and total points of the right player, then sets and total points of the
			// left.
			int[] model = {pointWin,scoring.getSetsPlayerR(), scoring.getTotalPointsPlayer_R(),scoring.getSetsPlayerL(), scoring.getTotalPointsPlayer_L()};
	
			Game.amateurCup.ExecutaFase(model);
			
			// If Fase equals this value after ExecutaFase, a trophy is added with the player's
			// classification from Elimination1.
			if(Game.amateurCup.Fase == 6)
			{
				int classificacao = Game.amateurCup.Elimination1.RetornaClassificaoPlayer();
				Galery.addTrophy(classificacao, Game.TypeGame.tg_amateur);
			}
			MenuGame.isShowingMenu = false;
			Application.LoadLevel("Menu");			
		}
		else if(Game.typeGame == Game.TypeGame.tg_world)
		{
			menu.setIsLoading(true);
			callMenu();
			
			MenuManager.tournamentWhoCalled = true;
			
			int pointWin = (scoring.getWinner() == Global.Player.pRight ? 0 : 1);
			int[] model = {pointWin,scoring.getSetsPlayerR(), scoring.getTotalPointsPlayer_R(),scoring.getSetsPlayerL(), scoring.getTotalPointsPlayer_L()};
			
			Game.worldCup.ExecutaFase(model);
			
			if(Game.worldCup.Fase == 7)
			{
				int classificacao = Game.worldCup.Elimination1.RetornaClassificaoPlayer();
				Galery.addTrophy(classificacao, Game.TypeGame.tg_world);
			}
			MenuGame.isShowingMenu = false;
			Application.LoadLevel("Menu");
		}
	}
	
	void OnApplicationFocus(bool focus)
	{
	}
}
