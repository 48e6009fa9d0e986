/*
 * Builds and runs the game settings screen on top of Menu. The first time the screen is shown,
 * configure rebuilds its items: a background, a dimmed panel, a heading, Back and Play buttons,
 * difficulty and best-of toggles, a scene picker and team flags, all sized from the screen and the
 * panel. Click events go to the handlers here, which update Game and Config values or ask the
 * MenuManager to switch menus. A Message popup is drawn in the same pass, and while it shows the
 * menu items are not drawn. Play checks whether the chosen scene is locked, then either sets up a
 * cup or loads the scene.
 */
using UnityEngine;

public class SettingsGameMenu : Menu
{
    /// <summary>
    /// Field initializers run at construction, so the skin is chosen for the screen width at that
    /// moment and the textures load once per instance.
    /// </summary>
    private GUISkin _style = MenuUtils.getSkin();
    private Texture2D _bg = (Texture2D)Resources.Load("GUI/menu/bgs/bg_settings");
    private Texture2D _panel = (Texture2D)Resources.Load("GUI/menu/panel/objects/panel_panel");
    
    private Texture2D _garage = (Texture2D)Resources.Load("GUI/print_scenes/garage");
    private Texture2D _school = (Texture2D)Resources.Load("GUI/print_scenes/school");
    private Texture2D _stadium = (Texture2D)Resources.Load("GUI/print_scenes/stadium");
    private Texture2D _glow = (Texture2D)Resources.Load("GUI/print_scenes/glow");
    
    /// <summary>
    /// Scene that is loaded or passed to a cup; OnChangeScene sets it from the picker's index.
    /// </summary>
    private Global.Scene xScene = Global.Scene.s_garage;
    private ItemMenu buttonDifficulty;
    private ComboBoxMenu buttonScene;
    private ItemMenu buttonBestOf;
    private MenuManager manager;
    
    private Message message;
    public SettingsGameMenu(int aIndex, MenuManager aManager, Menu aOwner):base(aIndex, "settings",aOwner)
    {
        manager = aManager;
        message = new Message();
        message.setShowing(false);
    }

	public override void OnShowFirstTime()
	{
        configure();
    }
	public override void OnDrawItems()
    {
        // Items are skipped while the popup shows, so their buttons cannot be pressed behind it;
        // the popup is drawn last, on top.
        if (!message.isShowing())
        {
            base.OnDrawItems();
        }
        message.Show();
    }

    public void configure()
    {
        // Clearing first keeps a repeat configure, after the menu is hidden and shown again, from
        // stacking duplicate items.
        clearItems();
        // One Rect is reused for every item; Rect is a struct, so each configure call stores its
        // own copy and later edits here do not move earlier items.
        Rect dimension = new Rect(0,0,0,0);
		
        //configura fundo
        ItemMenu background = new ItemMenu(ItemMenu.TypeComponent.cp_image,string.Empty);
        dimension.width = Screen.width;
        dimension.height = Screen.height;
        dimension.x = 0;
        dimension.y = 0;
        background.configureGUI(dimension,string.Empty,_bg);
        AddItem(background);
       

        //configura imagem do box
        float width = Screen.width * 0.9f;
        float height = Screen.height * 0.7f;
        ItemMenu panel = new ItemMenu(ItemMenu.TypeComponent.cp_image_color, string.Empty);
        dimension.width = width;
        dimension.height = height;
        dimension.y = (Screen.height - dimension.height) * 0.5f;
        dimension.x = (Screen.width - dimension.width) * 0.5f;
        // The panel is 90% by 70% of the screen, centred: on 1280x720 it is 1152x504 at (64,108).
        panel.configureGUI(dimension, _panel,new Color(0,0,0,0.9f));
        AddItem(panel);
        
        //label head
        ItemMenu head = new ItemMenu(ItemMenu.TypeComponent.cp_label, "head");
        dimension.width = 0;
        dimension.height = 0;
        // The heading sits at 30% of the panel's top offset, for example y 32.4 for a panel at y
        // 108, with x still at the panel's left.
        dimension.y = panel.getDimension().y * 0.3f;
        head.configureGUI(dimension, "Game Settings", _style.GetStyle("LabelHead"));
        AddItem(head);

		//configura botao back
        ItemMenu buttonBack = new ItemMenu(ItemMenu.TypeComponent.cp_button, "back");
        // Sized from the measured "Back" text: twice its height and 1.5 times its width; Play
        // reuses the same measure, so the two buttons match.
        dimension.height = MenuUtils.calculateFont("Back","Button").y * 2;
        dimension.width = MenuUtils.calculateFont("Back","Button").x * 1.5f;
        dimension.x = panel.getDimension().x;
        // Placed just below the panel's bottom edge and aligned with its left edge.
        dimension.y = panel.getDimension().y + panel.getDimension().height;
        buttonBack.configureGUI(dimension, _style.GetStyle("Button"), "BACK");
        buttonBack.click += new ItemMenu.EvtClickHandler(OnClickBack);
        AddItem(buttonBack);

        // configura botao start
        ItemMenu buttonPlay = new ItemMenu(ItemMenu.TypeComponent.cp_button, "Play");
        dimension.height = MenuUtils.calculateFont("Back","Button").y * 2;
        dimension.width = MenuUtils.calculateFont("Back","Button").x * 1.5f ;
        // Aligned with the panel's right edge.
        dimension.x = panel.getDimension().x + panel.getDimension().width - dimension.width;
        dimension.y = panel.getDimension().y + panel.getDimension().height;

        // Cup modes show OK and a friendly match shows PLAY; in OnClickPlay the cup modes open the
        // cup screens while a friendly match loads the scene.
        if(Game.typeGame == Game.TypeGame.tg_amateur || Game.typeGame == Game.TypeGame.tg_world)
        {
            buttonPlay.configureGUI(dimension, _style.GetStyle("Button"), "OK");
        }
        else
        {
            buttonPlay.configureGUI(dimension, _style.GetStyle("Button"), "PLAY");
        }
        
        buttonPlay.click += new ItemMenu.EvtClickHandler(OnClickPlay);
        AddItem(buttonPlay);

        //botao difficulty
        float alturaBotao = panel.getDimension().height / 3;
        float larguraBotao = panel.getDimension().width / 2.8f ;
        float xBotao = panel.getDimension().x + panel.getDimension().width * 0.1f;

        dimension.width = larguraBotao;
        dimension.height = alturaBotao;
        dimension.x = xBotao;
        MenuLayout layout = new MenuLayout();
        
        // The saved difficulty is pushed into Game before the label reads it, so the button opens
        // on the stored value.
        Game.setDifficulty(Config.difficulty);
        buttonDifficulty = new ItemMenu(ItemMenu.TypeComponent.cp_button, "Difficulty");
        buttonDifficulty.configureButton(dimension, _style.GetStyle("Button"), "Difficulty: " + Game.getDifficulty(Config.difficulty));
        buttonDifficulty.click += new ItemMenu.EvtClickHandler(OnClickDifficulty);
        AddItem(buttonDifficulty);
        

        //botao best of
        buttonBestOf = new ItemMenu(ItemMenu.TypeComponent.cp_button, "Best Of");
        // Best-of reuses the same dimension, so it starts on top of the difficulty button until
        // the layout moves it.
        buttonBestOf.configureButton(dimension, _style.GetStyle("Button"), "Best Of: " + Game.bestOf);
        buttonBestOf.click += new ItemMenu.EvtClickHandler(OnClickBestOf);
        AddItem(buttonBestOf);

        layout.Add(buttonDifficulty);
        layout.Add(buttonBestOf);

        // With a 504-high panel and 168-high toggles, the gaps come to 56, which puts the toggles
        // at the panel's y plus 56 and plus 280.
        layout.Align(MenuLayout.TypeAlign.ta_vertical, panel.getDimension());

        // Galery is loaded before its trophy counts are read below.
        Galery.load();
        buttonScene = new ComboBoxMenu(ComboBoxMenu.TypeComboBox.tcb_image, string.Empty);
        buttonScene.configure(dimension);
        float xPosition = buttonDifficulty.getDimension().x + buttonDifficulty.getDimension().width;
        // The picker is 1.5 times a toggle's width and as tall as a toggle is wide, placed to the
        // right of the difficulty button at its y.
        buttonScene.setDimension(xPosition, buttonDifficulty.getDimension().y, larguraBotao * 1.5f, larguraBotao);
        // The order of items sets the indices that OnChangeScene, setActiveItem and the popups
        // use: 0 garage, 1 school, 2 stadium, 3 glow.
        buttonScene.AddItem(_garage);
        // With isVersionLite every scene after the garage goes in as a shop item; otherwise
        // stadium and glow get the extra true argument while the matching cup has no gold trophy.
        if (Global.isVersionLite)
        {
            buttonScene.AddItemShop(_school, true);
            buttonScene.AddItemShop(_stadium, true);
            buttonScene.AddItemShop(_glow, true);
        }
        else
        {
            buttonScene.AddItem(_school);
            if (Galery.amateurTrophys.gold == 0)
                buttonScene.AddItem(_stadium, true);
            else
                buttonScene.AddItem(_stadium);
            if (Galery.worldTrophys.gold == 0)
                buttonScene.AddItem(_glow, true);
            else
                buttonScene.AddItem(_glow);
        }
        
        AddItem(buttonScene);
        buttonScene.change += new ComboBoxMenu.EvtChangeHandler(OnChangeScene);

        layout.ClearAll();
        layout.Add(buttonDifficulty);
        layout.Add(buttonScene);
        // The difficulty button and the picker share the panel width: for a 1152-wide panel at x
        // 64, toggle 411.43 and picker 617.14 leave gaps of 41.14, placing them at x 105.14 and
        // 557.71.
        layout.Align(MenuLayout.TypeAlign.ta_horizontal, panel.getDimension());

        // Best-of is left out of the horizontal pass, so it copies the moved difficulty button's x
        // to stay in the same column.
        buttonBestOf.setDimension(buttonDifficulty.getDimension().x, buttonBestOf.getDimension().y);

        // Only a friendly match (tg_friendly) has a known opponent, so only then are both flags and "Vs"
        // drawn.
        if (Game.typeGame == Game.TypeGame.tg_friendly)
            configureTeamGames(panel.getDimension(), false);
        else
            configureTeamGames(panel.getDimension(), true);

        // Default pick per mode: 2 for the world cup, 1 for the amateur cup (0 with
        // isVersionLite), 0 otherwise.
        if (Game.typeGame == Game.TypeGame.tg_world)
        {
            buttonScene.setActiveItem(2);
        }
        else if (Game.typeGame == Game.TypeGame.tg_amateur)
        {
            if (Global.isVersionLite)
            {
                buttonScene.setActiveItem(0);
            }
            else
            {
                buttonScene.setActiveItem(1);
            }
        }
        else
        {
            buttonScene.setActiveItem(0);
        }
        // Called directly so xScene and the picker's heading text follow the default pick set
        // above.
        OnChangeScene(buttonScene.getActiveItem());
    }
    public void OnClickBack(string aEvent)
    {
        // Asks the manager to go back to the owner menu.
        manager.back(getOwner());
    }

    //Methods Android;
    void changeAds()
    {
        // Each Android helper gets the current activity from Unity's UnityPlayer class and calls a
        // named Java method on it; changeSide receives 2 as a Java long.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("changeSide", (long)2);
    }

    void hideAds()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("hideAds");
    }

    private void OnClickPlay(string aEvent)
    {
        // A locked pick opens a popup instead of starting a game: without isVersionLite it names
        // the cup to win, and with it the buy dialog is shown.
        if (buttonScene.getActiveItemLocked())
        {
            if (!Global.isVersionLite)
            {
                message.clearItems();
                Message.TypeButton[] param = new Message.TypeButton[1];
                param[0] = Message.TypeButton.tb_OK;
                if (buttonScene.getActiveItem() == 2)
                {
                    message.ConfigureMessage("The stadium scene is locked, you need to win a Amateur Cup!", param);
                }
                else if (buttonScene.getActiveItem() == 3)
                {
                    message.ConfigureMessage("The glow scene is locked, you need to win a World Cup!", param);
                }
                // ConfigureMessage has dropped the earlier handlers, so this one alone answers.
                message.click += new Message.EvtClickHandler(OnClickReturnMessage);
                message.setShowing(true);
            }
            else
            {
                createMessageBuy();
            }
        }
        else
        {
            if (Game.typeGame == Game.TypeGame.tg_amateur)
            {
                manager.setIndexMenuCurrent(this, MenuManager.MenuName.mn_loading);
                // Eight-team list with the player's team first, then every other id from 0 to 7:
                // player id 3 gives 3,0,1,2,4,5,6,7.
                byte[] teams = new byte[8];
                teams[0] = (byte)Game.getPlayerTeam().Id;
                byte count = 1;
                for (byte i = 0; i < 8; i++)
                {
                    if (Game.getPlayerTeam().Id != i)
                    {
                        teams[count] = i;
                        count++;
                    }
                }
                
                // The manager shows mn_loading while the cup is created, then switches to
                // mn_fluxogram.
                Game.amateurCup.Create((byte)Game.bestOf, (byte)Game.difficulty, (byte)Game.getPlayerTeam().Id, teams, (byte)xScene);
                manager.setIndexMenuCurrent(this, MenuManager.MenuName.mn_fluxogram);
            }
            else if (Game.typeGame == Game.TypeGame.tg_world)
            {

                manager.setIndexMenuCurrent(this, MenuManager.MenuName.mn_loading);
                // The world cup uses ids 8 to 23, again with the player first: player id 10 gives
                // 10,8,9,11 and so on up to 23.
                byte[] teams = new byte[16];
                teams[0] = (byte)Game.getPlayerTeam().Id;
                byte count = 1;
                for (byte i = 8; i < 24; i++)
                {
                    if (Game.getPlayerTeam().Id != i)
                    {
                        teams[count] = i;
                        count++;
                    }
                }
                Game.worldCup.Create((byte)Game.bestOf, (byte)Game.difficulty, (byte)Game.getPlayerTeam().Id, teams, (byte)xScene);
                
                manager.setIndexMenuCurrent(this, MenuManager.MenuName.mn_fluxogram);
            }
            else if (Game.typeGame == Game.TypeGame.tg_friendly)
            {
                // A collection runs before the loading menu is set and the scene loads; LoadLevel
                // takes xScene cast to its integer value as the level index.
                System.GC.Collect();
                manager.setIndexMenuCurrent(this, MenuManager.MenuName.mn_loading);
                Application.LoadLevel((int)xScene);
            }
            //salva as configuraçoes
            Config.difficulty = Game.difficulty;
            Config.SaveConfig();

            // In isVersionLite builds outside the amateur cup, ads are hidden on small screens and
            // otherwise passed to changeAds.
            if (Global.isVersionLite && Game.typeGame != Game.TypeGame.tg_amateur)
            {
                if (Global.isSmallScreen)
                    hideAds();
                else
                    changeAds();
            }

        }
    }
    private void OnClickBestOf(string aEvent)
    {
        Game.changeBestOf();
        // The label is rebuilt from Game after each change, so it shows the value Game now holds.
        buttonBestOf.setText("Best Of: " + Game.bestOf);
    }

    private void OnClickDifficulty(string aEvent)
    {
        Game.addDifficulty();
        buttonDifficulty.setText("Difficulty: " + Game.getDifficulty());
    }

    private void OnChangeScene(int aEvent)
    {
        // This mapping must match the order in which configure added the items; an index outside 0
        // to 3 leaves xScene and the heading unchanged.
        if(aEvent == 0)
        {
            xScene = Global.Scene.s_garage;
            buttonScene.setHeadText("Scene: Garage");
        }
        else if(aEvent == 1)
        {
            xScene = Global.Scene.s_school;
            buttonScene.setHeadText("Scene: School");
        }
        else if (aEvent == 2)
        {
            xScene = Global.Scene.s_stadium;
            buttonScene.setHeadText("Scene: Stadium");
        }
        else if(aEvent == 3)
        {
            xScene = Global.Scene.s_glow;
            buttonScene.setHeadText("Scene: Glow");
        }
    }
    
    //----------------------------- Config. Sound -------------------------------
    private string ConfigSound(bool aChange)
    {
        // When aChange is set, Config.sound flips from 1 to 0 and from any other value to 1; any
        // value except 0 then reads as On.
        if (aChange)
        {
            if(Config.sound == 1)
            {
                Config.sound = 0;
            }
            else
            {
                Config.sound = 1;
            }
        }

        if(Config.sound == 0)
        {
            return "Off";
        }
        return "On";
       
    }

    private void OnClickReturnMessage(Message.TypeButton aReturn)
    {
        message.setShowing(false);
    }

    public void configureTeamGames(Rect aPanel, bool aOnlyPlayer)
    {
        // The flag area spans the right 40% of the panel's width and runs from the screen top down
        // to the panel: a 1152-wide panel at (64,108) gives (755.2,0,460.8,108).
        Rect dimension = new Rect(aPanel.width * 0.6f + aPanel.x, 0, aPanel.width * 0.4f, aPanel.y);

        
        Texture2D texPlayer = Team.getFlag(Game.getPlayerTeam().Nome);
        Texture2D texCpu = null;

        if(!aOnlyPlayer)
            texCpu = Team.getFlag(Game.getCpuTeam().Nome);
        
        // Flags are square at 80% of the panel's top offset, 86.4 pixels for a panel at y 108.
        float size = aPanel.y * 0.8f;
        Rect dimensionImg = new Rect(0, 0, size, size);
        
        ItemMenu flagPlayer = new ItemMenu(ItemMenu.TypeComponent.cp_image,"");
        flagPlayer.configureImage(dimensionImg, "", texPlayer);
        flagPlayer.setOverImage((Texture2D)Resources.Load("GUI/menu/icons/icon_player"));
        AddItem(flagPlayer);

        ItemMenu flagCpu = new ItemMenu(ItemMenu.TypeComponent.cp_image, "");
        // flagCpu is built even in player-only mode, where its texture stays null and it is not
        // added.
        flagCpu.configureImage(dimensionImg, "", texCpu);
        flagCpu.setOverImage((Texture2D)Resources.Load("GUI/menu/icons/icon_cpu"));
        if(!aOnlyPlayer)
            AddItem(flagCpu);


        ItemMenu labelVs = new ItemMenu(ItemMenu.TypeComponent.cp_label,"");
        Vector2 sizeVs = MenuUtils.calculateFont("Vs","Label");
        labelVs.configureGUI(new Rect(0, 0, sizeVs.x, sizeVs.y), "Vs", MenuUtils.getSkin().GetStyle("LabelText"));
        if(!aOnlyPlayer)
            AddItem(labelVs);
        
        if (!aOnlyPlayer)
        {
            MenuLayout layout = new MenuLayout();
            layout.Add(flagPlayer);
            layout.Add(labelVs);
            layout.Add(flagCpu);
            // The three items are spread across the area, then each is centred vertically in it by
            // its own height.
            layout.Align(MenuLayout.TypeAlign.ta_horizontal, dimension);
            MenuLayout.AlignFromBase(MenuLayout.TypeAlign.ta_vertical, flagPlayer, dimension);
            MenuLayout.AlignFromBase(MenuLayout.TypeAlign.ta_vertical, flagCpu, dimension);
            MenuLayout.AlignFromBase(MenuLayout.TypeAlign.ta_vertical, labelVs, dimension);
        }
        else
        {
            MenuLayout layout = new MenuLayout();
            layout.Add(flagPlayer);
            // Player-only: the flag is pinned so its right edge meets the area's right edge, then
            // centred vertically.
            layout.Align(MenuLayout.TypeAlign.ta_horizontal, dimension.x + dimension.width - size);
            MenuLayout.AlignFromBase(MenuLayout.TypeAlign.ta_vertical, flagPlayer, dimension);
        }
    }

    //----------------------------------- shop --------------------------------------------
    private void createMessageBuy()
    {
        message.clearItems();
        Message.TypeButton[] param = new Message.TypeButton[2];
        param[0] = Message.TypeButton.tb_Buy;
        param[1] = Message.TypeButton.tb_OK;
        // Buy and OK buttons; configure adds only indices 1 to 3 as shop items, so only those get
        // text here.
        if (buttonScene.getActiveItem() == 1)
        {
            message.ConfigureMessage("The school scene Not available in Lite version,\n Buy now!", param);
        }
        else if (buttonScene.getActiveItem() == 2)
        {
            message.ConfigureMessage("The stadium scene Not available in Lite version,\n Buy now!", param);
        }
        else if (buttonScene.getActiveItem() == 3)
        {
            message.ConfigureMessage("The glow scene Not available in Lite version,\n  Buy now!", param);
        }
        // As in OnClickPlay, this handler alone answers the popup.
        message.click += new Message.EvtClickHandler(OnClickReturnMessageBuy);
        message.setShowing(true);
    }
    
    public void OnClickReturnMessageBuy(Message.TypeButton aReturn)
    {
        // Only Buy calls the activity's openUrl; both buttons then hide the popup.
        if (aReturn == Message.TypeButton.tb_Buy)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("openUrl");
            message.setShowing(false);
        }
        else
        {
            message.setShowing(false);
        }
    }
}
