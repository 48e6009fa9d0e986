/*
 * Shows a modal message with a choice of buttons, built on the Menu drawing system.
 * ConfigureMessage builds the panel, the text label and one button for each supported button type,
 * and wires every button to OnClick. OnClick turns the button's name back into a TypeButton and
 * raises click. The dialog is drawn only while setShowing(true) is in effect and Show is called
 * from the drawing loop.
 */
using System;
using System.Collections;
using UnityEngine;

public class Message : Menu {
    
    /// <summary>
    /// Receives the chosen button; tb_none means the clicked item's name matched no known type.
    /// </summary>
    public delegate void EvtClickHandler(TypeButton aReturn);
    public event EvtClickHandler click;
    
    public enum TypeButton { tb_none, tb_Yes, tb_No, tb_Cancel, tb_Save, tb_OK, tb_Buy, tb_later }
    ItemMenu[] buttons;
    ItemMenu   bg;
    ItemMenu   label;
    bool       showing;

    /// <summary>
    /// Index -1 and no owner; the dialog starts hidden.
    /// </summary>
    public Message():base(-1, "message", null){
        setShowing(false);
    }

    public void setShowing( bool aValue ){
        this.showing = aValue;
    }

    public bool isShowing(){
        return showing;
    }

    public void Show(){
        if(showing){
            OnDrawItems();
        }
    }

    /// <summary>
    /// Each button is named after its enum value (for example "tb_OK"), which is how OnClick
    /// recognises it. tb_Cancel, tb_Save and tb_none produce no button. At least one other type
    /// must be given, because the layout reads listButton[0].
    /// </summary>
    public void ConfigureMessage(String aText, TypeButton[] aTypes) {
        // The handlers of the dialog's earlier use are dropped, so only the one its caller attaches
        // next answers this use.
        click = null;
        GUISkin btSkin = MenuUtils.getSkin();
        Rect pos = new Rect(0,0,0,0);
        ItemMenu iMessage = new ItemMenu( ItemMenu.TypeComponent.cp_image_color, string.Empty);
        // The backing panel spans 70% by 30% of the screen, for example 896 by 216 on 1280x720.
        pos.width  = Screen.width * 0.7f;
        pos.height = Screen.height * 0.3f;
        pos.x = 0f;
        pos.y = 0f;
        
        iMessage.configureGUI( pos, (Texture2D) Resources.Load("GUI/menu/panel/objects/panel_panel"), new Color(0.3f,0.3f,0.3f,1.0f));
        AddItem( iMessage );
		
        ItemMenu itemLabel = new ItemMenu( ItemMenu.TypeComponent.cp_label, "text");
        Vector2 sizeFont = MenuUtils.calculateFont(aText,"LabelMessage");
        pos.width  = sizeFont.x;
        pos.height = sizeFont.y;
        itemLabel.configureGUI( pos, aText, btSkin.GetStyle("LabelMessage"));
        AddItem( itemLabel );
        
        // All buttons share one size: the measured size of "XXX" in the Button style, made 1.5
        // times as wide and twice as tall.
        Vector2 sizeButton = MenuUtils.calculateFont("XXX","Button");
        sizeButton.x *= 1.5f;
        sizeButton.y *= 2.0f;

		ArrayList listButton = new ArrayList();
        
        for( int i = 0; i < aTypes.Length;++i){
            
            if( aTypes[i] == TypeButton.tb_Cancel)    { continue; }
            
            if( aTypes[i] == TypeButton.tb_No){
                ItemMenu iButton = new ItemMenu( ItemMenu.TypeComponent.cp_button , "tb_No");
                pos.height = sizeButton.y;
                pos.width  = sizeButton.x;
                pos.x = 0f;
                pos.y = 0f;
                iButton.configureGUI( pos, btSkin.GetStyle("ButtonNo"), "No");
                iButton.click += new ItemMenu.EvtClickHandler( this.OnClick );
                listButton.Add( iButton );
                AddItem( iButton );
                continue;
            }
            
            if( aTypes[i] == TypeButton.tb_Save)      { continue; }
           
            if( aTypes[i] == TypeButton.tb_Yes){
                ItemMenu iButton = new ItemMenu( ItemMenu.TypeComponent.cp_button , "tb_Yes");
                pos.height = sizeButton.y;
                pos.width  = sizeButton.x;
                pos.x = 0f;
                pos.y = 0f;
                iButton.configureGUI( pos, btSkin.GetStyle("ButtonYes"), "Yes");
                iButton.click += new ItemMenu.EvtClickHandler( this.OnClick );
                listButton.Add( iButton );
                AddItem( iButton );
                continue;
            }

            if( aTypes[i] == TypeButton.tb_OK){
                ItemMenu iButton = new ItemMenu( ItemMenu.TypeComponent.cp_button , "tb_OK");
                pos.height = sizeButton.y;
                pos.width  = sizeButton.x;
                pos.x = 0f;
                pos.y = 0f;
                iButton.configureGUI( pos, btSkin.GetStyle("ButtonYes"), "OK");
                iButton.click += new ItemMenu.EvtClickHandler( this.OnClick );
                listButton.Add( iButton );
                AddItem( iButton );
                continue;
            }

            if( aTypes[i] == TypeButton.tb_Buy){
                ItemMenu iButton = new ItemMenu( ItemMenu.TypeComponent.cp_button , "tb_Buy");
                pos.height = sizeButton.y;
                pos.width  = sizeButton.x;
                pos.x = 0f;
                pos.y = 0f;
                iButton.configureGUI( pos, btSkin.GetStyle("ButtonYes"), "BUY");
                iButton.click += new ItemMenu.EvtClickHandler( this.OnClick );
                listButton.Add( iButton );
                AddItem( iButton );
                continue;
            }

            if( aTypes[i] == TypeButton.tb_later){
                ItemMenu iButton = new ItemMenu( ItemMenu.TypeComponent.cp_button , "tb_later");
                pos.height = sizeButton.y;
                pos.width  = sizeButton.x;
                pos.x = 0f;
                pos.y = 0f;
                iButton.configureGUI( pos, btSkin.GetStyle("ButtonNo"), "LATER");
                iButton.click += new ItemMenu.EvtClickHandler( this.OnClick );
                listButton.Add( iButton );
                AddItem( iButton );
                continue;
            }
        }
        
		MenuLayout align = new MenuLayout();
		
		// The panel is centred on the screen first, because the label and buttons are then aligned
		// inside the panel's final rectangle.
		MenuLayout.AlignFromBase( MenuLayout.TypeAlign.ta_both, iMessage, new Rect(0f, 0f, Screen.width, Screen.height));
		MenuLayout.AlignFromBase( MenuLayout.TypeAlign.ta_horizontal, itemLabel, iMessage.getDimension());
        // The label and the first button are aligned vertically within the panel as one column,
        // which places the button block below the text.
        align.Add( itemLabel );
        align.Add( (ItemMenu) listButton[0]);//seta como origem(y) para alinhar verticalmente
		align.Align( MenuLayout.TypeAlign.ta_vertical, iMessage.getDimension());
		align.ClearAll();
        
        // All buttons are then spread horizontally across the panel, and a last vertical alignment
        // uses the first button's y as its reference.
        for( int i = 0; i < listButton.Count; ++i){
            align.Add( (ItemMenu) listButton[i]);
        }

		align.Align( MenuLayout.TypeAlign.ta_horizontal, iMessage.getDimension());

        ItemMenu bt = (ItemMenu) listButton[0];
		align.Align( MenuLayout.TypeAlign.ta_vertical, bt.getDimension().y);
    }

    /// <summary>
    /// Unknown names leave tb_none. click is invoked without a null check, so a handler must be
    /// attached after ConfigureMessage, which clears the list, before any button is pressed.
    /// </summary>
    void OnClick( String aEvent ){
        TypeButton result = TypeButton.tb_none;
        if( aEvent.Equals(TypeButton.tb_No.ToString() ))
            result = TypeButton.tb_No;
        else if( aEvent.Equals( TypeButton.tb_Yes.ToString()))
            result = TypeButton.tb_Yes;
        else if( aEvent.Equals( TypeButton.tb_OK.ToString()))
            result = TypeButton.tb_OK;
        else if( aEvent.Equals( TypeButton.tb_Buy.ToString()))
            result = TypeButton.tb_Buy;
        else if( aEvent.Equals( TypeButton.tb_later.ToString()))
            result = TypeButton.tb_later;
        
        click( result );
    }
}
