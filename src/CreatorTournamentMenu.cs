/*
 * Shows the tournament entry screen for the amateur or world cup, depending on Game.typeGame, with
 * a background, a translucent panel, a heading, New Game and Load Game buttons and a Back button.
 * On first show it makes sure that only the cup object matching the type is set on Game, then lays
 * out the items. Load Game appears only while that cup reports a tournament in progress; New Game
 * in that state asks for confirmation through a Message before moving to player choice. While the
 * message is showing, only the message is drawn.
 */
using System;
using UnityEngine;

public class CreatorTournamentMenu : Menu {
    private MenuManager manager;
    private Message message = null;
    private ItemMenu buttonOptions;
    /// <summary>
    /// Textures are loaded when the object is constructed and reused by configure.
    /// </summary>
    private Texture2D _panel = ( Texture2D )Resources.Load( "GUI/menu/panel/objects/panel_panel" );
    private Texture2D _bg = ( Texture2D )Resources.Load( "GUI/menu/bgs/bg_tournament" );

    public CreatorTournamentMenu( int aIndex, MenuManager aManager, Menu aOwner ) : base( aIndex, "CreatorTournament", aOwner ) {
        this.message = new Message();
        this.manager = aManager;
    }

    //-----
	public override void OnShowFirstTime() {
		
		// The cup for the current type is created if absent and the other is set to null, so
		// configure and the click handlers can call into the matching cup without a null check.
		if( Game.typeGame == Game.TypeGame.tg_amateur ){			
			if( Game.amateurCup == null ){
				Game.amateurCup = new AmateurCup();
			}			
			if( Game.worldCup != null){
				Game.worldCup = null;
			}
		}else{			
			if( Game.worldCup == null ){
				Game.worldCup = new WorldCup();
			}			
			if( Game.amateurCup != null){
				Game.amateurCup = null;
			}
		}
		
		// configure must follow, because it queries the cup's in-progress state.
		configure();
	}
	
    //-----
    public void configure() {
        // Clears the previous items, so calling configure again rebuilds the screen rather than
        // stacking duplicates.
        clearItems();

        GUISkin skin = MenuUtils.getSkin();
        Rect rect = new Rect( 0, 0, 0, 0 );

        // Button width is a fixed share of the screen, for example 300 px on a 1050 px wide
        // screen, and height is twice the Button text height.
        float width = Screen.width / 3.5f;
        float height = MenuUtils.calculateFont( "Tournaments", "Button" ).y * 2;


        //..
        ItemMenu background = new ItemMenu( ItemMenu.TypeComponent.cp_image, string.Empty );
        rect.width = Screen.width;
        rect.height = Screen.height;
        rect.x = 0;
        rect.y = 0;
        background.configureGUI( rect, String.Empty,_bg );
        this.AddItem( background );
        
        //..
		ItemMenu panel = new ItemMenu( ItemMenu.TypeComponent.cp_image_color, string.Empty );
		rect.width = Screen.width * 0.9f;
		rect.height = Screen.height * 0.7f;
		// Panel covers 90% by 70% of the screen and is centered.
		rect.y = (Screen.height - rect.height) * 0.5f;
		rect.x = (Screen.width - rect.width) * 0.5f;
		panel.configureGUI(rect, this._panel, new Color(0f, 0f, 0f, 0.9f));
		this.AddItem(panel);
        
		//..
		ItemMenu head = new ItemMenu(ItemMenu.TypeComponent.cp_label, "head");
		rect.width = 0f;
		rect.height = 0f;
		// Zero width and height are passed for the heading; its top sits at 30% of the panel's top
		// offset, for example 27 px when the panel starts at 90 px on a 600 px screen.
		rect.y = panel.getDimension().y * 0.3f;
		head.configureGUI(rect, "Amateur Cup", skin.GetStyle("LabelHead"));
		if (Game.typeGame == Game.TypeGame.tg_world)
		{
		    head.setText("World Cup");
		}
		this.AddItem(head);
        
        //..
        ItemMenu buttonNew = new ItemMenu( ItemMenu.TypeComponent.cp_button, "new" );
        rect.width = width;
        rect.height = height;
        buttonNew.configureGUI( rect, skin.GetStyle( "Button" ), "New Game" );
		buttonNew.click += new ItemMenu.EvtClickHandler(this.OnClickNew);
        this.AddItem( buttonNew );
        
        
        //..
        ItemMenu buttonLoad = new ItemMenu( ItemMenu.TypeComponent.cp_button, string.Empty );
        rect.width = width;
        rect.height = height;
        buttonLoad.configureGUI( rect, skin.GetStyle( "Button" ), "Load Game" );
        buttonLoad.click += new ItemMenu.EvtClickHandler( this.OnClickLoad );
        
		if (Game.typeGame == Game.TypeGame.tg_amateur)
		{
		    if (Game.amateurCup.TorneioAmateurCupEstaAndamento())
		    {
		        this.AddItem(buttonLoad);
		    }
		}
		else if (Game.typeGame == Game.TypeGame.tg_world && Game.worldCup.TorneioWorldCupEstaAndamento())
		{
		    this.AddItem(buttonLoad);
		}
		
        //..
        ItemMenu buttonBack = new ItemMenu( ItemMenu.TypeComponent.cp_button, "back" );
        rect.height = MenuUtils.calculateFont( "Back", "Button" ).y * 2;
        rect.width = MenuUtils.calculateFont( "Back", "Button" ).x * 1.5f;
        // The back button hangs just below the panel's bottom-left corner, for example at y 510
        // when the panel runs from 90 to 510.
        rect.x = panel.getDimension().x;
        rect.y = panel.getDimension().y + panel.getDimension().height;
        buttonBack.configureGUI( rect, skin.GetStyle( "Button" ), "BACK" );
        buttonBack.click += new ItemMenu.EvtClickHandler( this.OnClickBack );
        this.AddItem( buttonBack );
        
        
        //..
        MenuLayout layout = new MenuLayout();        
        layout.Add( buttonNew );        
        layout.Add( buttonLoad );
        layout.Align( MenuLayout.TypeAlign.ta_vertical, new Rect( 0, panel.getDimension().y + panel.getDimension().height * 0.2f, 0, panel.getDimension().height * 0.6f ) );
        layout.ClearAll();        
        layout.Add( buttonNew );
        layout.Align( MenuLayout.TypeAlign.ta_horizontal, panel.getDimension() );
        layout.Add( buttonLoad );
        layout.Align( MenuLayout.TypeAlign.ta_horizontal, buttonNew.getDimension().x );       
    }
    
    //-----
    public override void OnDrawItems(){
        // Skipping the items while the message is up keeps the other buttons off screen behind the
        // dialog.
        if( !this.message.isShowing() ) {
            base.OnDrawItems();            
        }
        this.message.Show();
    }

    //-----
    public void OnClickNew( string aEvent ) {
		// Without a tournament in progress there is nothing to overwrite, so the screen goes
		// straight to player choice.
		if( Game.typeGame == Game.TypeGame.tg_amateur ) {
			if( Game.amateurCup.TorneioAmateurCupEstaAndamento() ) {
				Message.TypeButton[] buttons = { Message.TypeButton.tb_Yes, Message.TypeButton.tb_No };
				this.message.ConfigureMessage( "Are you sure you want to start a new tournament \n and overwrite the other one?", buttons );
				// ConfigureMessage has dropped the earlier handlers, so this one alone answers.
				this.message.click += new Message.EvtClickHandler( this.OnClickReturnMessage );				
				this.message.setShowing( true );
			}else{
				manager.setIndexMenuCurrent( this, MenuManager.MenuName.mn_choice_Player );
			}
		}else if( Game.typeGame == Game.TypeGame.tg_world ) {
			if( Game.worldCup.TorneioWorldCupEstaAndamento() ) {
				Message.TypeButton[] buttons = { Message.TypeButton.tb_Yes, Message.TypeButton.tb_No };
				this.message.ConfigureMessage( "Are you sure you want to start a new tournament \n and overwrite the other one?", buttons );
				this.message.click += new Message.EvtClickHandler( this.OnClickReturnMessage );				
				this.message.setShowing( true );
			}else{
				manager.setIndexMenuCurrent( this, MenuManager.MenuName.mn_choice_Player );
			}
		}
    }
	
	//-----
	public void OnClickLoad( string aEvent ){
		if( Game.typeGame == Game.TypeGame.tg_amateur){ //Se o Campeonato atual for o Amador
			// Load must come first, because IdPlayer and ConfigCup are read from the loaded cup;
			// the saved level and set count then replace the current Game settings before the
			// fluxogram menu opens.
			Game.amateurCup.Load();
			Team playerTeam = Team.loadTeam( Game.amateurCup.IdPlayer );
			Game.setPlayerTeam( playerTeam.Nome );
			Game.setDifficulty( Game.amateurCup.ConfigCup.Nivel );
			Game.bestOf = Game.amateurCup.ConfigCup.QtdSet;
			manager.setIndexMenuCurrent( this, MenuManager.MenuName.mn_fluxogram );
		}
		else if( Game.typeGame == Game.TypeGame.tg_world ){//Se o campeonato atual for o da Copa do Mundo
			Game.worldCup.Load();
			Team playerTeam = Team.loadTeam( Game.worldCup.IdPlayer );
			Game.setPlayerTeam( playerTeam.Nome );
			Game.setDifficulty( Game.worldCup.ConfigCup.Nivel );
			Game.bestOf = Game.worldCup.ConfigCup.QtdSet;
			manager.setIndexMenuCurrent( this, MenuManager.MenuName.mn_fluxogram );
		}
	}

    //-----
    public void OnClickReturnMessage( Message.TypeButton aReturn ) {
        // Only Yes continues: it hides the message, calls the folder-creation method for the
        // current cup type and opens player choice. Any other button just hides the message.
        if( aReturn == Message.TypeButton.tb_Yes ) {
            this.message.setShowing( false );
            if (Game.typeGame==Game.TypeGame.tg_amateur)
            	AmateurCup.criaPastasAmateurCup ();
            else
            	WorldCup.criaPastasWorldCup ();
            manager.setIndexMenuCurrent( this, MenuManager.MenuName.mn_choice_Player );
        } else {
            this.message.setShowing( false );
        }
    }

    //------
    public void OnClickBack( string aEvent ){
        manager.back( this.getOwner() );
    }
}
