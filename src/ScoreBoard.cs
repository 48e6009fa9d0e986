/*
 * Drives a 3D scoreboard by swapping textures on child objects: two digit objects per side for
 * points, five markers per side for sets, and one serve indicator per side. Awake must run its
 * steps in order, because loadModels applies textures that loadTextures fetched and the init
 * methods write into objects that loadModels found. After one second it starts repeating timers
 * that advance both point counts and both set counts and switch the server every 0.1 seconds, each
 * counter wrapping back to zero.
 */
using UnityEngine;
using System.Collections;


public class ScoreBoard : MonoBehaviour {

	private int points_R;
	private int points_L;
	private int set_R;
	private int set_L;
	/// <summary>
	/// Which side's serve indicator is on; trocaServidor flips it.
	/// </summary>
	private Global.Player playerServer;
	
	public bool metal;
	
	/// <summary>
	/// Ten digit textures per side, where the code treats the i-th loaded texture as digit i: green
	/// for the left and red for the right.
	/// </summary>
	private ArrayList tex_numbers_L;
	private ArrayList tex_numbers_R;
	private Texture2D tex_set_L;
	private Texture2D tex_set_R;
	private Texture2D tex_service_L;
	private Texture2D tex_service_R;
	private Transform xTransform;
	private GameObject numbers_L1;	
	private GameObject numbers_L2;
	private GameObject numbers_R1;	
	private GameObject numbers_R2;
	private GameObject service_L;
	private GameObject service_R;
	
	/// <summary>
	/// Five set markers per side, with index 0 being set_R1 or set_L1.
	/// </summary>
	private ArrayList sets_L;
	private ArrayList sets_R;
	
	void Awake()
	{
		xTransform = transform;
		loadTextures();
		loadModels();
		initNumbers();
		initSets();
		initServer();
		
		// The board material is chosen from the inspector flag metal at start-up.
		setStyle(metal);
		
		InvokeRepeating("addPoints_R", 1, 0.1F);
		InvokeRepeating("addPoints_L", 1, 0.1F);
		InvokeRepeating("addSets_R", 1, 0.1F);
		InvokeRepeating("addSets_L", 1, 0.1F);
		InvokeRepeating("trocaServidor", 1, 0.1F);
	}
	
	public void setStyle(bool aMetal)
	{
		GameObject board = xTransform.Find("ScoreBoard").gameObject;
		if(aMetal)
			board.renderer.material.mainTexture = (Texture2D) Resources.Load("ScoreBoard/board/scoreboard_metal");
		else
			board.renderer.material.mainTexture = (Texture2D) Resources.Load("ScoreBoard/board/scoreboard_wood");
	}
	
	public void initNumbers()
	{
		setPoints_R(0);
		setPoints_L(0);
	}
	
	public void initServer()
	{
		setService(Global.Player.pRight);
	}
	
	public void initSets()
	{
		setSet_R(0);
		setSet_L(0);
	}
	
	public void addPoints_R()
	{
		// Counts run from 0 to 99 for the two-digit display, and 99 plus one wraps to 0.
		if((points_R + 1) >= 100)
			points_R = 0;
		else
			points_R++;
		
		setPoints_R(points_R);
	}
	
	public void addPoints_L()
	{
		if((points_L + 1) >= 100)
			points_L = 0;
		else
			points_L++;
		
		setPoints_L(points_L);
	}
	
	public void addSets_R()
	{
		// Sets run from 0 to 5 to match the five markers, and 5 plus one wraps to 0, which clears
		// every marker.
		if((set_R + 1) >= 6)
			set_R = 0;
		else
			set_R++;
		
		setSet_R(set_R);
	}
	
	public void addSets_L()
	{
		if((set_L + 1) >= 6)
			set_L = 0;
		else
			set_L++;
		
		setSet_L(set_L);
	}
	
	public void trocaServidor()
	{
		if(playerServer == Global.Player.pRight)
			setService(Global.Player.pLeft);
		else
			setService(Global.Player.pRight);
	}
	
	public void setService(Global.Player aPlayer)
	{
		playerServer = aPlayer;
		// Exactly one indicator is active, and its texture is reassigned each time that side's
		// indicator is turned on.
		if(aPlayer == Global.Player.pRight)
		{
			service_R.active = true;
			service_R.renderer.material.mainTexture = tex_service_R;
			service_L.active = false;
		}
		else
		{
			service_L.active = true;
			service_L.renderer.material.mainTexture = tex_service_L;
			service_R.active = false;
		}
	}
	
	private void setPoints_R(int aValue)
	{
		points_R = aValue;
		// A single digit is shown on number_R1 with 0 on number_R2, so 7 displays as 07.
		if(points_R < 10)
		{
			numbers_R1.renderer.material.mainTexture = (Texture2D) tex_numbers_R[points_R];
	   	    numbers_R2.renderer.material.mainTexture = (Texture2D) tex_numbers_R[0];
		}
		else
		{
			// Two digits are split from the decimal string: 47 puts the tens digit 4 on number_R2
			// and the units digit 7 on number_R1. Only values below 100 fit.
			string x = points_R.ToString();
			int _a = int.Parse(x.Substring(0, 1));
			int _u = int.Parse(x.Substring(1, 1));
			numbers_R1.renderer.material.mainTexture = (Texture2D) tex_numbers_R[_u];
	   	    numbers_R2.renderer.material.mainTexture = (Texture2D) tex_numbers_R[_a];
		}
	}
	
	private void setPoints_L(int aValue)
	{
		points_L = aValue;
		if(points_L < 10)
		{
			numbers_L1.renderer.material.mainTexture = (Texture2D) tex_numbers_L[points_L];
	   	    numbers_L2.renderer.material.mainTexture = (Texture2D) tex_numbers_L[0];
		}
		else
		{
			string x = points_L.ToString();
			int _a = int.Parse(x.Substring(0, 1));
			int _u = int.Parse(x.Substring(1, 1));
			numbers_L1.renderer.material.mainTexture = (Texture2D) tex_numbers_L[_u];
	   	    numbers_L2.renderer.material.mainTexture = (Texture2D) tex_numbers_L[_a];
		}
	}
	
	private void setSet_R(int aValue)
	{
		// A value from 1 to 5 turns on the first aValue markers without turning off later ones,
		// and 0 turns all five off. Any other value changes neither the count nor the markers.
		if(aValue <= 5 && aValue > 0)
		{
			set_R = aValue;
			
			for(int i=0; i<aValue; i++)
			{	
				GameObject x = (GameObject) sets_R[i];
            	x.active = true;
			}
		}
		else if(aValue == 0)
		{
			set_R = 0;
			
			for(int i=0; i<5; i++)
			{	
				GameObject x = (GameObject) sets_R[i];
				x.active = false;
			}
		}
	}
	
	private void setSet_L(int aValue)
	{
		if(aValue <= 5 && aValue > 0)
		{
			set_L = aValue;
			
			for(int i=0; i<aValue; i++)
			{	
				GameObject x = (GameObject) sets_L[i];
            	x.active = true;
			}
		}
		else if(aValue == 0)
		{
			set_L = 0;
			
			for(int i=0; i<5; i++)
			{	
				GameObject x = (GameObject) sets_L[i];
				x.active = false;
			}
		}
	}
	
	private void loadTextures()
	{
		// Loads every texture under each folder, and the loop below takes the first ten, so each
		// folder needs at least ten.
		Object[] objTexL = Resources.LoadAll("ScoreBoard/numbers_green", typeof(Texture2D));
		Object[] objTexR = Resources.LoadAll("ScoreBoard/numbers_red", typeof(Texture2D));
		tex_numbers_L = new ArrayList(10);
		tex_numbers_R = new ArrayList(10);
		
		for(int i=0; i<10; i++)
		{
			tex_numbers_L.Add(objTexL[i]);
			tex_numbers_R.Add(objTexR[i]);
		}
		
		tex_set_R = (Texture2D) Resources.Load("ScoreBoard/flags/set_R");
		tex_set_L = (Texture2D) Resources.Load("ScoreBoard/flags/set_L");
		tex_service_R = (Texture2D) Resources.Load("ScoreBoard/flags/service_R");
		tex_service_L = (Texture2D) Resources.Load("ScoreBoard/flags/service_L");
	}
	
	private void loadModels()
	{
		numbers_L1 = xTransform.Find("numbers/numbers_L/number_L1").gameObject;
		numbers_L2 = xTransform.Find("numbers/numbers_L/number_L2").gameObject;
		numbers_R1 = xTransform.Find("numbers/numbers_R/number_R1").gameObject;
		numbers_R2 = xTransform.Find("numbers/numbers_R/number_R2").gameObject;
		service_L = xTransform.Find("services/service_L").gameObject;
		// Uses textures that loadTextures fetched, which is why Awake runs loadTextures first.
		service_L.renderer.material.mainTexture = tex_service_L;
		service_R = xTransform.Find("services/service_R").gameObject;
		service_R.renderer.material.mainTexture = tex_service_R;
		
		sets_R = new ArrayList(5);
		sets_L = new ArrayList(5);
		for(int i=0; i<5; i++)
		{
			// Child paths set_R1 to set_R5 and set_L1 to set_L5, so the board model needs those
			// five objects per side.
			string R = "sets_R/set_R" + (i+1);
			string L = "sets_L/set_L" + (i+1);
			GameObject x = xTransform.Find(R).gameObject;
			x.renderer.material.mainTexture = tex_set_R;
			sets_R.Add(x);
			
			x = xTransform.Find(L).gameObject;
			x.renderer.material.mainTexture = tex_set_L;
			sets_L.Add(x);
		}
	}
}
