/*
 * Shows a help screen that flips through a list of help images, where arrow buttons and horizontal
 * swipes move forward or back and wrap at either end. When opened by the MenuManager, OK returns
 * to the owning menu; when opened from a game menu, OK tells that MenuGame to hide its help. The
 * items are built on first show rather than in the constructor, and swipes are checked after every
 * draw.
 */
using UnityEngine;
using System.Collections;

public class HelpMenu : Pages {

	private ComboBoxMenu buttonControl;
	private ItemMenu buttonSound;
	private MenuManager manager;
	private ItemMenu imgBg;
	private Vector2 xPosIni = Vector2.zero;
	private ItemMenu img_Help;
	private ItemMenu labelHead;
	private ItemMenu buttonNext;
	/// <summary>
	/// Position in list of the texture shown in img_Help; setIndex keeps it within 0..list.Count-1.
	/// </summary>
	private int index;
	private ArrayList list;

	/// <summary>
	/// Chooses what OK does. It is true only through the MenuGame constructor, where manager stays
	/// null.
	/// </summary>
	private bool gameCalled = false;
	private MenuGame menuGame;
	/// <summary>
	/// A swipe must cover 8% of the screen width to turn the page, as in Pages; a tap that does not
	/// move turns nothing.
	/// </summary>
	private float fingerMovement = Screen.width * 0.08f;

	
	public HelpMenu(int aIndex, MenuManager aManager, Menu aOwner) : base(aIndex, "Help", aOwner){
		this.manager = aManager;
		this.gameCalled = false;	
	}

	public HelpMenu(Menu aOwner, MenuGame aMenuGame) : base(0, "Help", aOwner){
		this.gameCalled = true;
		this.menuGame = aMenuGame;
	}
	
	public override void OnShowFirstTime (){
				
		configureElements();										
	}
	
	public void configureElements(){
		
		// Cleared first so a second call rebuilds the items instead of adding a second set.
		this.clearItems ();
		
		// pegar o skin salvo
		GUISkin skin = MenuUtils.getSkin ();
		
		// background
		this.imgBg = new ItemMenu (ItemMenu.TypeComponent.cp_image, "");
		Rect r;		
		r = new Rect ();
		r.width = Screen.width;
		r.height = Screen.height;
		r.x = 0;
		r.y = 0;

		this.imgBg.configureGUI (r, "", Resources.Load ("GUI/menu/bgs/bg_help") as Texture2D);
		this.AddItem (this.imgBg);

		// hp
		ItemMenu img_HP = new ItemMenu (ItemMenu.TypeComponent.cp_image, "");
		r.width = Screen.width*0.05f;
		r.height = Screen.width*0.05f;
		r.x = 0;
		r.y = 0;
		img_HP.configureGUI (r, "", Resources.Load ("GUI/game/Menu/buttons/menugame_Help") as Texture2D);
		this.AddItem (img_HP);

		// panel
		ItemMenu img_Panel = new ItemMenu (ItemMenu.TypeComponent.cp_image_color, "");
		r.width = Screen.width*0.8f;
		r.height = Screen.height*0.7f;
		r.x = 0;
		r.y = 0;
		// White at 85% opacity; its rect is later replaced by img_Help's, so it backs the help
		// image exactly.
		img_Panel.configureGUI (r, Resources.Load ("GUI/help/help_panel") as Texture2D, new Color(1,1,1,0.85f));
		this.AddItem (img_Panel);

		// imagem com o help
		this.img_Help = new ItemMenu (ItemMenu.TypeComponent.cp_image, "");
		r.width = Screen.width*0.8f;
		r.height = Screen.height*0.7f;
		r.x = 0;
		r.y = 0;
		img_Help.configureGUI (r, "", Resources.Load ("GUI/help/help_spin") as Texture2D);
		this.AddItem (img_Help);

		// botao de ok
		ItemMenu buttonSkip = new ItemMenu (ItemMenu.TypeComponent.cp_button, "skip");
		r.height = MenuUtils.calculateFont ("Back", "Button").y * 2;
		r.width = MenuUtils.calculateFont ("Back", "Button").x*1.5f;
		r.x = img_Help.getDimension().x;
		r.y = img_Help.getDimension().y + img_Help.getDimension().height*0.5f;
		buttonSkip.configureGUI (r, skin.GetStyle("Button"), "OK");
		buttonSkip.click += new ItemMenu.EvtClickHandler (this.OnClickOK);
		this.AddItem (buttonSkip);
		
		// label top
		this.labelHead = new ItemMenu (ItemMenu.TypeComponent.cp_label, "head");
		// Measured from a long placeholder string to give the title room; the text drawn is "How
		// To Play".
		r.width = MenuUtils.calculateFont("Xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx", "LabelHead").x;
		r.height = MenuUtils.calculateFont("Xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx", "LabelHead").y;
		r.x = 0;
		r.y = 0;
		this.labelHead.configureGUI (r, "How To Play", skin.GetStyle ("LabelHead"));
		this.AddItem (this.labelHead);

		
		// layout
		MenuLayout layout = new MenuLayout ();
		layout.Add (img_Help);	
		// The help image is aligned first on both axes within the whole screen, because the icon,
		// title, panel, arrows and bottom buttons are all placed from its final rect.
		layout.Align (MenuLayout.TypeAlign.ta_both, new Rect (0, 0, Screen.width, Screen.height));
		layout.ClearAll ();
		layout.Add (img_HP);
		// The icon is aligned in the strip between the screen top and the help image, then moved
		// to 5% of the screen width. The title starts 1.2 icon widths to its right and 30% of its
		// own height below the icon top.
		layout.Align (MenuLayout.TypeAlign.ta_vertical, new Rect (0, 0, Screen.width, img_Help.getDimension ().y));
		layout.Align (MenuLayout.TypeAlign.ta_horizontal, Screen.width * 0.05f);
		this.labelHead.setDimension (img_HP.getDimension ().x + img_HP.getDimension ().width*1.2f, img_HP.getDimension ().y + this.labelHead.getDimension ().height*0.3f);
		img_Panel.setDimension (img_Help.getDimension ());

		// Botoes de next e back
		GUIStyle styleLeft = new GUIStyle ();
		styleLeft.normal.background = Resources.Load ("GUI/menu/panel/objects/panel_arrow_L") as Texture2D;
		styleLeft.active.background = Resources.Load ("GUI/menu/panel/objects/panel_arrow_L_on") as Texture2D;
		// Arrows are 20% of the screen height and half as wide, sit a tenth of their width outside
		// the help image, and are centred on its middle: a 720-pixel screen gives 144x72 with a
		// 7.2-pixel gap.
		float HeighArrow = Screen.height * 0.2f;
		float WidthArrow = HeighArrow*0.5f;
		ItemMenu buttonPrior = new ItemMenu (ItemMenu.TypeComponent.cp_button, "arrowLeft");
		r.width = WidthArrow;
		r.height = HeighArrow;
		r.x = img_Help.getDimension().x - r.width*1.1f;
		r.y = img_Help.getDimension().y + img_Help.getDimension().height*0.5f - HeighArrow*0.5f;
		buttonPrior.configureGUI (r, styleLeft, "");
		buttonPrior.click += new ItemMenu.EvtClickHandler (this.OnClickPrior);
		this.AddItem (buttonPrior);
		
		GUIStyle styleRight = new GUIStyle ();
		styleRight.normal.background = Resources.Load ("GUI/menu/panel/objects/panel_arrow_R") as Texture2D;
		styleRight.active.background = Resources.Load ("GUI/menu/panel/objects/panel_arrow_R_on") as Texture2D;
		ItemMenu buttonNext = new ItemMenu (ItemMenu.TypeComponent.cp_button, "arrowRight");
		r.x = img_Help.getDimension().x + img_Help.getDimension().width + WidthArrow*0.1f;
		r.y = img_Help.getDimension().y + img_Help.getDimension().height*0.5f - HeighArrow*0.5f;
		r.width = WidthArrow;
		r.height = HeighArrow;
		buttonNext.configureGUI (r, styleRight, "");
		buttonNext.click += new ItemMenu.EvtClickHandler (this.OnClickNext);
		this.AddItem (buttonNext);

		// carregar imagens
		this.list = new ArrayList ();
		list.Clear ();
		list.Add(Resources.Load ("GUI/help/help_direcional") as Texture2D);
		list.Add(Resources.Load ("GUI/help/help_spin") as Texture2D);
		// The third image follows the control type in Config at build time; a later change is not
		// reflected in the list already built.
		if (Config.typeControl == Config.TypeControl.tc_One_finger) {
			list.Add (Resources.Load ("GUI/help/help_fire_one_finger") as Texture2D);
		} else {
			list.Add (Resources.Load ("GUI/help/help_fire_button") as Texture2D);
		}
		// setIndex needs both list and img_Help, so it runs only once they exist, and it replaces
		// the texture img_Help was configured with.
		this.setIndex (0);

		// botao de voltar
		ItemMenu buttonBack = new ItemMenu (ItemMenu.TypeComponent.cp_button, "back");
		r.height = MenuUtils.calculateFont ("Back", "Button").y * 2;
		r.width = MenuUtils.calculateFont ("Back", "Button").x*1.5f;
		buttonBack.configureGUI (r, skin.GetStyle("Button"), "BACK");
		buttonBack.click += new ItemMenu.EvtClickHandler (this.OnClickBack);
		
		// layout
		layout.ClearAll ();
		
		layout.Add (buttonBack);
		// The back button goes under the help image's left edge, 5% of the OK button's height
		// below it. The OK button is then right-aligned to the image on the back button's row.
		layout.Align (MenuLayout.TypeAlign.ta_horizontal, img_Help.getDimension ().x);
		layout.Align (MenuLayout.TypeAlign.ta_vertical, img_Help.getDimension ().y+img_Help.getDimension ().height + buttonSkip.getDimension ().height*0.05f);
		
		layout.ClearAll ();
		layout.Add (buttonSkip);
		layout.Align (MenuLayout.TypeAlign.ta_horizontal, img_Help.getDimension ().x+img_Help.getDimension ().width-buttonSkip.getDimension ().width);
		layout.Align (MenuLayout.TypeAlign.ta_vertical, buttonBack.getDimension ().y);
		
	}

	private void addIndex(){
		this.index++;
		this.setIndex (this.index);
	}

	private void decIndex(){
		this.index--;
		this.setIndex (this.index);
	}

	/// <summary>
	/// Wraps out-of-range values: with three images, 3 becomes 0 and -1 becomes 2. Any value past
	/// the end goes to 0 rather than wrapping modulo.
	/// </summary>
	private void setIndex(int aIndex){
		this.index = aIndex;
		if (this.index > this.list.Count - 1) {
			this.index = 0;		
		} else if (this.index < 0) {
			this.index = this.list.Count - 1;		
		}
		this.img_Help.setTexture ((Texture2D)this.list [this.index]);
	}

	public override void OnDrawItems ()
	{
		base.OnDrawItems ();
		
		this.updateControl ();
	}

	private void updateControl(){

		// xPosIni holds where the last touch began, and Vector2.zero means no start is recorded;
		// it is reset after a swipe so one start counts once. Moving right shows the next image
		// and moving left shows the prior one: on a 1280-wide screen the threshold is 102.4, so a
		// touch from x=300 to x=420 turns forward.
		foreach (Touch t in Input.touches) {		
			if (t.phase == TouchPhase.Began) {
				this.xPosIni = t.position;					
			} else if(t.phase == TouchPhase.Ended){						

				if ((t.position.x - this.xPosIni.x) >= this.fingerMovement && this.xPosIni != Vector2.zero) {
					this.OnClickNext("next");
					this.xPosIni = Vector2.zero;
				} else if((t.position.x - this.xPosIni.x) <= -this.fingerMovement && this.xPosIni != Vector2.zero) {
					this.OnClickPrior("prior");
					this.xPosIni = Vector2.zero;
				}
			}
				
		}
		
	}
		
	private void OnSkipHelp(string aEvent){
		
	}

	public void OnClickNext(string aEvent){

		this.addIndex ();

	}

	public void OnClickPrior(string aEvent){

		this.decIndex ();

	}
	
	public void OnClickBack(string aEvent){
		
	}
	
	/// <summary>
	/// From the game, the help is hidden through the MenuGame. Otherwise the manager goes back to
	/// the owner, and nothing happens if no manager was given.
	/// </summary>
	public void OnClickOK(string aEvent){

		if(this.gameCalled){
			this.menuGame.setIsShowMenuHelp(false);
		}else if(this.manager != null){
			this.manager.back(this.getOwner());
		}
	}

}
