/*
 * Drives the menu system as a Unity component: it holds one lazily built instance per menu screen
 * and tracks which one is current in indexMenuCurrent. The navigation calls createMenu,
 * setIndexMenuCurrent and back change that index, and OnGUI draws only the matching menu while
 * hiding the others that exist. Awake loads the config, hooks the shared item click sound and, in
 * the lite build, starts Android ads, whose side later navigation updates. Start opens the initial
 * menu and, when the static tournamentWhoCalled flag is set, jumps straight to the fluxogram menu.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {
	/// <summary>
	/// These numeric values double as the index each menu is constructed with, so back can cast a
	/// menu's getIndex() result straight back to a MenuName; keep them in step with createMenus.
	/// </summary>
	public enum MenuName {mn_none=-1,mn_inicial=0,mn_choice_Player=1,mn_choice_Cpu=2,mn_sett_Game=3,mn_options=4,mn_loading=5,
		mn_fluxogram=6,mn_createTournament=7,mn_help=8,mn_galery=9
	};
	
	private Menu menuInicial;
	private Menu menuOptions;
	private Menu menuConfig;
	private Pages menuChoice;
	private Pages menuChoiceOpponent;
	private Menu menuSettings ;
	private Menu menuLoading;
	private Pages menuFluxogram;
	private Menu menuCreatorTournament;
	private Menu menuHelp;
	private Pages menuGalery;

	/// <summary>
	/// While this is mn_none, OnGUI matches no menu and draws nothing.
	/// </summary>
	private MenuName indexMenuCurrent=MenuName.mn_none;

	public GUISkin skin;
	public AudioClip audio_select;
	/// <summary>
	/// Static, so its value outlives this component; Start consumes it once and resets it to false.
	/// </summary>
	public static bool tournamentWhoCalled=false;
	public AndroidJavaObject vibrate;
	private AndroidJavaClass  unity_player;
	private AndroidJavaObject ads;
    public MenuManager()
	{
	}
	
	void Awake()
	{	
		if(!Config.configLoaded)
			Config.loadConfig();

		Screen.sleepTimeout=0;
		// Removed again in OnDestroy; while subscribed, item clicks in any menu play audio_select
		// through this component's AudioSource.
		ItemMenu.playSound+=OnPlaySound;
		useGUILayout=false;		
		// Screens 480 pixels wide or narrower count as small, through a global flag.
		Global.isSmallScreen=Screen.width<=480;

		if(Global.isVersionLite)
			createAds();
	}

	/// <summary>
	/// Reaches the current Android activity through the player class and calls changeSide and
	/// showAds on it; -1 is sent whenever the initial menu is current and 1 for any other menu.
	/// </summary>
	void createAds() {
		unity_player=new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		ads = unity_player.GetStatic<AndroidJavaObject>("currentActivity");		
		ads.Call ("changeSide",(long)(-1));
		ads.Call("showAds");
	}

	/// <summary>
	/// Maps the saved sound setting onto the global listener volume: 0 mutes, any other value plays
	/// at full volume. It is wired to the options menu's sound event.
	/// </summary>
	void turnOffOnSound(string aEvent) {
		if(Config.sound==0)
			AudioListener.volume=0;
		else
			AudioListener.volume=1;
	}
	
	
	/// <summary>
	/// The playSound event is static, so without this removal it would keep calling into a
	/// destroyed component.
	/// </summary>
	void OnDestroy() {
		ItemMenu.playSound-=OnPlaySound;
		if(menuOptions!=null)
			 ((OptionsMenu)menuOptions).clickSoundOffOn-=turnOffOnSound;
	}

	// Use this for initialization
	void Start () {
        // createMenu sets the index without calling the ads object; Awake has already put the ads
        // on the initial-menu side.
        createMenu(null, MenuName.mn_inicial);
        if(tournamentWhoCalled)
		{
			setIndexMenuCurrent(null,MenuName.mn_fluxogram);
			tournamentWhoCalled=false;
		}
	}

    /// <summary>
    /// Each block draws the current menu and calls OnHide on every other menu already built; menus
    /// never created are skipped by the null checks. The current menu itself is not null-checked,
    /// so it must exist before the index points at it.
    /// </summary>
    void OnGUI () {
        GUI.skin = skin;

        if (indexMenuCurrent == MenuName.mn_inicial)
            menuInicial.OnDrawItems();
        else if (menuInicial != null)
            menuInicial.OnHide();

        if (indexMenuCurrent == MenuName.mn_options)
            menuOptions.OnDrawItems();
        else if (menuOptions != null)
            menuOptions.OnHide();

        if (indexMenuCurrent == MenuName.mn_sett_Game)
            menuSettings.OnDrawItems();
        else if (menuSettings != null)
            menuSettings.OnHide();

        // Pages-based menus draw with OnDrawPages, plain menus with OnDrawItems.
        if (indexMenuCurrent == MenuName.mn_choice_Player)
            menuChoice.OnDrawPages();
        else if (menuChoice != null)
            menuChoice.OnHide();

        if (indexMenuCurrent == MenuName.mn_choice_Cpu)
            menuChoiceOpponent.OnDrawPages();
        else if (menuChoiceOpponent != null)
            menuChoiceOpponent.OnHide();

        if (indexMenuCurrent == MenuName.mn_loading)
            menuLoading.OnDrawItems();
        else if (menuLoading != null)
            menuLoading.OnHide();

        if (indexMenuCurrent == MenuName.mn_fluxogram)
            menuFluxogram.OnDrawPages();
        else if (menuFluxogram != null)
            menuFluxogram.OnHide();

        if (indexMenuCurrent == MenuName.mn_createTournament)
            menuCreatorTournament.OnDrawItems();
        else if (menuCreatorTournament != null)
            menuCreatorTournament.OnHide();

        if (indexMenuCurrent == MenuName.mn_help)
            menuHelp.OnDrawItems();
        else if (menuHelp != null)
            menuHelp.OnHide();

        if (indexMenuCurrent == MenuName.mn_galery)
            menuGalery.OnDrawPages();
        else if (menuGalery != null)
            menuGalery.OnHide();
    }

    public void OnPlaySound() {
		audio.clip = audio_select;
		audio.Play();
	}

	/// <summary>
	/// Works like setIndexMenuCurrent but sends nothing to the ads object.
	/// </summary>
	public void createMenu(Menu aOwner,MenuName aValue)
	{
		indexMenuCurrent = aValue;
		createMenus (aOwner, aValue);
	}
	
	public void setIndexMenuCurrent(Menu aOwner,MenuName aValue) {

		indexMenuCurrent=aValue;
		createMenus(aOwner,aValue);
		if(Global.isVersionLite) {
			if(indexMenuCurrent==MenuName.mn_inicial)
			   ads.Call ("changeSide",(long)(-1));
			else
			  ads.Call ("changeSide",(long)(1));
		}			
	}
	
	/// <summary>
	/// Returns to the owner's index without calling createMenus, so the owner menu must already be
	/// built; a null owner means the initial menu. In the lite build, going back to the loading
	/// menu leaves the ad side unchanged.
	/// </summary>
	public void back(Menu aOwner)
	{
		if(aOwner!=null)
			indexMenuCurrent=(MenuName)aOwner.getIndex();
		else
			indexMenuCurrent=MenuName.mn_inicial;
		if(Global.isVersionLite) {
			if(indexMenuCurrent==MenuName.mn_loading)
				return;
			if(indexMenuCurrent==MenuName.mn_inicial)
				ads.Call ("changeSide",(long)(-1));
			else
			  ads.Call ("changeSide",(long)(1));
			}		
	}

	/// <summary>
	/// Builds each menu on its first visit and keeps it; later visits only replace its owner, so
	/// the menu's own state persists between visits. The options menu's sound event is subscribed
	/// only at creation, matching the single unsubscribe in OnDestroy.
	/// </summary>
	private  void createMenus(Menu aOwner,MenuName aIndex)
	{
		if(aIndex==MenuName.mn_inicial)
		{
			if(menuInicial==null)
			   menuInicial=new InicialMenu((int)aIndex,this,aOwner);
			else
				menuInicial.setOwner(aOwner);
		}
		
		else if(aIndex==MenuName.mn_options)
		{
			if(menuOptions==null)
			   {
				  menuOptions=new OptionsMenu((int)aIndex,this,aOwner);
				   ((OptionsMenu)menuOptions).clickSoundOffOn+=turnOffOnSound;
			   }
			  else
				menuOptions.setOwner(aOwner);
		}
		else if(aIndex==MenuName.mn_sett_Game)
		{
			if(menuSettings==null)
				menuSettings=new SettingsGameMenu((int)aIndex,this,aOwner);
			else
				menuSettings.setOwner(aOwner);
		}
		else if(aIndex==MenuName.mn_choice_Player)
		{
			if(menuChoice==null)
				menuChoice=new ChoiceMenu((int)aIndex,this,aOwner);
			else
				menuChoice.setOwner(aOwner);
		}
		else if(aIndex==MenuName.mn_choice_Cpu)
		{
			// Both choice screens are ChoiceMenu instances, told apart only by the index passed
			// in.
			if(menuChoiceOpponent==null)
				menuChoiceOpponent=new ChoiceMenu((int)aIndex,this,aOwner);
			else
				menuChoiceOpponent.setOwner(aOwner);
		}
		else if(aIndex==MenuName.mn_loading)
		{
			if(menuLoading==null)
				menuLoading=new LoadingMenu((int)aIndex,this,aOwner);
			else
				menuLoading.setOwner(aOwner);
		}
		else if(aIndex==MenuName.mn_fluxogram)
		{
			if(menuFluxogram==null)
				menuFluxogram=new FluxogramMenu((int)aIndex,this,aOwner);
			else
				menuFluxogram.setOwner(aOwner);
		}
		else if(aIndex==MenuName.mn_createTournament)
		{
			if(menuCreatorTournament==null)
				menuCreatorTournament=new CreatorTournamentMenu((int)aIndex,this,aOwner);
			else
				menuCreatorTournament.setOwner(aOwner);
		}
		else if(aIndex==MenuName.mn_help)
		{
			if(menuHelp==null)
				menuHelp=new HelpMenu((int)aIndex,this,aOwner);
			else
				menuHelp.setOwner(aOwner);
		}
		else if(aIndex==MenuName.mn_galery)
		{
			if(menuGalery==null)
				menuGalery=new GaleryMenu((int)aIndex,this,aOwner);
			else
				menuGalery.setOwner(aOwner);
		}		


		}

}
