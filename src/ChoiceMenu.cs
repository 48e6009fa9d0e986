/*
 * Builds the team-selection screen, using "Select Your Team" when getIndex() is 1 and "Select
 * Opponent Team" otherwise. configureElements lays out a background, a header, an icon and a back
 * button, and fills one to three flag pages through configureFlags. Each flag page holds eight
 * flag buttons taken in order from the loaded texture arrays. An unlocked flag's click goes to
 * OnButtonEvents, which stores the team in Game and asks the MenuManager for the next menu. A
 * locked flag's click goes to OnButtonLocked, which raises the shared Message dialog. While that
 * dialog shows, OnDrawPages draws only the dialog.
 */
using UnityEngine;

public class ChoiceMenu : Pages {
	
	private Texture2D _icon_player 			= (Texture2D)Resources.Load( "GUI/menu/icons/icon_player" );
	private Texture2D _icon_cpu 			= (Texture2D)Resources.Load( "GUI/menu/icons/icon_cpu" );
	private	Texture2D _bg 					= (Texture2D)Resources.Load( "GUI/menu/bgs/bg_choice" );
	/// <summary>
	/// configureFlags reads these arrays by position, eight textures per block: block n uses
	/// entries 8n to 8n+7. Building both country pages therefore needs at least 16 country
	/// textures.
	/// </summary>
	Object[] 	tex_flagCountry	= Resources.LoadAll( "Country_Flags", typeof(Texture2D) ); 
	Object[] 	tex_flagColors 	= Resources.LoadAll( "Color_Flags", typeof(Texture2D) );//CLASS TEAM
	
	MenuManager	manager;
	
	ItemMenu	imgPlayer;
	
	/// <summary>
	/// One Message instance serves every dialog on this screen; OnButtonLocked and createMessageBuy
	/// configure it before showing it.
	/// </summary>
	Message message;

	
	public ChoiceMenu(int aIndex, MenuManager aManager, Menu aOwner):base(aIndex, "Choice", aOwner){
		manager	= aManager;
		message	= new Message();
	}
	
	public override void OnShowFirstTime ()
	{
		configureElements();
		// Starts with the dialog hidden so that OnDrawPages draws the flag pages.
		message.setShowing(false);
	}
	
	
	public override void OnDrawPages ()
	{
		// While the dialog is showing, the pages are not drawn, so their buttons cannot be clicked
		// behind it.
		if( !message.isShowing() ){
			base.OnDrawPages ();
		}
		message.Show();
	}
	
	
	//Configure Elements
	static string pageSelectedPlayer = string.Empty;
	/// <summary>
	/// Builds every item of the screen; the head, icon and back button are placed relative to the
	/// panel rectangle read after addPanel.
	/// </summary>
	public void configureElements(){
		clearAllPages();

		// Rect is a struct, so each configureGUI call receives a copy; reusing this one variable
		// for later items does not move the items already added.
		Rect dimension		= new Rect( 0, 0, 0, 0 );

		//image backgorund
		ItemMenu image_bg 	= new ItemMenu( ItemMenu.TypeComponent.cp_image, string.Empty );
		
		dimension.width		= Screen.width;
		dimension.height	= Screen.height;
		
		dimension.x			= 0;
		dimension.y			= 0;
		
		image_bg.configureGUI( dimension, string.Empty, _bg );
		AddItem(image_bg);
		
		//panel for flags
		addPanel();
		
		// The head, the icon and the back button are all positioned from this rectangle, so they
		// follow the panel if addPanel changes it.
		Rect panel		= getDimension();
		
		//flags team
		if( getIndex() == 2 ){
			// On the opponent screen the flags match the kind of team the player chose: colour
			// teams get only the colour page, and country teams get only the two country pages.
			if( !Game.getPlayerTeam().isCountry ){
				addPage( 0, "colors" );		configureFlags( getDimension(), 0, true, 0  );
			}else{
				addPage( 0, "country1" );	configureFlags( getDimension(), 0, false, 0 );
				addPage( 1, "country2" );	configureFlags( getDimension(), 1, false, 1 );
			}
			
		}else{ //if rist 1->player | 2->cpu
			
			// On the player screen the pages depend on the game type. Friendly gets colors,
			// country1 and country2 at indices 0, 1 and 2. Amateur gets only colors. World gets
			// country1 and country2 at indices 0 and 1. The last argument to configureFlags
			// chooses the block of eight textures, not the page.
			int indexPage = 0;
			
			//colors
			if( Game.typeGame != Game.TypeGame.tg_world ){
				addPage( indexPage, "colors" );		configureFlags( getDimension(), indexPage, true, 0 );
				indexPage++;
			}
			//countryes
			if( Game.typeGame != Game.TypeGame.tg_amateur ){
				addPage( indexPage, "country1" );	configureFlags( getDimension(), indexPage, false, 0 );
				indexPage++;
				addPage( indexPage, "country2" );	configureFlags( getDimension(), indexPage, false, 1 );
			}
		}
		
		//conditions first page showed
		if( Game.typeGame == Game.TypeGame.tg_friendly ){
			// In friendly games the opponent screen opens on the page the player picked from. The
			// other screens, and the other game types, start on the first page.
			if( getIndex() == 1 )
				firstPage();
			else
				selectPage(pageSelectedPlayer);
		}else{
			firstPage();
		}
		
		//head
		
		string txHead		= string.Empty;
		Texture2D iconUser;
		if( getIndex() == 1 ){
			txHead		= "Select Your Team";					
			iconUser	= _icon_player;
		}else{
			txHead		= "Select Opponent Team";
			iconUser	= _icon_cpu;
		}
		
		GUISkin customSkin 		= MenuUtils.getSkin();

		ItemMenu lbl_head		= new ItemMenu( ItemMenu.TypeComponent.cp_label, "head" );
		
		dimension.width			= Screen.width;
		// The height is measured from a fixed sample string, so the header row keeps the same
		// height whatever text it shows.
		dimension.height		= MenuUtils.calculateFont("XXXXXXXXXXXXXXXXXXXXXX", "LabelHead").y;
		
		// Both header coordinates come from the panel: with panel.x 20 and panel.y 100, the label
		// sits at x 80 and y 30.
		dimension.x				= (panel.x + (panel.y * .6f));
		dimension.y				= panel.y * .3f;
		
		lbl_head.configureGUI( dimension, txHead, customSkin.GetStyle("LabelHead")  );
		AddItem( lbl_head ); 
		
		//player or CPU icon
		imgPlayer	= new ItemMenu( ItemMenu.TypeComponent.cp_image, string.Empty );
		
		// The icon is a square half the panel's top offset; with panel.y 100 it is 50 by 50.
		dimension.width		= panel.y * .5f;
		dimension.height	= panel.y * .5f;
		
		dimension.x 		= panel.x;
		// Raised by a quarter of its own height above the label's top; in the example that is 30 -
		// 12.5 = 17.5.
		dimension.y			= lbl_head.getDimension().y - (dimension.height/4);
		
		imgPlayer.configureGUI( dimension, string.Empty, iconUser );
		AddItem(imgPlayer);
		
		//back
		
		ItemMenu back		= new ItemMenu( ItemMenu.TypeComponent.cp_button, "back" );
		
		dimension.height 	= MenuUtils.calculateFont("Back", "Button").y * 2;
		dimension.width		= MenuUtils.calculateFont("Back", "Button").x * 1.5f;
		
		dimension.x			= panel.x;
		// Puts the back button just under the panel's bottom edge.
		dimension.y			= panel.y + panel.height;
		
		back.configureGUI( dimension, customSkin.GetStyle("Button"), "BACK" );
		back.click			+= new ItemMenu.EvtClickHandler( OnClickBack );
		
		AddItem(back);
		
		//ICON PLAYER PERSON
		//CPU Flag
		if(getIndex() == 2){
			ItemMenu imgPlayerPerson	= new ItemMenu( ItemMenu.TypeComponent.cp_image, string.Empty );
						
			dimension.width		= getDimension().y * .8f;
			dimension.height	= dimension.width;
			
			dimension.y 		= dimension.height * .1f;
			dimension.x			= getDimension().width + getDimension().x - dimension.width;
			
			imgPlayerPerson.setOverImage(_icon_player);
			imgPlayerPerson.configureGUI( dimension, string.Empty, Team.getFlag( Game.getPlayerTeam().Nome ) );
			AddItem(imgPlayerPerson);
		}
	}
	
	//Configure Flags
	void configureFlags( Rect aPanel, int aPage, bool aFlagColors, int aIndexPage ){
		
		// Fills page aPage with a 2 by 4 grid of flag buttons. Each button is named after its
		// texture, and that name is the team name passed on by clicks.
		const int rows = 2;
		const int columns = 4;
		
		Rect flag 			= new Rect( 0, 0, 0, 0 );
		
		
		float size 			= (Screen.height * 0.15f);
		// Block 1 starts at texture 8, so its page shows textures 8 to 15.
		int indexPanel		= aIndexPage * ( rows * columns );
		
		flag.width 			= size;
		flag.height 		= size;
		
		
		// Height reserved above the grid for the header: a quarter of the screen height.
		float xHead			= Screen.height * .25f;
		
		// On a 1280 by 720 screen, size is 108. Four flags leave 848 px across, split into five
		// gaps of 169.6. Vertically, 720 - 180 - 216 = 324 is split into three gaps of 108.
		float xSpc			= ((Screen.width - (flag.width * columns))/(columns+1));
		float ySpc			= ((Screen.height - xHead - (flag.height * rows))/(rows+1));
		
		for( int i=0; i < rows; i++ ){
			for( int j=0; j < columns; j++ ){
				
				Texture2D textureFlag;
				string name;
				
				if( aFlagColors ){
					textureFlag	= (Texture2D)tex_flagColors[indexPanel];
					name 		= textureFlag.name;
				}else{
					textureFlag	= (Texture2D)tex_flagCountry[indexPanel];
					name 		= textureFlag.name;
				}
								
				GUIStyle style 		= new GUIStyle();
				style.normal.background = textureFlag;
				
				ItemMenu itemflag	= new ItemMenu( ItemMenu.TypeComponent.cp_button, name );
				
				// Column j lands at xSpc + j * (size + xSpc); in the example, column 2 is at 169.6
				// + 2 * 277.6 = 724.8.
				if( j == 0 )
					flag.x = ((j * flag.width) + xSpc);
				else
					flag.x = (j * (flag.width + xSpc)) + xSpc;
				
				// Row i starts ySpc below the panel top plus i steps of size + ySpc; row 1 is at
				// aPanel.y + 324 in the example.
				flag.y				= aPanel.y + ((ySpc + flag.height) * i) + ySpc;
				
				itemflag.configureGUI( flag, style, string.Empty );
				
				// Lite builds mark every country team as a shop item. Full builds lock country
				// teams while the amateur gold count is 0, and unlock every flag otherwise.
				// Team.loadTeam runs for each flag in the lite branch, and in the full branch only
				// while gold is 0.
				if( Global.isVersionLite ){
					Team team = Team.loadTeam(name);
					if( team.isCountry ){
						itemflag.setItemShop(true);
					}
				}else{
					if( Galery.amateurTrophys.gold == 0 ){
						Team team = Team.loadTeam(name);
		
						if( team.isCountry )
							itemflag.setItemLock( true );
					}else{
						itemflag.setItemLock( false );
					}
				}
				
				// The handler is chosen once, when the button is built, so a later change in lock
				// state needs configureElements to run again.
				if( !itemflag.getIsLocked() ){
					itemflag.click		+= new ItemMenu.EvtClickHandler( OnButtonEvents );
				}else{
					itemflag.click		+= new ItemMenu.EvtClickHandler( OnButtonLocked );
				}
				
				// page(aPage) is the page being filled, while aIndexPage only chose the textures,
				// so one texture block can appear on different page indices.
				page( aPage ).AddItem( itemflag );
				indexPanel++;
				
			}
		}
	}
	
	//Event Click
	
	public void OnClickBack( string aEvent ){
		// Returns to the menu that owns this page.
		manager.back( getOwner() );
	}
	
	/// <summary>
	/// aEvent is the button name from configureFlags, which is the texture name, and Team.loadTeam
	/// receives it as is. An empty name does nothing.
	/// </summary>
	public void OnButtonEvents( string aEvent ){
		//player
		
		if( !aEvent.Equals(string.Empty) && getIndex() == 1 ){
			Game.setPlayerTeam( aEvent );
			
			// Stored in a static field so that the opponent screen, in friendly games, can open on
			// the same page.
			pageSelectedPlayer = page(getIndexActivePage()).getName();
			
			// Amateur and world games go straight to game settings; friendly games go on to
			// choosing the opponent.
			if( Game.typeGame == Game.TypeGame.tg_amateur || Game.typeGame == Game.TypeGame.tg_world ){
				manager.setIndexMenuCurrent( this, MenuManager.MenuName.mn_sett_Game );
			}else{
				manager.setIndexMenuCurrent( this, MenuManager.MenuName.mn_choice_Cpu );
			}
			
			
			//CPU
		}else if( !aEvent.Equals(string.Empty) && getIndex() == 2 ){
			
			// Choosing the player's own team as the opponent is ignored, and the screen stays
			// open.
			if( Game.playerTeam.Nome.Equals( aEvent ) ){
				return;
			}
			
			Game.setCpuTeam( aEvent );
			manager.setIndexMenuCurrent( this, MenuManager.MenuName.mn_sett_Game );
		}
	}
	
	/// <summary>
	/// Full builds show an OK dialog saying the country teams are locked; lite builds show the buy
	/// dialog.
	/// </summary>
	public void OnButtonLocked( string aEvent){
		if( !Global.isVersionLite ){
			message.clearItems();	
			Message.TypeButton[] buttons = new Message.TypeButton[]{ Message.TypeButton.tb_OK };
			message.ConfigureMessage( "International teams are locked, you have to win an Amateur Cup!", buttons );
			// ConfigureMessage has dropped the earlier handlers, so this one alone answers.
			message.click += new Message.EvtClickHandler( OnClickReturnMessage );
			message.setShowing(true);
		}else{
			createMessageBuy();
		}
	}
	
	
	/// <summary>
	/// Hides the dialog for any button, so OnDrawPages draws the flag pages again.
	/// </summary>
	public void OnClickReturnMessage( Message.TypeButton aReturn ){
		message.setShowing(false);
	}
	
	/// <summary>
	/// Shows a dialog with Buy and OK buttons; OnClickReturnMessageBuy receives the answer.
	/// </summary>
	void createMessageBuy(){
		message.clearItems();	
		Message.TypeButton[] buttons = new Message.TypeButton[]{ Message.TypeButton.tb_Buy, Message.TypeButton.tb_OK };
		message.ConfigureMessage( "Not available in Lite version, Buy Now!", buttons );
		message.click += new Message.EvtClickHandler( OnClickReturnMessageBuy );
		message.setShowing(true);
	}
	
	/// <summary>
	/// Buy calls openUrl on the current Android activity through AndroidJavaObject. Both answers
	/// then hide the dialog.
	/// </summary>
	public void OnClickReturnMessageBuy( Message.TypeButton aReturn ){
		if( aReturn == Message.TypeButton.tb_Buy ){
			AndroidJavaClass cls 	= new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject obj 	= cls.GetStatic<AndroidJavaObject>("currentActivity");
			obj.Call("openUrl");
			
			message.setShowing(false);
		}else{
			message.setShowing(false);
		}
	}
}
