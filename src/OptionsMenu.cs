/*
 * Builds the options screen: a background, a centred translucent panel, a heading, an Ok button
 * and toggles for sound, vibration, ball effects and control type, each backed by Config. Each
 * click handler changes the Config value, then rewrites its button text from Config so the label
 * shows the stored state. Sound changes are also raised through clickSoundOffOn, which MenuManager
 * uses to set the listener volume. Ok saves the config and returns to the owner menu.
 */
using UnityEngine;

public class OptionsMenu:Menu {

	private ComboBoxMenu buttonControl;
	private ItemMenu buttonSound;
	private MenuManager manager;
	private ItemMenu buttonShowSpin;
	private ItemMenu buttonVibrate;

	public delegate void EvtSoundHandler(string aEvent);
	/// <summary>
	/// Raised after each sound toggle with the argument "sound"; it is null-checked, so having no
	/// subscriber is fine.
	/// </summary>
	public event EvtSoundHandler clickSoundOffOn;


	public OptionsMenu (int aIndex, MenuManager aManager, Menu aOwner)
		:base(aIndex,"Options",aOwner) {
		manager=aManager;
		configureElements ();
	}

	public void configureElements() {
		GUISkin lSkin = MenuUtils.getSkin ();
		//----------------------------------------------------------------
		ItemMenu bkgr=new ItemMenu (ItemMenu.TypeComponent.cp_image,string.Empty);
		Rect dim =new Rect ();
		dim.width = Screen.width;
		dim.height = Screen.height;
		dim.x = 0;
		dim.y = 0;
		bkgr.configureGUI (dim,string.Empty,(Texture2D)Resources.Load ("GUI/menu/bgs/bg_Options"));
		AddItem (bkgr);

		//los componentes de imagen ocupan hasta un 90% del ancho de la pantalla
		float lWidthComp=Screen.width*0.9f;
		float lHeightComp=Screen.height*0.7f;
		ItemMenu lDataComponent=new ItemMenu (ItemMenu.TypeComponent.cp_image_color,string.Empty);
		dim.width=lWidthComp;
		dim.height=lHeightComp;
		// The panel is 90% by 70% of the screen, centred: on 800x480 it is 720x336 at (40,72).
		dim.y=(Screen.height-dim.height)*0.5f;
		dim.x=(Screen.width-dim.width)*0.5f;
		
		Texture2D  lTxt=(Texture2D)Resources.Load ("GUI/menu/panel/objects/panel_panel");
		lDataComponent.configureGUI (dim,lTxt,new Color(0,0,0,0.9f));
		AddItem (lDataComponent);
				
		ItemMenu label=new ItemMenu(ItemMenu.TypeComponent.cp_label,"head");
		// The heading gets zero width and height and a y at 30% of the panel's top; x stays at the
		// panel's left edge from above.
		dim.width = 0;
		dim.height = 0;
		dim.y=lDataComponent.getDimension().y*0.3f;
		label.configureGUI (dim,"Options",lSkin.GetStyle("LabelHead"));
		AddItem (label);


		ItemMenu buttonOk=new ItemMenu(ItemMenu.TypeComponent.cp_button,"Ok");
		// The Ok button is sized from the word Cancel, then placed with its right edge on the
		// panel's right edge and its top on the panel's bottom.
		dim.height = MenuUtils.calculateFont ("Cancel", "Button").y*2;
		dim.width = MenuUtils.calculateFont ("Cancel", "Button").x*1.5f;
		dim.x = lDataComponent.getDimension().x+lDataComponent.getDimension().width-dim.width;
		dim.y = lDataComponent.getDimension().y+lDataComponent.getDimension().height;
		buttonOk.configureGUI (dim,lSkin.GetStyle("Button"),"Ok");
		buttonOk.click+=OnClickOk;
		AddItem (buttonOk);
		// One shared size for the three toggle buttons, measured from a long placeholder string;
		// their positions come from MenuLayout further down.
		dim.width = lDataComponent.getDimension().width*0.35f;
		dim.height = MenuUtils.calculateFont ("Xxxxxxxxxxxxxxxxxxxxxxx", "Button").y*2;

		buttonSound=new ItemMenu(ItemMenu.TypeComponent.cp_button,"sound");
		buttonSound.configureButton(dim,lSkin.GetStyle("Button"),"Sound : "+Config.getSound().ToString());
		buttonSound.click+=OnButtonSound;
		AddItem (buttonSound);

		// In the lite build, vibration is forced off before its label is built, and the button is
		// marked as a shop item.
		if(Global.isVersionLite)
			Config.vibrate=0;
		buttonVibrate=new ItemMenu(ItemMenu.TypeComponent.cp_button,"vibrate");
		buttonVibrate.configureButton(dim,lSkin.GetStyle("Button"),"Vibrate : "+Config.getVibrate().ToString());
		buttonVibrate.click+=OnButtonVibrate;
		if(Global.isVersionLite) 
			buttonVibrate.setItemShop(true);
				AddItem (buttonVibrate);

		buttonShowSpin=new ItemMenu(ItemMenu.TypeComponent.cp_button,"spin");
		buttonShowSpin.configureButton(dim,lSkin.GetStyle("Button"),"Effects ball : "+Config.getShowEffectSpin().ToString());
		buttonShowSpin.click+=OnButtonShowSpin;
		AddItem (buttonShowSpin);

        buttonControl=new ComboBoxMenu(ComboBoxMenu.TypeComboBox.tcb_image,"Control : "+Config.getControlText());
		// x here still holds the Ok button's x; the combo box takes 45% by 60% of the panel and is
		// then placed by the layout below.
		buttonControl.setDimension(dim.x,buttonControl.getDimension().y,lDataComponent.getDimension().width*0.45f,lDataComponent.getDimension().height*0.6f);
		buttonControl.AddItem ((Texture2D)Resources.Load ("GUI/help/control_one_finger"));
		buttonControl.AddItem ((Texture2D)Resources.Load ("GUI/help/control_two_finger"));
		buttonControl.change+=OnChangeControl;
		AddItem (buttonControl);

		// The three toggles are aligned vertically against the panel and horizontally at 5% of its
		// width in; the layout is then cleared and reused to place the combo box at the panel's
		// horizontal middle.
		MenuLayout lLayout=new MenuLayout();
		lLayout.Add (buttonSound);
		lLayout.Add (buttonVibrate);
        lLayout.Add(buttonShowSpin);
		lLayout.Align(MenuLayout.TypeAlign.ta_vertical,lDataComponent.getDimension());
		lLayout.Align(MenuLayout.TypeAlign.ta_horizontal,lDataComponent.getDimension().x+lDataComponent.getDimension().width*0.05f);
		lLayout.ClearAll();
		lLayout.Add (buttonControl);
		lLayout.Align(MenuLayout.TypeAlign.ta_horizontal,lDataComponent.getDimension().x+lDataComponent.getDimension().width*0.5f);
		lLayout.Align (MenuLayout.TypeAlign.ta_vertical,lDataComponent.getDimension());
		// Index 0 is the one-finger image and 1 the two-finger image, matching the AddItem order
		// above.
		if(Config.typeControl==Config.TypeControl.tc_One_finger)
			buttonControl.setActiveItem(0);
		else
			buttonControl.setActiveItem(1);
	}

	/// <summary>
	/// Writes the toggle changes made on this screen to storage, then returns to the owner menu
	/// through the manager.
	/// </summary>
	public void OnClickOk(string aEvent) {
		Config.SaveConfig ();
		manager.back (getOwner());
	}
	
	public void OnButtonSound(string aEvent) {
		Config.TurnOffOnSound (false);
		buttonSound.setText ("Sound : " + Config.getSound().ToString());
		if(clickSoundOffOn!=null)
			clickSoundOffOn("sound");
	}

	/// <summary>
	/// The selected index passed in is ignored; Config.changeControl switches the control type
	/// itself and the heading is rebuilt from the result.
	/// </summary>
	void OnChangeControl(int aEvent) {
		Config.changeControl ();
		buttonControl.setHeadText("Control : "+Config.getControlText());
	}

	void OnButtonShowSpin(string aEvent) {
		Config.setShowEffectSpin (!Config.showEffectSpin);
		buttonShowSpin.setText ("Effects ball : " + Config.getShowEffectSpin().ToString());
	}

	/// <summary>
	/// In the lite build a click leaves vibration unchanged; the label is refreshed either way.
	/// </summary>
	void OnButtonVibrate(string aEvent) {
		if(!Global.isVersionLite)
			Config.TurnOffOnVibrate ();
		buttonVibrate.setText ("Vibrate : "+Config.getVibrate().ToString());
	}
}
