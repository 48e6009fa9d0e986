/*
 * Shared constants, enums and helpers for the match: side signs, the player sides, the joystick
 * state, scene ids, collision kinds, and motion formulas that use a gravity of 9.81. The joystick,
 * the scene and teamsList are static, so every caller shares a single copy. loadTeams must run
 * before teamsList is read.
 */
using UnityEngine;
using System.Collections;

public static class Global {
	
	public const int side_up 	= 1;
	public const int side_down 	= -1;
	
	public static int side_right = 1;
	public static int side_left = -1;
	
	public static bool isSmallScreen 				= false;
	
	public static bool isVersionLite = true;
	
	public static string rootTournaments			= "tournaments/";
	
	public static ArrayList teamsList;
	
	//player
	
	public enum Player{ pRight, pLeft };
	
	//Invert player, to updating value coordenate X
	public static Player invertPlayer( Player aPlayer ){
		if( aPlayer == Player.pRight )
			return Player.pLeft;
		else
			return Player.pRight;
	}
	
	//Joystick
	
	public struct Joystick{
		public float direction;
		public float directionBuffer;
		public float spin;
		public float time;
		public bool isFire;
	};
	
	//cenario
	public enum Scene{ s_garage = 1, s_school = 2, s_stadium = 3, s_glow = 4 };
	
	public static Scene scene;
	
	/// <summary>
	/// Joystick is a struct: Global.joystick.field = value edits the shared copy, but a local
	/// copied from it changes on its own.
	/// </summary>
	public static Joystick joystick;
	
	
	//equation motion
	
	public static float calculateGravityFinalPosition_Y( float xTime ){
		// Displacement after falling from rest for xTime seconds, negative downward: 1 s gives
		// -4.905.
		return -9.81f * ( xTime * xTime ) / 2;
	}
	
	public static float calculateGravityTime_Y( float xPosFinal ){
		// Inverse of the formula above. xPosFinal must be 0 or negative, for example -4.905 gives
		// 1 s; a positive value makes the square root return NaN.
		return Mathf.Sqrt( ( ( xPosFinal * 2 ) / -9.81f ) );
	}
	
	public static float calculateForceFinalPosition_XZ(  float xTime, float xForce  ){
		return xForce * xTime;
	}
	
	public static float calculateForceTime_XZ( float xPosFinal, float xForce ){
		// A zero xForce gives an infinite or NaN time rather than an exception, because this is
		// float division.
		return xPosFinal / xForce;
	}
	
	public static float calculateForceNeedForce_XZ( float xPosFin, float xTime ){
		return xPosFin / xTime;
	}
	
	public static float calculateFinalPosition_Y( float xTime, float xForce ){
		
		// Height with an upward starting speed xForce: at 1 s, xForce 5 gives -4.905 + 5 = 0.095.
		return calculateGravityFinalPosition_Y(xTime) + calculateForceFinalPosition_XZ(xTime, xForce);
	} 
		
	public static float calculateTime_Y( float xPosFinal, float xForce ){
		return calculateGravityTime_Y(xPosFinal) + calculateForceTime_XZ(xPosFinal, xForce);
	}
	
	public static float calculateForce_Y( float xPosFin, float xTime ){
		// Adds back the distance lost to gravity: reaching 0 in 1 s needs (0 + 4.905) / 1 = 4.905,
		// which calculateFinalPosition_Y turns back into 0.
		float gravity = calculateGravityFinalPosition_Y(xTime);
		return calculateForceNeedForce_XZ(xPosFin + Mathf.Abs(gravity), xTime);
	}
	
	//cenario
	public static Scene getScene(){
		// The local hides the static field scene, which this method leaves unchanged. Scene01,
		// Scene02 and Scene04 map to garage, school and glow; any other level name gives s_garage.
		Scene scene = Scene.s_garage;
		
		if( Application.loadedLevelName.Equals("Scene01") ){
			scene = Scene.s_garage;	
		}else if( Application.loadedLevelName.Equals("Scene02") ){
			scene = Scene.s_school;
		}else if( Application.loadedLevelName.Equals("Scene04") ){
			scene = Scene.s_glow;
		}
		
		return scene;
	}
	
	public enum TypeCollision{
		tcTable_R,	
		tcTable_L,
		tcNet,
		tcRacket_R,
		tcRacket_L,
		tcUnknow,
	};
	
	public static void loadTeams(){
		teamsList 	= Team.loadTeams();
	}

}
