/*
 * Scores one match between a right and a left player. Each point may win a set: 11 or more with a
 * lead of 2. checkAddSet also updates the game-point flag. addSet counts sets, and checkWinner
 * ends the match at 2 sets in best of 3 or 3 in best of 5. Set points go back to zero after every
 * set except the winning one, while the running totals never reset until init.
 */
using UnityEngine;

public class Scoring {
	
	Global.Player playerWinner;
	bool haveWinner		= false;
	int pointPlayer_R 	= 0;
	int setPlayer_R		= 0;
	
	int pointPlayer_L 	= 0;
	int setPlayer_L		= 0;
	
	int pointsTotalPlayer_R = 0;
	int pointsTotalPlayer_L = 0;
	
	/// <summary>
	/// Only 3 and 5 can produce a winner; with any other value checkWinner never returns true.
	/// </summary>
	int bestOf 			= 3;
	bool isGamePoint	= false;
	
	public Scoring( int aBestOf ){
		bestOf	= aBestOf;
		init();
	}
	
	public void init(){
		// bestOf and playerWinner are not touched, so the same instance can score a new match with
		// the same format.
		pointsTotalPlayer_L = pointsTotalPlayer_R = pointPlayer_R = pointPlayer_L = setPlayer_L = setPlayer_R = 0;
		
		setHaveWinner(false);
		setIsGamePoint(false);
		
	}
	
	//add ponto para o atleta
	public bool addPointPlayer( Global.Player aPlayer ){
		// Returns true when this point also won a set.
		return addPoint(aPlayer);
	}
	
	//retorna se existe vencedor
	public bool weHaveAWinner(){
		return haveWinner;
	}	
	
	public int getPointsPlayerR(){
		return pointPlayer_R;
	}
	public int getPointsPlayerL(){
		return pointPlayer_L;
	}
	
	public int getSetsPlayerL(){
		return setPlayer_L;
	}
	
	public int getSetsPlayerR(){
		return setPlayer_R;
	}
	
	public int getCountSets(){
		// Number of the set in play: 1 before any set ends, and 3 after a 1-1 split.
		return setPlayer_L + setPlayer_R + 1;
	}
	
	//adiciona ponto
	bool addPoint( Global.Player aPlayer ){
		
    	bool addSetPlayer = false;
    	if( aPlayer == Global.Player.pRight ){
			pointPlayer_R++;
    		pointsTotalPlayer_R++;
    		if( checkAddSet( pointPlayer_R, pointPlayer_L ) )
    			addSetPlayer = true;
			
    	}else if( aPlayer == Global.Player.pLeft ){
			
			pointPlayer_L++;
    		pointsTotalPlayer_L++;
    		if( checkAddSet( pointPlayer_L, pointPlayer_R ) )
    			addSetPlayer = true;
    	}	
		
		if( addSetPlayer )
			addSet(aPlayer);
		
    	return addSetPlayer;
	}
	
	//verifica se a pontuação é suficiente para adicionar um set novo
	bool checkAddSet( int A, int B ){
		bool state = false;
		// 11-9 wins the set. 11-10 does not, and play goes on until one side leads by 2, for
		// example 13-11.
		if( A > B ){
			if( A >= 11 && ((A - B) >= 2)){
				state = true;
			}
		}
		
		// True when the scorer has at least 10 and leads without winning, for example 10-9 or
		// 12-11. 10-10 clears it, and it only reflects the player who just scored.
		if( A >= 10 && (A - B) >= 1 && !state ){
			setIsGamePoint(true);
		}else{
			setIsGamePoint(false);
		}
		
		return state;
	}
	
	//verifica se ouve um vencedor
	bool checkWinner( int A ){
		bool state = false;
		if( bestOf == 3 ){
			if( A >= 2 ){ //melhor de 3
				state = true;
			}	
		}else if( bestOf == 5 ){
			if( A >= 3 ){ //melhor de 5
				state = true;
			}
		}
		
		return state;
	}
	
	void addSet( Global.Player aPlayer ){
		if( aPlayer == Global.Player.pRight ){
			setPlayer_R ++;
			if( checkWinner( setPlayer_R ) ){
				setWinner( aPlayer );
			}
		}else if( aPlayer == Global.Player.pLeft ){
			setPlayer_L ++;
			if( checkWinner( setPlayer_L ) ){
				setWinner( aPlayer );
			}	
		}
		
		// After the winning set the points are kept, so getPointsPlayerR and getPointsPlayerL
		// still return that set's final score.
		if( !haveWinner ){
			//reset pontuação
			pointPlayer_R = 0;
			pointPlayer_L = 0;
		}
	}
	
	void setWinner( Global.Player aPlayer ){
		playerWinner = aPlayer;
		setHaveWinner( true );
	}
	
	/// <summary>
	/// Only meaningful once weHaveAWinner is true; before the first win it returns pRight, the enum
	/// default.
	/// </summary>
	public Global.Player getWinner(){
		return playerWinner;
	}
	
	void setHaveWinner( bool aValue ){
		haveWinner = aValue;
	}
	
	void setIsGamePoint( bool aValue ){
		isGamePoint = aValue;
	}
	
	public bool getIsGamePoint(){
		return isGamePoint;
	}
	public int getTotalPointsPlayer_R(){
		return pointsTotalPlayer_R;	
	}
	public int getTotalPointsPlayer_L(){
		return pointsTotalPlayer_L;	
	}
}
