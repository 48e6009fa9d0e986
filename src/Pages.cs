/*
 * A paged panel that owns a list of child Menu pages, draws its own frame items and then the
 * single active page. The user moves between pages with the arrow buttons, a horizontal swipe or
 * direct selection. Moving past either end wraps around, and every successful page change raises
 * changePage with the new index.
 */
using System;
using System.Collections;
using UnityEngine;

public class Pages:Menu {
       
    public delegate void EvtChangeHandler( int aPage);
    
    public event EvtChangeHandler changePage;
    
    Menu activePage;
    ArrayList listPages;
    /// <summary>
    /// -1 means no page is selected yet; from there nextPage goes to page 0 and priorPage to the
    /// last page.
    /// </summary>
    int indexActivePage = -1;        
    Texture2D tex_panel;
    Texture2D tex_Arrow;
    Texture2D tex_ball;
    float fingerMovement;
    /// <summary>
    /// Start of the current swipe. Vector2.zero means none is pending, so a touch that really
    /// begins at (0,0) is ignored.
    /// </summary>
    Vector2 xPosIni = Vector2.zero;
    Rect dimension;
    
    public Pages( int aIndex, String aName, Menu aOwner):base( aIndex, aName, aOwner){
        listPages = new ArrayList();
        // Minimum horizontal swipe distance, 8% of screen width: 102.4 pixels on a 1280-wide
        // screen.
        fingerMovement = Screen.width * 0.08f;
    }
    
    public void addPanel(){
        float iWidth  = Screen.width * 0.9f;
        float iHeight = Screen.height * 0.7f;
        ItemMenu iImage = new ItemMenu( ItemMenu.TypeComponent.cp_image_color, string.Empty);
        Rect aPosition  = new Rect(0,0,0,0);
        aPosition.width   = iWidth;
        aPosition.height  = iHeight;

        // Centres the panel. On 1280x720 the panel is 1152x504, so y = (720-504)/2 = 108 and x =
        // (1280-1152)/2 = 64.
        aPosition.y= (Screen.height - aPosition.height)/2f;

        aPosition.x= (Screen.width - aPosition.width)/2f;
        Texture2D panelPagina = (Texture2D) Resources.Load("GUI/menu/panel/objects/panel_panel");

        setDimension( aPosition );
        iImage.configureGUI( aPosition, panelPagina , new Color(0.3f,0.3f,0.3f,0.95f));
        AddItem( iImage );
        
        GUIStyle styleArrow = new GUIStyle();
        styleArrow.normal.background = ( Texture2D) Resources.Load("GUI/menu/panel/objects/panel_arrow_L");
        styleArrow.active.background = ( Texture2D) Resources.Load("GUI/menu/panel/objects/panel_arrow_L_on");
        // Arrows are 20% of the screen height tall and half as wide: 144 by 72 on 1280x720. The
        // left arrow sits at x = 64 and y = 108 + 252 - 72 = 288, vertically centred on the panel.
        float yH = Screen.height * 0.2f;
        float xW = yH * 0.5f;
        
        ItemMenu iButtonL = new ItemMenu( ItemMenu.TypeComponent.cp_button , "arrowLeft");
        aPosition.width = xW;
        aPosition.height= yH;        
        aPosition.x = iImage.getDimension().x ;
        aPosition.y = iImage.getDimension().y + (iHeight*0.5f)-(aPosition.height/2f);
        iButtonL.configureGUI( aPosition, styleArrow, string.Empty);
        iButtonL.click += new ItemMenu.EvtClickHandler( this.OnClickPrior );
        AddItem( iButtonL );

        GUIStyle styleArrowR = new GUIStyle();
        styleArrowR.normal.background = ( Texture2D) Resources.Load("GUI/menu/panel/objects/panel_arrow_R");
        styleArrowR.active.background = ( Texture2D) Resources.Load("GUI/menu/panel/objects/panel_arrow_R_on");
        ItemMenu iButtonR = new ItemMenu( ItemMenu.TypeComponent.cp_button , "arrowRight");
        // x is computed while width still holds the arrow width from the left button, so the right
        // arrow ends flush with the panel's right edge: 64 + 1152 - 72 = 1144 on 1280x720.
        aPosition.x = iImage.getDimension().x + iImage.getDimension().width - aPosition.width;
        aPosition.width = xW;
        aPosition.height = yH;
        iButtonR.configureGUI( aPosition, styleArrowR, string.Empty);
        iButtonR.click += new ItemMenu.EvtClickHandler( this.OnClickNext );
        AddItem( iButtonR );
    }

    /// <summary>
    /// Runs on each draw. A swipe of at least fingerMovement to the right goes forward and one to
    /// the left goes back. Shorter moves do nothing, and the next touch start replaces the stored
    /// position.
    /// </summary>
    void updateControl(){
        foreach( Touch aTouch in Input.touches){
            if( aTouch.phase == TouchPhase.Began){
                xPosIni = aTouch.position;
            } else if( aTouch.phase == TouchPhase.Ended){
                if( aTouch.position.x - xPosIni.x >= fingerMovement && xPosIni != Vector2.zero){
                    nextPage();
                    xPosIni = Vector2.zero;
                } else if( aTouch.position.x - xPosIni.x <= -fingerMovement && xPosIni != Vector2.zero){
                    priorPage();
                    xPosIni = Vector2.zero;
                }
            }
        }
    }
    
    /// <summary>
    /// Returns null for an empty list or an index out of range, which lets setActivePage ignore bad
    /// indices.
    /// </summary>
    public Menu page( int aIndex){
        if( listPages.Count > 0 ) {
            if( aIndex > -1 && aIndex < listPages.Count ){
                return (Menu) listPages[ aIndex ];    
            }
        }
        return null;
    }
    
    /// <summary>
    /// Matches by name but activates by the page's own index. It finds the right page only when the
    /// index given to addPage equals the page's position in the list. An unknown name changes
    /// nothing.
    /// </summary>
    public void selectPage( String aName){
        for( int i = 0; i < listPages.Count; ++i){
            Menu aPage = (Menu) listPages[i];
            
            if( aPage.getName().Equals( aName) ){
                setActivePage( aPage.getIndex() );
                break;
            }    
        }
    }

    public void addPage( int aIndex, String aName){
        listPages.Add( new Menu( aIndex, aName, this ));
    }
    
    public void clearAllPages(){
        listPages.Clear();
    }

    /// <summary>
    /// The frame is drawn before the active page so the page appears on top; touch input is read
    /// after drawing.
    /// </summary>
    public virtual void OnDrawPages(){
        base.OnDrawItems();
        if( activePage != null ){
            activePage.OnDrawItems();
        }
        updateControl();
    }
    
    public void firstPage(){
        setActivePage( 0 );
    }
    
    /// <summary>
    /// With no pages this asks for -1, which page rejects, so nothing changes.
    /// </summary>
    public void lastPage(){
        setActivePage( listPages.Count - 1 );
    }
    
    public void nextPage(){
        int indexPage = indexActivePage;
        indexPage ++;
        // Example with three pages: from index 2 the next index is 3, which wraps to 0.
        if( indexPage >= listPages.Count ){
            indexPage = 0;
        }        
        setActivePage( indexPage );
    }
    
    public void priorPage(){
        int indexPage = indexActivePage;
        indexPage --;
        // From page 0, or from -1 when nothing is selected, this wraps to the last page.
        if( indexPage < 0 ){
            indexPage = listPages.Count - 1;
        }
        setActivePage( indexPage );
    }
    
    /// <summary>
    /// Invalid indices are ignored without raising changePage, while reselecting the current page
    /// still raises it.
    /// </summary>
    public void setActivePage( int aIndexPage ){
        Menu page = this.page( aIndexPage );
        if( page != null ){
           indexActivePage = aIndexPage;
           activePage =  (Menu)listPages[ indexActivePage ];
           if( changePage != null ){
                changePage( aIndexPage );
           }
        }
    }
    
    void setDimension( Rect aValue){
        dimension = aValue;
    }
    
    public Rect getDimension(){
        return dimension;
    }

    void OnClickPrior( String aEvent){
        priorPage() ;
    }

    void OnClickNext( String aEvent){
        nextPage() ;
    }
    
    public int getIndexActivePage(){
        return indexActivePage;    
    }
}
