/*
 * Builds the main menu in the constructor: a column of buttons for play, the two cups, the gallery
 * and options, plus help, rating and exit icons. The constructor also loads the config when it is
 * not yet loaded, and loads the teams. The play and cup buttons set the game type before asking
 * the MenuManager to switch menus. One Message instance serves the quit, rating, locked-cup and
 * buy dialogs; while it shows, the menu items are not drawn, and its answer handlers either close
 * it or call methods on the Android activity.
 */
using UnityEngine;

public class InicialMenu : Menu{
	
	private MenuManager manager;
	/// <summary>
	/// A single dialog reused by every prompt; clearItems and ConfigureMessage run before each new
	/// use.
	/// </summary>
	private Message message;
	private ItemMenu buttonOptions;
	
	public InicialMenu(int aIndex, MenuManager aManager, Menu aOwner) : base(aIndex, "Inicial", aOwner){

		this.message = new Message ();
		
		this.configure ();
		this.manager = aManager;
		
		if(!Config.configLoaded){
			Config.loadConfig();
		}

		Global.loadTeams ();

	}
	
	public void configure(){
		
		// On screens 320 pixels wide or less, no gallery button is drawn.
		bool isTiny = Screen.width <= 320;
		
		GUISkin skin = MenuUtils.getSkin ();
		
		Rect r;
		
		// Buttons are the screen width divided by 3.5 (1280 gives about 365.7) and twice the
		// height of the measured "Tournaments" text in the Button style.
		float widthButtons = Screen.width/3.5f;
		
		float heightButtons = MenuUtils.calculateFont ("Tournaments", "Button").y * 2f;
		
		// background
		ItemMenu buttonBackground = new ItemMenu (ItemMenu.TypeComponent.cp_image, "");
		r = new Rect ();
		r.width = Screen.width;
		r.height = Screen.height;
		r.x = 0;
		r.y = 0;
		buttonBackground.configureGUI (r, "", Resources.Load ("GUI/menu/bgs/bg_inicial") as Texture2D);
		this.AddItem (buttonBackground);		
		
		// botao de play
		ItemMenu buttonFriendly = new ItemMenu (ItemMenu.TypeComponent.cp_button, "friendly");
		r.width = widthButtons;
		r.height = heightButtons;
		buttonFriendly.configureGUI (r, skin.GetStyle("Button"), "Play");
		buttonFriendly.click += new ItemMenu.EvtClickHandler (this.OnClickFriendly);
		this.AddItem (buttonFriendly);
		
		// torneio amador
		ItemMenu buttonAmateur = new ItemMenu (ItemMenu.TypeComponent.cp_button, "amateur");
		r.width = widthButtons;
		r.height = heightButtons;
		buttonAmateur.configureGUI (r, skin.GetStyle("Button"), "Amateur Cup");
		buttonAmateur.click += new ItemMenu.EvtClickHandler (this.OnClickAmateur);
		this.AddItem (buttonAmateur);
		
		// torneio world
		ItemMenu buttonWorld = new ItemMenu (ItemMenu.TypeComponent.cp_button, "world");
		r.width = widthButtons;
		r.height = heightButtons;
		buttonWorld.configureGUI (r, skin.GetStyle("Button"), "World Cup");
		// The lite build marks World Cup as a shop item. The full build loads the trophies and
		// locks the cup until at least one amateur gold is recorded.
		if (Global.isVersionLite) {
			buttonWorld.setItemShop(true);
		} else {
			Galery.load ();
			if (Galery.amateurTrophys.gold == 0) {
				buttonWorld.setItemLock(true);
			}
		}
		
		// The handler is chosen once, at build time, from the lock state. OnClickWorldLocked also
		// covers the lite case by showing the buy prompt.
		if (!buttonWorld.getIsLocked ()) {
			buttonWorld.click += new ItemMenu.EvtClickHandler (this.OnClickWorld);
		} else {
			buttonWorld.click += new ItemMenu.EvtClickHandler (this.OnClickWorldLocked);		
		}
		
		this.AddItem (buttonWorld);
		
		// galery
		ItemMenu buttonGalery = new ItemMenu (ItemMenu.TypeComponent.cp_button, "galery");
		r.width = widthButtons;
		r.height = heightButtons;
		buttonGalery.configureGUI (r, skin.GetStyle("Button"), "Gallery");
		buttonGalery.click += new ItemMenu.EvtClickHandler (this.OnClickGalery);
		// The gallery button is added to the drawn items only on larger screens, yet the isTiny
		// branches below still give it a slot in the column, first instead of fourth.
		if(!isTiny)this.AddItem (buttonGalery);
		if(Global.isVersionLite){
			buttonGalery.setItemShop(true);
		}
		
		// option
		this.buttonOptions = new ItemMenu (ItemMenu.TypeComponent.cp_button, "options");
		r.width = widthButtons;
		r.height = heightButtons;
		this.buttonOptions.configureGUI (r, skin.GetStyle ("Button"), "Options");
		this.buttonOptions.click += new ItemMenu.EvtClickHandler (this.OnClickOptions);
		this.AddItem (this.buttonOptions);
		
		// hp
		GUIStyle styleHelp = new GUIStyle ();
		styleHelp.normal.background = Resources.Load ("GUI/game/Menu/buttons/menugame_help") as Texture2D;
		ItemMenu buttonHP = new ItemMenu (ItemMenu.TypeComponent.cp_button_image, "hp");
		r.height = this.buttonOptions.getDimension ().height * 0.9f;
		r.width = r.height;
		buttonHP.configureButtonImage (r, string.Empty, styleHelp, MenuUtils.getSkin ().GetStyle ("LabelSubtitle"));
		buttonHP.click += new ItemMenu.EvtClickHandler (this.OnClickHP);
		this.AddItem(buttonHP);
		
		// rating
		GUIStyle styleRating = new GUIStyle ();
		styleRating.normal.background = Resources.Load ("GUI/game/Menu/buttons/menugame_rating") as Texture2D;
		ItemMenu buttonRating = new ItemMenu (ItemMenu.TypeComponent.cp_button_image, "rating");
		r.height = this.buttonOptions.getDimension ().height * 0.9f;
		r.width = r.height;
		buttonRating.configureButtonImage (r, string.Empty, styleRating, MenuUtils.getSkin ().GetStyle ("LabelSubtitle"));
		buttonRating.click += new ItemMenu.EvtClickHandler (this.OnClickRating);
		this.AddItem(buttonRating);
		
		// exit
		GUIStyle styleExit = new GUIStyle ();
		styleExit.normal.background = Resources.Load ("GUI/game/Menu/buttons/button_exit") as Texture2D;
		ItemMenu buttonExit = new ItemMenu (ItemMenu.TypeComponent.cp_button_image, "exit");
		r.height = this.buttonOptions.getDimension ().height * 0.9f;
		r.width = r.height;
		buttonExit.configureButtonImage (r, string.Empty, styleExit, MenuUtils.getSkin ().GetStyle ("LabelSubtitle"));
		buttonExit.click += new ItemMenu.EvtClickHandler (this.OnClickExit);
		this.AddItem(buttonExit);
		
		MenuLayout menuLayout = new MenuLayout ();
		
		if(isTiny)menuLayout.Add (buttonGalery);
		menuLayout.Add (buttonFriendly);
		menuLayout.Add (buttonAmateur);
		menuLayout.Add (buttonWorld);
		
		if(!isTiny)menuLayout.Add (buttonGalery);
		menuLayout.Add (this.buttonOptions);
		
		// The column fills the right half of the screen at 90% of its height below a 5% margin:
		// 1280x720 gives x=640, width 640, y=36, height 648. Buttons are spaced vertically in it,
		// then all of them take the play button's x.
		Rect rpanel = new Rect ();
		rpanel.width = Screen.width * 0.5f;
		rpanel.x = Screen.width - rpanel.width;
		rpanel.height = Screen.height * 0.9f;
		rpanel.y = Screen.height * 0.05f;
		menuLayout.Align (MenuLayout.TypeAlign.ta_vertical, rpanel);
		MenuLayout.AlignFromBase (MenuLayout.TypeAlign.ta_horizontal, buttonFriendly, rpanel);
		
		menuLayout.Align (MenuLayout.TypeAlign.ta_horizontal, buttonFriendly.getDimension ().x);
		
		// The square icons, 90% of the options button's height, sit in a row on the options
		// button's y. They start 0.6 of an icon width from the left and are 1.2 widths apart: a
		// 54-pixel icon puts exit at 32.4, help at 97.2 and rating at 162.
		buttonExit.setDimension(buttonExit.getDimension ().width*0.6f, this.buttonOptions.getDimension ().y);
		buttonHP.setDimension(buttonExit.getDimension ().x + buttonExit.getDimension ().width*1.2f, this.buttonOptions.getDimension ().y);
		buttonRating.setDimension(buttonHP.getDimension ().x + buttonHP.getDimension ().width*1.2f, this.buttonOptions.getDimension ().y);
		
	}
	
	public override void OnDrawItems ()
	{
		// Escape, which Unity also reports for the Android back key, opens the quit prompt.
		if (Input.GetKey (KeyCode.Escape)) {
			this.OnClickExit ("button");	
		}

		// Menu items are skipped while a dialog shows; Show is called every frame either way.
		if (!this.message.isShowing ()) {			
			base.OnDrawItems ();							
		}

		this.message.Show (); 
	}

	// eventos de cliques nos botoes do menu
	public void OnClickFriendly(string aEvent){

		Game.setTypeGame(Game.TypeGame.tg_friendly);				
		this.manager.setIndexMenuCurrent (this, MenuManager.MenuName.mn_choice_Player);	
	
	}
	
	/// <summary>
	/// Amateur and World Cup open the same tournament menu, and only the game type set just before
	/// tells them apart.
	/// </summary>
	public void OnClickWorld(string aEvent){
		
		Game.setTypeGame(Game.TypeGame.tg_world);
		this.manager.setIndexMenuCurrent (this, MenuManager.MenuName.mn_createTournament);
		
	}
	
	public void OnClickAmateur(string aEvent){
		
		Game.setTypeGame(Game.TypeGame.tg_amateur);
		this.manager.setIndexMenuCurrent (this, MenuManager.MenuName.mn_createTournament);
		
	}
	
	public void OnClickGalery(string aEvent){
		
		
		if(Global.isVersionLite){
			this.createMessageBuy();
		}else{
			this.manager.setIndexMenuCurrent(this, MenuManager.MenuName.mn_galery);
		}
	
	}
	
	public void OnClickOptions(string aEvent){
				
		this.manager.setIndexMenuCurrent (this, MenuManager.MenuName.mn_options);
		
	}
	
	public void OnClickHP(string aEvent){	
		
		this.manager.setIndexMenuCurrent(this, MenuManager.MenuName.mn_help);		
		
	}
	
	public void OnClickRating(string aEvent){
	
		this.message.clearItems ();
		
		Message.TypeButton[] types = new Message.TypeButton[]{Message.TypeButton.tb_later,Message.TypeButton.tb_Yes}; 
		// ConfigureMessage drops the handler of the dialog's earlier use (the quit prompt's, say), so
		// only the handler attached after it answers; the return handlers close the dialog.
		this.message.ConfigureMessage ("If you like JPingPong Table Tennis, rating!",types);
		this.message.click += new Message.EvtClickHandler (this.OnClickReturnMessageRating);		
		this.message.setShowing (true);
				
	}
	
	/// <summary>
	/// On Yes, calls openUrlLite in the lite build or openUrl otherwise on the current Android
	/// activity, reached through UnityPlayer. Either answer closes the dialog.
	/// </summary>
	public void OnClickReturnMessageRating(Message.TypeButton aReturn){
		
		if (aReturn == Message.TypeButton.tb_Yes) {		
			
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 			

			if(Global.isVersionLite){
				jo.Call("openUrlLite");
			}else{
				jo.Call("openUrl");
			}						
			this.message.setShowing (false);
			
		} else {
			
			this.message.setShowing (false);	
			
		}
		
	}
	
	public void OnClickExit(string aEvent){
		
		this.message.clearItems ();
		
		Message.TypeButton[] types = new Message.TypeButton[]{Message.TypeButton.tb_Yes,Message.TypeButton.tb_No}; 
		this.message.ConfigureMessage ("Are you sure you want to quit?",types);
		this.message.click += new Message.EvtClickHandler (this.OnClickReturnMessage);		
		this.message.setShowing (true);
		
	}	
	
	public void OnClickWorldLocked(string aEvent){
		
		if (!Global.isVersionLite) {
			this.message.clearItems ();
			
			Message.TypeButton[] types = new Message.TypeButton[]{Message.TypeButton.tb_OK}; 
			this.message.ConfigureMessage ("First, you have to win an Amateur Cup!", types);
			this.message.click += new Message.EvtClickHandler (this.OnClickReturnMessage);		
			this.message.setShowing (true);
		}else{
			createMessageBuy();
		}
		
	}
	
	/// <summary>
	/// Shared by the quit prompt and the locked-cup notice. Only the quit prompt offers Yes, so
	/// only it can end the application, while OK and No close the dialog.
	/// </summary>
	public void OnClickReturnMessage(Message.TypeButton aReturn){
		
		if (aReturn == Message.TypeButton.tb_Yes) {			
			Application.Quit ();
		} else {			
			this.message.setShowing (false);			
		}
		
	}
	
	private void createMessageBuy(){

		this.message.clearItems ();
		
		Message.TypeButton[] types = new Message.TypeButton[]{Message.TypeButton.tb_Buy,Message.TypeButton.tb_OK}; 
		this.message.ConfigureMessage ("Not available in Lite version, Buy Now!",types);
		this.message.click += new Message.EvtClickHandler (this.OnClickReturnMessageBuy);		
		this.message.setShowing (true);				
		
	}
	
	/// <summary>
	/// Buy calls openUrl on the current Android activity and then closes the dialog; OK only closes
	/// it.
	/// </summary>
	public void OnClickReturnMessageBuy(Message.TypeButton aReturn){
		
		if (aReturn == Message.TypeButton.tb_Buy) {			
			
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 					
			jo.Call("openUrl");
			this.message.setShowing (false);
			
		} else {
			
			this.message.setShowing (false);			
		}
		
	}
	
	
}
