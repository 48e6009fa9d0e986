/*
 * Builds a loading screen from a full-screen background image and a "Loading ..." label placed
 * near the lower-right corner.
 */
using UnityEngine;

public class LoadingMenu:Menu {
	private MenuManager manager;
	private ItemMenu labelLoading;

	public LoadingMenu(int aIndex,MenuManager aManager,Menu aOwner)
		:base(aIndex,"Loading",aOwner) {
		// configure uses only the screen size, resources and the skin, so it can run before
		// manager is assigned.
		configure ();
		manager=aManager;
	}

	public void configure() {
		Rect dim=new Rect ();
		ItemMenu bkgr=new ItemMenu (ItemMenu.TypeComponent.cp_image,string.Empty);
	
		dim.width=Screen.width;
		dim.height=Screen.height;
		dim.x=0;
		dim.y=0;
		bkgr.configureGUI (dim,string.Empty,(Texture2D)Resources.Load ("GUI/menu/bgs/bg_settings"));
		AddItem (bkgr);

		GUISkin aSkin = MenuUtils.getSkin ();
	
	
		labelLoading =new ItemMenu (ItemMenu.TypeComponent.cp_label,"loading");
		Vector2 sz=MenuUtils.calculateFont ("Loading ... ", "LabelHead");
		dim.width = sz.x;
		dim.height = sz.y;
		// The offsets scale with the measured text: a 100x20 label on an 800x480 screen sits at
		// x=650, y=440.
		dim.y = Screen.height-dim.height*2;
		dim.x = Screen.width-dim.width*1.5f;		
		labelLoading.configureGUI (dim,"Loading ...",aSkin.GetStyle ("LabelHead"));
		AddItem (labelLoading);
	}
}
