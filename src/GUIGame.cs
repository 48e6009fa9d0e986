/*
 * Draws the in-match HUD: two score panels, each with a flag, points and a force bar, and a
 * centred message banner that grows in, holds and fades out. Awake finds the elements, lays them
 * out in screen pixels from the screen height and builds a set of timed one-shot animations.
 * showGUI fills in the banner text, scores and flags and restarts every animation. Update redraws
 * both force bars every frame and, while a message is showing, picks the banner effect from
 * whichever animation is still playing, then hides the banner when none is.
 */
using UnityEngine;

public class GUIGame : MonoBehaviour {
	/// <summary>
	/// Data handed to showGUI: which message to show, both flags and both point counts; sets_count
	/// feeds the new-set banner text.
	/// </summary>
	public struct GUIGameInfo
	{
		public TGameInfo info;
		public Texture2D flag_L;
		public Texture2D flag_R;
		public int points_R;
		public int points_L;
		public int sets_R;
		public int sets_L;
		public int sets_count;
	};
	/// <summary>
	/// Chooses the banner text in showGUI and the background pulse colour in animateMessageIN;
	/// tgi_none leaves the text empty.
	/// </summary>
	public enum TGameInfo { tgi_none, tgi_gamePoint, tgi_Point_lost, tgi_Point_won, tgi_new_set, tgi_win, tgi_lose };
	public GameObject guiPoints_R;
	public GameObject guiPoints_L;
	public GameObject guiMessage;
	
	private GUIText points_R, points_L;
	private GUITexture flag_R, flag_L, status_R, status_L;
	private GUITexture bg_message;
	private GUIText text_message;
	private Color color_bg_message, color_text_message;
	private Material mat_text_message;
	/// <summary>
	/// Set true by showGUI and cleared by Update once STAY_IN, STAY and MOVE_OUT have all stopped.
	/// </summary>
	private bool isShowing;
	
	private AnimManager anim_list;
	/// <summary>
	/// Full banner rect from configureElements; its width is the target the banner grows back to.
	/// </summary>
	private Rect bg_message_old;
	/// <summary>
	/// Each speed is multiplied by Time.deltaTime to give the Lerp fraction, e.g. at 60 fps 8/60 ≈
	/// 0.13 per frame going in and 4/60 ≈ 0.067 going out.
	/// </summary>
	private float speedAnimateOUT = 4, speedAnimateIN = 8;
	
	private GUIGameInfo gameInfo;
	
	public Player player;
	public Cpu cpu;
	
	/// <summary>
	/// Full-size force bar rects; showStatusForce scales only their width by the normalised force.
	/// </summary>
	private Rect xRecStatus_R;
	private Rect xRecStatus_L;
	/// <summary>
	/// Last cpu force fraction, kept after a swing and eased toward zero.
	/// </summary>
	private float xRefatoryCpu = 0;
	
	// Use this for initialization
	void Awake (){
		// loadElements must run first, because configureElements and the material lookup below use
		// the references it fills in.
		loadElements();
		configureElements();
		configureAnimations();
		
		color_text_message = Color.white;
		color_bg_message = new Color( 0, 0, 0, 0.4f );
		mat_text_message = text_message.guiText.material;
	}
	
	// Update is called once per frame
	void Update () {
		showStatusForce();
		
		if( !isShowing ) return;
		// Shorter animations are tested first, so each phase only takes over once the ones before
		// it have stopped.
		if( anim_list.getAnimation( GUIGameAnimation.STAY_IN ).isPlaying()) animateMessageIN();
		else if( anim_list.getAnimation( GUIGameAnimation.STAY ).isPlaying()) 
		{
			bg_message.color = color_bg_message;
			text_message.material.color = color_text_message;
		}
		else if( anim_list.getAnimation( GUIGameAnimation.MOVE_OUT ).isPlaying()) animateMessageOut();
		else setIsShowing( false );
	}
	
	private void loadElements(){
		// With zero position and scale, the GUIText and GUITexture pixelInset and pixelOffset
		// values act as absolute screen pixels.
		guiPoints_R.transform.position = Vector3.zero;
		guiPoints_R.transform.localScale = Vector3.zero;
		guiPoints_L.transform.position = Vector3.zero;
		guiPoints_L.transform.localScale = Vector3.zero;
		transform.position = Vector3.zero;
		transform.localScale = Vector3.zero;
		
		// Each panel has a "flag_and_points" child that carries both the points text and the flag
		// texture, and a "status" child for the force bar.
		points_R = guiPoints_R.transform.Find( "flag_and_points" ).gameObject.guiText;
		flag_R = guiPoints_R.transform.Find( "flag_and_points" ).gameObject.guiTexture;
		
		points_L = guiPoints_L.transform.Find( "flag_and_points" ).gameObject.guiText;
		flag_L = guiPoints_L.transform.Find( "flag_and_points" ).gameObject.guiTexture;
		
		bg_message = guiMessage.guiTexture;
		text_message = guiMessage.guiText;
		
		status_L = guiPoints_L.transform.Find( "status" ).gameObject.guiTexture;
		status_R = guiPoints_R.transform.Find( "status" ).gameObject.guiTexture;
	}
	
	private void configureAnimations(){
		float durationIn 	= 0.5f;
		float durationStay 	= 1.2f;
		// MOVE_OUT lasts durationIn + durationStay + 2 = 0.5 + 1.2 + 2 = 3.7 seconds, so it is still
		// playing after the stay phase has ended.
		float durationOut 	= durationIn + durationStay + 2; 
		
		anim_list = new AnimManager();
		anim_list.Add(GUIGameAnimation.STAY_IN, 	durationIn, 	Animations.TypeAnimation.ta_once );
		anim_list.Add(GUIGameAnimation.MOVE_IN, 	durationIn, 	Animations.TypeAnimation.ta_once );
		anim_list.Add("lightIN", 	durationIn * 0.5f, Animations.TypeAnimation.ta_once );
		anim_list.Add(GUIGameAnimation.STAY, 		durationStay, Animations.TypeAnimation.ta_once );
		anim_list.Add(GUIGameAnimation.MOVE_OUT,	durationOut, Animations.TypeAnimation.ta_once );
	}
	
	private void configureElements(){
		Rect dim_quad_r 		= new Rect( 0, 0, 0, 0 );
		Rect dim_flag_r 		= new Rect( 0, 0, 0, 0 );
		Vector2 off_points_r 	= new Vector2( 0, 0 );
		
		// With a screen height of 720: h = 108 and d = 10.8, so the R panel is 162 wide at y =
		// 601.2. Its bar is 5.4 high at y = 593.1, just below the flag.
		float h 				= ( Screen.height ) * 0.15f;
		float d 				= h * 0.1f;
		
		Rect dim_status_r		= new Rect();
		
		{
			dim_quad_r.width 	= h * 1.4f + d;
			dim_quad_r.height 	= h;
			dim_quad_r.x		= d;
			dim_quad_r.y 		= Screen.height - ( d + h );
			
			dim_flag_r.width	= h;
			dim_flag_r.height	= h;
			dim_flag_r.x		= dim_quad_r.x;
			dim_flag_r.y		= dim_quad_r.y;

			flag_R.pixelInset	= dim_flag_r;
			
			dim_status_r.width  = dim_quad_r.width;
			dim_status_r.height	= dim_quad_r.height * 0.05f;
			dim_status_r.x		= dim_flag_r.x;
			dim_status_r.y		= dim_quad_r.y - dim_status_r.height * 1.5f;
			status_R.pixelInset = dim_status_r;
			xRecStatus_R		= dim_status_r;
			
			points_R.text		= "00";
			off_points_r.x		= dim_flag_r.x + dim_flag_r.width + d;
			// Starts at the flag's top edge and moves down by half the height difference between
			// flag and text.
			off_points_r.y		= dim_flag_r.y + dim_flag_r.height - Mathf.Abs( dim_flag_r.height - points_R.GetScreenRect().height ) * 0.5f;
			points_R.pixelOffset = off_points_r;
		}
		
		Rect dim_quad_l 		= new Rect( 0, 0, 0, 0 );
		Rect dim_flag_l 		= new Rect( 0, 0, 0, 0 );
		Vector2 off_points_l 	= new Vector2( 0, 0 );
		Rect dim_status_l		= new Rect();
		
		{
			// Although named L, this panel is right-aligned to the screen edge with margin d,
			// while the R panel sits at x = d; both panels share the same y.
			dim_quad_l.width 	= h * 1.6f + d;
			dim_quad_l.height 	= h;
			dim_quad_l.x		= Screen.width - ( d + dim_quad_l.width );
			dim_quad_l.y 		= dim_quad_r.y;
			
			dim_flag_l.width	= h;
			dim_flag_l.height	= h;
			dim_flag_l.x		= dim_quad_l.x;
			dim_flag_l.y		= dim_quad_l.y;
			flag_L.pixelInset	= dim_flag_l;
			
			// The bar is 90% of the panel width, while the R panel's bar uses the full width.
			dim_status_l.width  = dim_quad_l.width * 0.9f;
			dim_status_l.height	= dim_quad_l.height * 0.05f;
			dim_status_l.x		= dim_flag_l.x;
			dim_status_l.y		= dim_quad_l.y - dim_status_l.height * 1.5f;
			status_L.pixelInset = dim_status_l;
			xRecStatus_L		= dim_status_l;
			
			points_L.text		= "00";
			off_points_l.x		= dim_flag_l.x + dim_flag_l.width + d;
			off_points_l.y		= dim_flag_l.y + dim_flag_l.height - Mathf.Abs( dim_flag_l.height - points_L.GetScreenRect().height ) * 0.5f;
			points_L.pixelOffset = off_points_l;
		}
		
		Rect dim_msg 			= new Rect( 0, 0, 0, 0 );
		// Measured with whatever text the message holds at Awake; showGUI centres it again after
		// it changes the text.
		Rect msg_rect 			= (text_message.guiText.GetScreenRect());
		Vector2 off_msg		 	= new Vector2( 0, 0 );
		
		{
			dim_msg.width		= Screen.width * 0.8f;
			dim_msg.height		= msg_rect.height * 1.6f;
			dim_msg.x			= ( Screen.width - dim_msg.width ) * 0.5f;
			dim_msg.y			= ( Screen.height - dim_msg.height ) * 0.5f;
			
			bg_message.pixelInset = dim_msg;
			
			off_msg.x			= Screen.width * 0.5f - msg_rect.width * 0.5f;
			off_msg.y			= Screen.height * 0.5f + msg_rect.height * 0.5f;
			text_message.pixelOffset = off_msg;
		}
		
		bg_message_old 					= bg_message.pixelInset;
		// The banner starts at zero width with x unchanged, so animateMessageIN grows it rightward
		// toward bg_message_old.width.
		bg_message.pixelInset 			= new Rect( bg_message.pixelInset.x, bg_message.pixelInset.y, 0, bg_message.pixelInset.height );
	}
	
	private void animateMessageIN(){
		if( anim_list.getAnimation( GUIGameAnimation.STAY_IN ).isPlaying())
		{
			// Each frame closes a fixed share of the remaining gap to the full width, which gives
			// an easing-out growth.
			bg_message.pixelInset 	= new Rect( bg_message.pixelInset.x, bg_message.pixelInset.y, Mathf.Lerp( bg_message.pixelInset.width, bg_message_old.width, Time.deltaTime * speedAnimateIN ), bg_message.pixelInset.height );
			
			mat_text_message.color 	= Color.Lerp( Color.clear, color_text_message, Time.deltaTime * speedAnimateIN * 0.5f );
		}
		
		if( anim_list.getAnimation( GUIGameAnimation.MOVE_IN ).isPlaying())
		{
			// The pulse depends on the message. PingPong(Time.time*20, 1) sweeps 0 to 1 and back
			// every 0.1 s; the won and lost cases use smaller ranges and other rates. Alpha always
			// stays at color_bg_message.a (0.4).
			if( gameInfo.info == TGameInfo.tgi_gamePoint )
			{
				float _light 	= Mathf.PingPong( Time.time * 20, 1 );
				bg_message.color 	= new Color( 0, _light, 0, color_bg_message.a );
			}
			else if( gameInfo.info == TGameInfo.tgi_new_set )
			{
				float _light 	= Mathf.PingPong( Time.time * 20, 1 );
				bg_message.color 	= new Color( _light, _light, _light, color_bg_message.a );
			}
			else
			if( gameInfo.info == TGameInfo.tgi_Point_won || gameInfo.info == TGameInfo.tgi_win )
			{
				float _light 	= Mathf.PingPong( Time.time * 30, 0.4f );
				bg_message.color 	= new Color( 0, _light, _light, color_bg_message.a );
			}
			else
			if( gameInfo.info == TGameInfo.tgi_Point_lost || gameInfo.info == TGameInfo.tgi_lose )
			{
				float _light 	= Mathf.PingPong( Time.time * 10, 0.3f );
				bg_message.color 	= new Color( _light, 0, 0, color_bg_message.a );
			}
		}
		else
		{
			// After MOVE_IN ends, the background and text snap to their steady colours.
			bg_message.color 	= color_bg_message;
			mat_text_message.color 	= color_text_message;
		}
		
	}
	
	private void animateMessageOut(){
		// Colours and width all ease toward clear and zero at speedAnimateOUT.
		bg_message.color 		= Color.Lerp( bg_message.color, Color.clear, Time.deltaTime * speedAnimateOUT );
		mat_text_message.color 	= Color.Lerp( mat_text_message.color, Color.clear, Time.deltaTime * speedAnimateOUT );
		bg_message.pixelInset 	= new Rect( bg_message.pixelInset.x, bg_message.pixelInset.y, Mathf.Lerp( bg_message.pixelInset.width, 0, Time.deltaTime * speedAnimateOUT ), bg_message.pixelInset.height );
	}
	
	public void showGUI( GUIGameInfo aGameInfo ){
		// Every animation restarts here, so a new message replaces one already in progress.
		setIsShowing( true );
		
		gameInfo = aGameInfo;
		string _msg = string.Empty;
		
		if( gameInfo.info == TGameInfo.tgi_win )
			_msg = " YOU WIN!!!";
		else if( gameInfo.info == TGameInfo.tgi_lose )
			_msg = "YOU LOSE!!!";
		else if( gameInfo.info == TGameInfo.tgi_Point_lost )
			_msg = "Point lost";
		else if( gameInfo.info == TGameInfo.tgi_Point_won )
			_msg = "Point won";
		else if( gameInfo.info == TGameInfo.tgi_gamePoint )
			_msg = "Game Point !";
		else if( gameInfo.info == TGameInfo.tgi_new_set )
			_msg = " Game " + aGameInfo.sets_count + " (best of " + Game.bestOf + " ) ";
		
		text_message.text 			= _msg;
		// Centres the new text: x is half its width left of screen centre, y half its height above
		// it.
		float width_text_message 	= text_message.guiText.GetScreenRect().width;
		float height_text_message 	= text_message.guiText.GetScreenRect().height;
		Vector2 off_txm				= new Vector2( 0, 0 );
		
		off_txm.x		= Screen.width * 0.5f - width_text_message * 0.5f;
		off_txm.y		= Screen.height * 0.5f + height_text_message * 0.5f;
		text_message.pixelOffset 	= off_txm;
		
		points_R.text 	= aGameInfo.points_R.ToString();
		points_L.text 	= aGameInfo.points_L.ToString();
		
		flag_R.texture 	= aGameInfo.flag_R;
		flag_L.texture 	= aGameInfo.flag_L;
	}
	
	public bool getIsShowing(){
		return isShowing;
	}
	
	private void setIsShowing( bool aValue ){
		if( aValue ) 
		{
			// Stops every animation before playing them all, so each one starts again together.
			anim_list.stopAll(); anim_list.playAll();	
		}
		else 
		if( !aValue ) anim_list.stopAll();
		isShowing 		= aValue;
	}
	
	private void showStatusForce(){
		// Maps the racket force onto 0..1, e.g. min 10, max 30 and force 25 give 0.75.
		float force_r	= (player.racket.getForce() - player.racket.getForceMin()) / ( player.racket.getForceMax() - player.racket.getForceMin());
		
		float wR		= xRecStatus_R.width * force_r;
		Rect st_r		= new Rect( xRecStatus_R.x, xRecStatus_R.y, wR, xRecStatus_R.height );
		status_R.pixelInset = st_r;
		
		// Bar colour bands: exactly 0 snaps to white (fraction 1), below 0.4 leans green, below
		// 0.8 yellow, and otherwise red. For force 0.5 the colour moves 0.7 of the way to yellow.
		if( force_r == 0 )
			status_R.color = Color.Lerp( status_R.color, Color.white, 1 );
		else if( force_r < 0.4f )
			status_R.color = Color.Lerp( status_R.color, Color.green, force_r + 0.6f );
		else if( force_r < 0.8f )
			status_R.color = Color.Lerp( status_R.color, Color.yellow, force_r + 0.2f );
		else
			status_R.color = Color.Lerp( status_R.color, Color.red, force_r );
		
		float force_cpu	= 0;
		// The cpu bar tracks force only while its racket is beating. Afterwards it decays at
		// smoothDeltaTime*3 per frame, and the bar shrinks gradually instead of vanishing.
		if( cpu.racket.getIsBeating() ) xRefatoryCpu = ( cpu.racket.getForce() - cpu.racket.getForceMin()) / ( cpu.racket.getForceMax() - cpu.racket.getForceMin());
		else if( xRefatoryCpu > 0 ) xRefatoryCpu = Mathf.Lerp( xRefatoryCpu, 0, Time.smoothDeltaTime * 3 );
		else xRefatoryCpu = 0;
		force_cpu = xRefatoryCpu;
		
		wR				= xRecStatus_L.width * force_cpu;
		st_r			= new Rect( xRecStatus_L.x, xRecStatus_L.y, wR, xRecStatus_L.height );
		status_L.pixelInset = st_r;
		
		if( force_cpu == 0 )
			status_L.color = Color.Lerp( status_L.color, Color.white, 1 );
		else if( force_cpu < 0.4f )
			status_L.color = Color.Lerp( status_L.color, Color.green, force_cpu + 0.6f );
		else if( force_cpu < 0.8f )
			status_L.color = Color.Lerp( status_L.color, Color.yellow, force_cpu + 0.2f );
		else
			status_L.color = Color.Lerp( status_L.color, Color.red, force_cpu );
	}
}
