/*
 * Keeps the current match setup in static fields: the game type, both teams, the difficulty, the
 * number of sets and the cup objects. Team names from the menus become Team objects through
 * Team.loadTeam. Changing the difficulty also changes Unity's Time.timeScale.
 */
using UnityEngine;

public static class Game{
	
	public enum TypeGame { tg_friendly = 0, tg_amateur=1, tg_world=2 };
	public static TypeGame typeGame;
	
	public static Team playerTeam;
	public static Team cpuTeam;
	
	public static int difficulty	= 1;
	public static int bestOf		= 3;

	public static AmateurCup amateurCup;
	public static WorldCup worldCup;

	//type game
	public static void setTypeGame( TypeGame aValue ){
		typeGame = aValue;
	}
	//Times
	public static void setPlayerTeam( string aValue ){
		playerTeam = Team.loadTeam( aValue );
	}
	public static void setCpuTeam( string aValue ){
		cpuTeam = Team.loadTeam( aValue );
	}
	
	public static Team getPlayerTeam(){
		return playerTeam;
	}
	
	public static Team getCpuTeam(){
		return cpuTeam;
	}
	
	//dificuldade
	public static void addDifficulty(){
		int value = difficulty + 1;
		setDifficulty(value);
	}
	
	public static void decDifficulty(){
		setDifficulty(difficulty - 1);
	}
	
	/// <summary>
	/// Wraps around: any value above 2 becomes 0 and any below 0 becomes 2, so addDifficulty on
	/// HARD gives EASY. Each level also sets the game speed: 0.95, 1.0 or 1.1.
	/// </summary>
	public static void setDifficulty( int aValue ){
		
		if( aValue > 2 )
			aValue = 0;
		else if( aValue < 0 )
			aValue = 2;
		
		difficulty = aValue;
		
		if( difficulty == 0 )
			Time.timeScale = 0.95f;
		else if( difficulty == 1 )
			Time.timeScale = 1.0f;
		else if( difficulty == 2 )
			Time.timeScale = 1.1f;
	}
	
	/// <summary>
	/// Any value other than 1 or 2 reads as EASY, in this overload and the next.
	/// </summary>
	public static string getDifficulty(){
		if( difficulty == 1 )
			return "MEDIUM";
		else if( difficulty == 2 )
			return "HARD";
		
		return "EASY";
	}
	
	public static string getDifficulty( int aValue ){
		if( aValue == 1 )
			return "MEDIUM";
		else if( aValue == 2 )
			return "HARD";
		
		return "EASY";
	}
	
	//quantos sets tem a partida
	public static int changeBestOf(){
		// Toggles between 3 and 5; any other value becomes 3.
		if( bestOf == 3 )
			bestOf = 5;
		else
			bestOf = 3;
		
		return bestOf;
	}
}
