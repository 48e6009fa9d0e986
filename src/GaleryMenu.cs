/*
 * Builds a two-page trophy gallery, with page 0 for the amateur cup and page 1 for the world cup,
 * each showing gold, silver and bronze trophies with the player's count under each. The
 * constructor loads the saved counts first, subscribes OnChangePage so the shared head label names
 * the visible cup, then lays out the background, panel, head label, back button and both pages,
 * and activates page 0. The back button returns through the MenuManager to the owning menu.
 */
using UnityEngine;

public class GaleryMenu : Pages {

	/// <summary>
	/// Assigned at the end of the constructor and used only by OnClickBack to return to the owner.
	/// </summary>
	private MenuManager manager;
	private ItemMenu labelHead;

	public GaleryMenu(int aIndex, MenuManager aManager, Menu aOwner) : base(aIndex, "Galery", aOwner){
		// Counts must be loaded before configureElements, because both page builders read
		// Galery.amateurTrophys and Galery.worldTrophys once to fix their label text.
		loadTrophys();
		// Subscribed before configureElements, which ends by activating page 0; labelHead is only
		// assigned inside configureElements, hence the null check in OnChangePage.
		this.changePage += new EvtChangeHandler(OnChangePage);	
		configureElements();		
		this.manager = aManager;
	}

	/// <summary>
	/// Any page other than 0 or 1 leaves the head text as it was.
	/// </summary>
	public void OnChangePage(int aPage){		

		if (labelHead != null) {
			if(aPage == 0){
				labelHead.setText("Amateur Cup");		
			}else if(aPage == 1){
				labelHead.setText("World Cup");
			}
		}

	}

	public void configureElements(){
		
		Rect r;

		// background
		ItemMenu buttonBackground = new ItemMenu(ItemMenu.TypeComponent.cp_image, "");
		r = new Rect ();
		r.width = Screen.width;
		r.height = Screen.height;
		r.x = 0;
		r.y = 0;
		buttonBackground.configureGUI (r, "", Resources.Load ("GUI/menu/bgs/bg_tournament") as Texture2D);
		this.AddItem (buttonBackground);

		// Config panel for this menu
		this.addPanel ();

		// obtain dimension of panel
		Rect rPanel = this.getDimension ();
		// obtain dimension of skin
		GUISkin skin = MenuUtils.getSkin ();
		// label
		this.labelHead = new ItemMenu (ItemMenu.TypeComponent.cp_label, "head");
		r = new Rect ();
		r.width = Screen.width;
		r.height = 200;
		r.x = rPanel.x;
		// The label's top is 30% of the panel's top offset, so it sits in the margin above the
		// panel: a panel at y=200 puts the label at y=60.
		r.y = rPanel.y * 0.3f;
		labelHead.configureGUI (r, string.Empty, skin.GetStyle ("LabelHead"));
		this.AddItem (labelHead);

		// botao de voltar
		ItemMenu buttonBack = new ItemMenu (ItemMenu.TypeComponent.cp_button, "back");
		// Sized from the measured "Back" text in the Button style, at twice its height and 1.5
		// times its width, and placed at the panel's left edge just under its bottom.
		r.height = MenuUtils.calculateFont ("Back", "Button").y * 2;
		r.width = MenuUtils.calculateFont ("Back", "Button").x*1.5f;
		r.x = rPanel.x;
		r.y = rPanel.y+rPanel.height;
		buttonBack.configureGUI (r, skin.GetStyle("Button"), "BACK");
		buttonBack.click += new ItemMenu.EvtClickHandler (this.OnClickBack);
		this.AddItem (buttonBack);
		
		// Page 0 must stay amateur and page 1 world to match the head texts chosen in
		// OnChangePage.
		CreatePageAmateur ();
		CreatePageWorld ();
		
		this.setActivePage (0);
		
	}

	public void CreatePageAmateur(){
		
		this.addPage (0,"amateur");
		Rect r;
		
		r = new Rect ();
		// Trophy heights are 70%, 60% and 50% of the menu height, each 0.7 times as wide: a height
		// of 300 gives 210x147 gold, 180x126 silver and 150x105 bronze. Positions start at zero
		// and are set by the layout below.
		r.height = getDimension ().height * 0.7f;
		r.width = r.height * 0.7f;
		r.x = 0;
		r.y = 0;
		ItemMenu imageGold = new ItemMenu (ItemMenu.TypeComponent.cp_image, "");
		imageGold.configureImage (r, "", Resources.Load ("GUI/tournaments/objects/trophy_Amateur_gold") as Texture2D);
		this.page (0).AddItem (imageGold);
		
		r.height = getDimension ().height * 0.6f;
		r.width = r.height * 0.7f;
		r.x = 0;
		r.y = 0;
		ItemMenu imageSilver = new ItemMenu (ItemMenu.TypeComponent.cp_image, "");
		imageSilver.configureImage (r, "", Resources.Load ("GUI/tournaments/objects/trophy_Amateur_silver") as Texture2D);
		this.page (0).AddItem (imageSilver);
		
		r.height = getDimension ().height * 0.5f;
		r.width = r.height * 0.7f;
		r.x = 0;
		r.y = 0;
		ItemMenu imageBronze = new ItemMenu (ItemMenu.TypeComponent.cp_image, "");
		imageBronze.configureImage (r, "", Resources.Load ("GUI/tournaments/objects/trophy_Amateur_bronze") as Texture2D);
		this.page (0).AddItem (imageBronze);
		
		// Silver, gold and bronze are spread side by side in that order, leaving gold in the
		// middle. Gold is then aligned vertically in the menu, and each shorter trophy is given
		// the gold top plus the height difference, the y at which its bottom is level with gold's:
		// gold at y=100 and height 210 gives bronze (150) y=160.
		MenuLayout menuLayout = new MenuLayout ();
		menuLayout.Add (imageSilver);
		menuLayout.Add (imageGold);
		menuLayout.Add (imageBronze);
		menuLayout.Align (MenuLayout.TypeAlign.ta_horizontal, this.getDimension ());
		menuLayout.ClearAll ();
		menuLayout.Add (imageGold);
		menuLayout.Align (MenuLayout.TypeAlign.ta_vertical, this.getDimension ());
		menuLayout.ClearAll ();
		menuLayout.Add (imageBronze);
		menuLayout.Align (MenuLayout.TypeAlign.ta_vertical, imageGold.getDimension ().y + (imageGold.getDimension ().height - imageBronze.getDimension ().height));
		menuLayout.ClearAll ();
		menuLayout.Add (imageSilver);
		menuLayout.Align (MenuLayout.TypeAlign.ta_vertical, imageGold.getDimension ().y + (imageGold.getDimension ().height - imageSilver.getDimension ().height));
		
		// Counts become text such as "x 3"; each label is sized from its own measured text, so its
		// width follows the number of digits.
		string text = "x "+Galery.amateurTrophys.gold;
		Rect rLabel = new Rect();
		GUIStyle style = MenuUtils.getSkin().GetStyle ("LabelHead");
		ItemMenu labelGold = new ItemMenu (ItemMenu.TypeComponent.cp_label, "gold");
		rLabel.width = MenuUtils.calculateFont (text, "LabelHead").x;
		rLabel.height = MenuUtils.calculateFont (text, "LabelHead").y;
		// Half the label width is subtracted, so each count is centred under its trophy.
		rLabel.x = imageGold.getDimension ().x + imageGold.getDimension ().width * 0.5f - rLabel.width*0.5f;
		// The gap below the gold trophy is 30% of the label height: gold ending at 310 with a
		// 40-pixel label gives y=322. rLabel is reused for silver and bronze without changing y,
		// so all three counts share this row.
		rLabel.y = (imageGold.getDimension ().y + imageGold.getDimension ().height) + rLabel.height*0.3f;
		labelGold.configureGUI (rLabel, text, style);
		this.page (0).AddItem (labelGold);
		
		text = "x "+Galery.amateurTrophys.silver;
		ItemMenu labelSilver = new ItemMenu (ItemMenu.TypeComponent.cp_label, "silver");
		rLabel.width = MenuUtils.calculateFont (text, "LabelHead").x;
		rLabel.height = MenuUtils.calculateFont (text, "LabelHead").y;
		rLabel.x = imageSilver.getDimension ().x + imageSilver.getDimension ().width * 0.5f - rLabel.width*0.5f;
		labelSilver.configureGUI (rLabel, text, style);
		this.page (0).AddItem (labelSilver);
		
		text = "x "+Galery.amateurTrophys.bronze;
		ItemMenu labelBronze = new ItemMenu (ItemMenu.TypeComponent.cp_label, "bronze");
		rLabel.width = MenuUtils.calculateFont (text, "LabelHead").x;
		rLabel.height = MenuUtils.calculateFont (text, "LabelHead").y;
		rLabel.x = imageBronze.getDimension ().x + imageBronze.getDimension ().width * 0.5f - rLabel.width*0.5f;
		labelBronze.configureGUI (rLabel, text, style);
		this.page (0).AddItem (labelBronze);
		
	}
	
	/// <summary>
	/// Mirrors CreatePageAmateur for page 1 with the world textures and counts; a layout change in
	/// one method is not picked up by the other.
	/// </summary>
	public void CreatePageWorld(){
		
		this.addPage (1,"world");
		Rect r;
		
		r = new Rect ();
		r.height = getDimension ().height * 0.7f;
		r.width = r.height * 0.7f;
		r.x = 0;
		r.y = 0;
		ItemMenu imageGold = new ItemMenu (ItemMenu.TypeComponent.cp_image, "");
		imageGold.configureImage (r, "", Resources.Load ("GUI/tournaments/objects/trophy_world_gold") as Texture2D);
		this.page (1).AddItem (imageGold);
		
		r.height = getDimension ().height * 0.6f;
		r.width = r.height * 0.7f;
		r.x = 0;
		r.y = 0;
		ItemMenu imageSilver = new ItemMenu (ItemMenu.TypeComponent.cp_image, "");
		imageSilver.configureImage (r, "", Resources.Load ("GUI/tournaments/objects/trophy_world_silver") as Texture2D);
		this.page (1).AddItem (imageSilver);
		
		r.height = getDimension ().height * 0.5f;
		r.width = r.height * 0.7f;
		r.x = 0;
		r.y = 0;
		ItemMenu imageBronze = new ItemMenu (ItemMenu.TypeComponent.cp_image, "");
		imageBronze.configureImage (r, "", Resources.Load ("GUI/tournaments/objects/trophy_world_bronze") as Texture2D);
		this.page (1).AddItem (imageBronze);
		
		MenuLayout menuLayout = new MenuLayout ();
		menuLayout.Add (imageSilver);
		menuLayout.Add (imageGold);
		menuLayout.Add (imageBronze);
		menuLayout.Align (MenuLayout.TypeAlign.ta_horizontal, this.getDimension ());
		menuLayout.ClearAll ();
		menuLayout.Add (imageGold);
		menuLayout.Align (MenuLayout.TypeAlign.ta_vertical, this.getDimension ());
		menuLayout.ClearAll ();
		menuLayout.Add (imageBronze);
		menuLayout.Align (MenuLayout.TypeAlign.ta_vertical, imageGold.getDimension ().y + (imageGold.getDimension ().height - imageBronze.getDimension ().height));
		menuLayout.ClearAll ();
		menuLayout.Add (imageSilver);
		menuLayout.Align (MenuLayout.TypeAlign.ta_vertical, imageGold.getDimension ().y + (imageGold.getDimension ().height - imageSilver.getDimension ().height));
		
		string text = "x "+Galery.worldTrophys.gold;
		Rect rLabel = new Rect();
		GUIStyle style = MenuUtils.getSkin().GetStyle ("LabelHead");
		ItemMenu labelGold = new ItemMenu (ItemMenu.TypeComponent.cp_label, "gold");
		rLabel.width = MenuUtils.calculateFont (text, "LabelHead").x;
		rLabel.height = MenuUtils.calculateFont (text, "LabelHead").y;
		rLabel.x = imageGold.getDimension ().x + imageGold.getDimension ().width * 0.5f - rLabel.width*0.5f;
		rLabel.y = (imageGold.getDimension ().y + imageGold.getDimension ().height) + rLabel.height*0.3f;
		labelGold.configureGUI (rLabel, text, style);
		this.page (1).AddItem (labelGold);
		
		text = "x "+Galery.worldTrophys.silver;
		ItemMenu labelSilver = new ItemMenu (ItemMenu.TypeComponent.cp_label, "silver");
		rLabel.width = MenuUtils.calculateFont (text, "LabelHead").x;
		rLabel.height = MenuUtils.calculateFont (text, "LabelHead").y;
		rLabel.x = imageSilver.getDimension ().x + imageSilver.getDimension ().width * 0.5f - rLabel.width*0.5f;
		labelSilver.configureGUI (rLabel, text, style);
		this.page (1).AddItem (labelSilver);
		
		text = "x "+Galery.worldTrophys.bronze;
		ItemMenu labelBronze = new ItemMenu (ItemMenu.TypeComponent.cp_label, "bronze");
		rLabel.width = MenuUtils.calculateFont (text, "LabelHead").x;
		rLabel.height = MenuUtils.calculateFont (text, "LabelHead").y;
		rLabel.x = imageBronze.getDimension ().x + imageBronze.getDimension ().width * 0.5f - rLabel.width*0.5f;
		labelBronze.configureGUI (rLabel, text, style);
		this.page (1).AddItem (labelBronze);
		
	}
	
	/// <summary>
	/// Asks the manager to go back to the menu that owns this gallery.
	/// </summary>
	public void OnClickBack(string aEvent){

		this.manager.back (this.getOwner());

	}

	/// <summary>
	/// Fills the static Galery trophy counts that both page builders read.
	/// </summary>
	private void loadTrophys(){
		Galery.load();
	}

}
