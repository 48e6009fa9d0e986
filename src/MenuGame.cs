/*
 * Runs the in-game pause menu as an OnGUI overlay. pause freezes time and builds a Menu of image
 * buttons chosen by the game period, plus a yes/no Message for leaving the match. start undoes
 * this by restoring the saved time scale and deactivating the object. OnGUI draws the loading
 * screen, the main menu or the help menu, with the confirmation message over them. Button clicks
 * arrive through ItemMenu click events wired in createLayout, and every ItemMenu playSound event
 * plays this object's audio source; if setScoring supplied a Scoring before pause, a score strip
 * is added to the same menu.
 */
using UnityEngine;

public class MenuGame : MonoBehaviour
{
	/// <summary>
	/// Static, so one flag is shared by every instance and survives scene loads. In this class only
	/// setIsShowingMenu writes it: pause sets it true and start sets it false.
	/// </summary>
	public static bool isShowingMenu = false;
	
	private Menu menu;
	private HelpMenu menu_help;
	private LoadingMenu loading;
	private ItemMenu buttonSound;
	/// <summary>
	/// Holds the time scale in effect when pause ran, and start writes it back. A pause opened
	/// while loading leaves time running, so start then restores that unchanged value.
	/// </summary>
	private float timeScaleBuffer;
	private Message message;
	
	public Listener listenerSound;
	public bool isShowHelp;
	public bool isLoading;
	
	/// <summary>
	/// Stays null until setScoring is called, and createLayout adds the score strip only when it is
	/// set, so it must be supplied before pause.
	/// </summary>
	private Scoring scoring;
	
	private void Start()
	{
		isShowHelp = false;
		// Subscribes to a static event, so the handler outlives this component unless it is
		// removed in OnDestroy or when leaving to the menu.
		ItemMenu.playSound += OnPlaySound;
	}
	
	private void OnDestroy()
	{
		// A rematch or a tournament leaves the scene without Back to menu, so the static sound
		// handler is removed here too.
		ItemMenu.playSound -= OnPlaySound;
	}
	
	/// <summary>
	/// Must run before the first OnGUI pass, because OnGUI dereferences message and menu and only
	/// pause creates them.
	/// </summary>
	public void pause()
	{
		timeScaleBuffer = Time.timeScale;
		// Time keeps running while the loading screen shows.
		if(!isLoading)
			Time.timeScale = 0;
		setIsShowingMenu(true);
		
		// Builds a fresh Menu and Message on each call, so a second pause rebuilds the buttons and
		// handlers instead of reusing the old ones.
		menu = new Menu(0, "menuGame", null);
		menu.clearItems();

		message = new Message();
		message.ConfigureMessage("Back to menu?", new Message.TypeButton[]{Message.TypeButton.tb_Yes, Message.TypeButton.tb_No});
     	message.click += OnClickReturnMessage;
		
		configureElements();
	}
	
	/// <summary>
	/// Also the exit path for Resume, Rematch and the Yes answer. Time.timeScale is global, so it
	/// must be restored before a scene load or a 0 would carry into the next scene.
	/// </summary>
	public void start()
	{
		Time.timeScale = timeScaleBuffer;
		// Deactivating the object stops OnGUI, and that is what actually hides the menu.
		gameObject.active = false;
		setIsShowingMenu(false);
	}
	
	private void configureElements()
	{
		Rect rect = new Rect();
		ItemMenu item = new ItemMenu(ItemMenu.TypeComponent.cp_image_color, string.Empty);
		rect.width = Screen.width;
		rect.height = Screen.height;
		rect.x = 0;
		rect.y = 0;		
		// Full-screen black background at 90 percent opacity, added first so it draws beneath the
		// buttons.
		item.configureGUI(rect, (Texture2D)Resources.Load("GUI/game/Menu/bg_black"), new Color(0,0,0,0.9f));
		menu.AddItem(item);
		
		// Fallback for any other period: the empty name matches no branch in createLayout, so only
		// the background, and the score strip if set, appear.
		string[] buttons = new string[]{string.Empty};

		if(ControlGame.periodGame == ControlGame.PeriodGame.pg_beginning)
			buttons = new string[]{"resume", "sound", "help", "back"};
		else if(ControlGame.periodGame == ControlGame.PeriodGame.pg_end)
			buttons = new string[]{"rematch", "back", "rating"};

		createLayout(buttons);
	}
	
	private void createLayout(string[] aButtons)
    {
		MenuLayout layout = new MenuLayout();
		layout.ClearAll();
		
		Rect rect = new Rect();
		// Square buttons whose side is 20 percent of the screen height, e.g. 216 pixels on a
		// 1080-pixel-high screen; every button shares this rect.
		rect.width = Screen.height * 0.2f;
		rect.height = rect.width;
		
		GUISkin skin = MenuUtils.getSkin();

		for (int i=0; i<aButtons.Length; i++)
        {
			if(aButtons[i].Equals("resume"))
			{
				GUIStyle style = new GUIStyle();
	       		style.normal.background = (Texture2D) Resources.Load("GUI/game/Menu/buttons/menugame_resume");
				
				ItemMenu button = new ItemMenu(ItemMenu.TypeComponent.cp_button_image, "resume");
				button.configureButtonImage(rect, "Resume", style, skin.GetStyle("LabelSubtitle"));
				button.click += OnClickResume;
				
				// Each button goes into menu, which draws it and raises its click, and into
				// layout, which only positions it.
				menu.AddItem(button);
				layout.Add(button);
			}
			else if(aButtons[i].Equals("sound"))
			{
				// Kept in a field so configureButtonsSound can restyle it after each toggle.
				buttonSound = new ItemMenu(ItemMenu.TypeComponent.cp_button_image, "sound");
				GUIStyle style = new GUIStyle();
				// Placeholder style and label, which configureButtonsSound replaces right away
				// from Config.sound.
				buttonSound.configureButtonImage(rect, "Sound: OFF", style, MenuUtils.getSkin().GetStyle("LabelSubtitle"));
				
				configureButtonsSound();
				
				buttonSound.click += OnClickSound;
				
				menu.AddItem(buttonSound);
				layout.Add(buttonSound);
			}
			else if(aButtons[i].Equals("help"))
			{
				GUIStyle style = new GUIStyle();
	       		style.normal.background = (Texture2D) Resources.Load("GUI/game/Menu/buttons/menugame_Help");
				
				ItemMenu button = new ItemMenu(ItemMenu.TypeComponent.cp_button_image, "help");
				button.configureButtonImage(rect, "Help", style, skin.GetStyle("LabelSubtitle"));
				button.click += OnClickHelp;
				
				menu.AddItem(button);
				layout.Add(button);
			}
			else if(aButtons[i].Equals("back"))
			{
				GUIStyle style = new GUIStyle();
	       		style.normal.background = (Texture2D) Resources.Load("GUI/game/Menu/buttons/menugame_back");
				
				ItemMenu button = new ItemMenu(ItemMenu.TypeComponent.cp_button_image, "back");
				button.configureButtonImage(rect, "Back to menu", style, skin.GetStyle("LabelSubtitle"));
				button.click += OnClickBack;
				
				menu.AddItem(button);
				layout.Add(button);
			}
			else if(aButtons[i].Equals("rematch"))
			{				
				GUIStyle style = new GUIStyle();
	       		style.normal.background = (Texture2D) Resources.Load("GUI/game/Menu/buttons/menugame_rematch");
				
				ItemMenu button = new ItemMenu(ItemMenu.TypeComponent.cp_button_image, "rematch");
				button.configureButtonImage(rect, "Rematch", style, skin.GetStyle("LabelSubtitle"));
				button.click += OnClickRematch;
				
				menu.AddItem(button);
				layout.Add(button);
			}
			else if(aButtons[i].Equals("rating"))
			{
				GUIStyle style = new GUIStyle();
	       		style.normal.background = (Texture2D) Resources.Load("GUI/game/Menu/buttons/menugame_rating");
				
				ItemMenu button = new ItemMenu(ItemMenu.TypeComponent.cp_button_image, "rating");
				button.configureButtonImage(rect, "Rating", style, skin.GetStyle("LabelSubtitle"));
				button.click += OnClickRating;
				
				menu.AddItem(button);
				layout.Add(button);
			}
        }
		
		// The buttons are spread across the full screen width, then positioned vertically within
		// the same bounds.
		Rect limit = new Rect(0, 0, Screen.width, Screen.height);
		layout.Align(MenuLayout.TypeAlign.ta_horizontal, limit);
		layout.Align(MenuLayout.TypeAlign.ta_vertical, limit, false);
		
		if(scoring != null)
			createScore(scoring.getSetsPlayerR(), scoring.getSetsPlayerL());
	}
	
	/// <summary>
	/// Loading takes precedence over everything else. Otherwise the menu or help page is drawn only
	/// while the confirmation is hidden, and message.Show is called on every pass regardless.
	/// </summary>
	private void OnGUI()
	{
		if(isLoading)
		{
			loading.OnDrawItems();
		}
		else if(!message.isShowing())
		{
			if(!isShowHelp)
			{
				menu.OnDrawItems();
			}
			else
			{
				menu_help.OnDrawItems();
			}
		}
				
		message.Show();
	}
	
	private void OnClickResume(string aEvent)
	{
		start();
	}
	
	private void configureButtonsSound()
	{
		GUIStyle style = new GUIStyle();
		// Zero means off and any other value shows the on texture. The button's current dimension
		// is reused, so its layout position is kept.
		if(Config.sound == 0)
		{
       		style.normal.background = (Texture2D) Resources.Load("GUI/game/Menu/buttons/menugame_sound_off");
			buttonSound.configureButtonImage(buttonSound.getDimension(), "Sound: OFF", style, MenuUtils.getSkin().GetStyle("LabelSubtitle"));
		}
		else
		{
       		style.normal.background = (Texture2D) Resources.Load("GUI/game/Menu/buttons/menugame_sound");
			buttonSound.configureButtonImage(buttonSound.getDimension(), "Sound: ON", style, MenuUtils.getSkin().GetStyle("LabelSubtitle"));
 		}
	}
	
	private void OnClickSound(string aEvent)
	{
		// Order matters: the setting flips first, then the listener, and then the button reads the
		// new Config.sound to pick its label.
		Config.TurnOffOnSound(true);
		listenerSound.turnOffOnListener();
		configureButtonsSound();
	}
	
	private void OnClickHelp(string aEvent)
	{
		// Creates a new HelpMenu on each click, given the current menu and this component;
		// isShowHelp switches OnGUI to drawing it instead of the main menu.
		menu_help = new HelpMenu(menu, this);
		isShowHelp = true;
	}
	
	private void OnClickBack(string aEvent)
	{
		// Opens the yes/no prompt; the answer arrives in OnClickReturnMessage.
		message.setShowing(true);
	}
	
	private void OnPlaySound()
	{
		audio.Play();
	}
	
	private void OnPlaySoundChangePage(int aEvent)
	{
		audio.Play();
	}
	
	private void OnClickReturnMessage(Message.TypeButton aReturn)
	{		
		if(aReturn == Message.TypeButton.tb_Yes)
		{
			// Removed before the menu scene loads so the static event no longer points at this
			// component; OnDestroy repeats the removal.
			ItemMenu.playSound -= OnPlaySound;
			start();
			Application.LoadLevel("Menu");
		}
		else
		{
			message.setShowing(false);
		}
	}
	
	public void setIsShowingMenu(bool aValue)
	{
		isShowingMenu = aValue;
	}
	
	public void setIsShowMenuHelp(bool aValue)
	{
		isShowHelp = aValue;
	}
	
	public void setIsLoading(bool aValue)
	{
		isLoading = aValue;
		
		// The loading screen is created once, on the first true, and reused afterwards; false only
		// hides it.
		if(aValue && loading == null)
			loading = new LoadingMenu(0, null, null);
	}
	
	public void createScore(int aSetsPlayer, int aSetsOpponent)
	{
		ItemMenu item = new ItemMenu(ItemMenu.TypeComponent.cp_image_color, string.Empty);
		Rect rect = new Rect();
		rect.width = Screen.width;
		// Bounds of the score strip: full width and the top 15 percent of the screen. On a
		// 1080-pixel screen that is 162 pixels high, which makes each flag 0.8 of that, about 130
		// pixels square.
		rect.height = Screen.height * 0.15f;
		rect.x = 0;
		rect.y = 0;		
		item.configureGUI(rect, (Texture2D)Resources.Load("GUI/game/Menu/bg_black"), new Color(0,0,0,0.9f));
		
		Texture2D flagPlayer = Team.getFlag(Game.getPlayerTeam().Nome);
		Texture2D flagOpponent = Team.getFlag(Game.getCpuTeam().Nome);
		
		rect.width = rect.height * 0.8f;
		rect.height = rect.width;
		
		ItemMenu imagePlayer = new ItemMenu(ItemMenu.TypeComponent.cp_image, string.Empty);
		imagePlayer.configureGUI(rect, string.Empty, flagPlayer);
		menu.AddItem(imagePlayer);
		
		ItemMenu imageOpponent = new ItemMenu(ItemMenu.TypeComponent.cp_image, string.Empty);
		imageOpponent.configureGUI(rect, string.Empty, flagOpponent);
		menu.AddItem(imageOpponent);
		
		// Digit labels are sized for a single character measured in the LabelHead style.
		Vector2 size = MenuUtils.calculateFont("0", "LabelHead");
		rect.width = size.x;
		rect.height = size.y;
			
		ItemMenu numberPlayer = new ItemMenu(ItemMenu.TypeComponent.cp_label, string.Empty);
		numberPlayer.configureGUI(rect, aSetsPlayer.ToString(), MenuUtils.getSkin().GetStyle("LabelHead"));
		menu.AddItem(numberPlayer);
		
		ItemMenu numberOpponent = new ItemMenu(ItemMenu.TypeComponent.cp_label, string.Empty);
		numberOpponent.configureGUI(rect, aSetsOpponent.ToString(), MenuUtils.getSkin().GetStyle("LabelHead"));
		menu.AddItem(numberOpponent);
		
		size = MenuUtils.calculateFont("xxVsxx", "LabelHead");
		rect.width = size.x;
		rect.height = size.y;
		
		ItemMenu labelVs = new ItemMenu(ItemMenu.TypeComponent.cp_label, string.Empty);
		labelVs.configureGUI(rect, "   vs   ", MenuUtils.getSkin().GetStyle("LabelHead"));
		menu.AddItem(labelVs);
		
		size = MenuUtils.calculateFont("setsx", "LabelText");
		rect.width = size.x;
		rect.height = size.y;
		
		ItemMenu setPlayer = new ItemMenu(ItemMenu.TypeComponent.cp_label, string.Empty);
		// Uses the singular label for 0 or 1 sets and the plural only above 1.
		if(aSetsPlayer > 1)
			setPlayer.configureGUI(rect, "sets", MenuUtils.getSkin().GetStyle("LabelText"));
		else
			setPlayer.configureGUI(rect, "set", MenuUtils.getSkin().GetStyle("LabelText"));
		menu.AddItem(setPlayer);
		
		rect.width = size.x;
		rect.height = size.y;
		
		ItemMenu setOpponent = new ItemMenu(ItemMenu.TypeComponent.cp_label, string.Empty);
		if(aSetsOpponent > 1)
			setOpponent.configureGUI(rect, "sets", MenuUtils.getSkin().GetStyle("LabelText"));
		else
			setOpponent.configureGUI(rect, "set", MenuUtils.getSkin().GetStyle("LabelText"));
		menu.AddItem(setOpponent);
		
		// The items are laid out in the middle 40 percent of the strip, from 30 to 70 percent of
		// its width; on a 1920-pixel-wide screen that is x 576 to 1344.
		Rect limit = new Rect(item.getDimension().width * 0.30f, 0, item.getDimension().width * 0.4f, item.getDimension().height);
		MenuLayout layout = new MenuLayout();
		// The order of Add is the left-to-right order: the player's flag, count and label, then
		// vs, then the opponent's three.
		layout.Add(imagePlayer);
		layout.Add(numberPlayer);
		layout.Add(setPlayer);
		layout.Add(labelVs);
		layout.Add(imageOpponent);
		layout.Add(numberOpponent);
		layout.Add(setOpponent);
		
		layout.Align(MenuLayout.TypeAlign.ta_horizontal, limit);
		layout.Align(MenuLayout.TypeAlign.ta_vertical, limit.y + limit.height * 0.5f, true);
		// Applied after Align, which would otherwise overwrite it; this lowers the vs label by 20
		// percent of its height.
		labelVs.setDimension(labelVs.getDimension().x, labelVs.getDimension().y + labelVs.getDimension().height * 0.2f);
		
		size = MenuUtils.calculateFont(" Hard ", "LabelSubtitle");
		rect.width = size.x;
		rect.height = size.y;
		// Places the label in the bottom-right corner, a full label width from the right edge and
		// a full label height from the bottom, sized for the text " Hard ".
		rect.x = Screen.width - size.x * 2;
		rect.y = Screen.height - size.y * 2;

		ItemMenu difficulty = new ItemMenu(ItemMenu.TypeComponent.cp_label, string.Empty);
		difficulty.configureGUI(rect, Game.getDifficulty(), MenuUtils.getSkin().GetStyle("LabelSubtitle"));
		menu.AddItem(difficulty);
	}
	
	public void setScoring(Scoring aValue)
	{
		scoring = aValue;
	}
	
	public void OnClickRematch(string aEvent)
	{
		start();
		// Reloads the current scene after start has restored the time scale.
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void OnClickRating(string aEvent)
	{
		// Reaches the current Android activity and calls a Java method on it: openUrlLite in the
		// lite build and openUrl otherwise.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		if(Global.isVersionLite)
		{
			currentActivity.Call("openUrlLite");
		}
		else
		{
			currentActivity.Call("openUrl");
		}
	}
}
