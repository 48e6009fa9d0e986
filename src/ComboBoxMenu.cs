/*
 * Builds a carousel-style selector made of a heading label, a left and a right arrow button and a
 * central element that shows either an image or a text for the current entry. Entries are added as
 * ItemCombo values to listItems; configure or setDimension then creates the child ItemMenu objects
 * and lays them out from the box's own dimension. Arrow clicks step activeItem with wraparound,
 * push the chosen entry's texture or text plus its lock and shop flags into the central element,
 * and then raise change with the new index. Child elements exist only after configure, so item
 * selection and setHeadText need it to have run first.
 */
using UnityEngine;
using System.Collections;

public class ComboBoxMenu : ItemMenu {

    /// <summary>
    /// Held in listItems as boxed values, so each cast out of the list yields a copy; changing that
    /// copy leaves the stored entry unchanged.
    /// </summary>
    public struct ItemCombo {
        public Texture2D image;
        public string text;
        public bool isLock;
        public bool isShop;
    }

    //-----
    public enum TypeComboBox {
        /// <summary>
        /// Picks whether the central element is built as an image showing ItemCombo.image, or as a
        /// label showing ItemCombo.text.
        /// </summary>
        tcb_image,
        tcb_text
    }

    private ItemMenu arrow_left = null;
    private ItemMenu arrow_right = null;
    /// <summary>
    /// Central element; its component kind depends on type, and it is recreated on every
    /// configureElements call.
    /// </summary>
    private ItemMenu combo = null;
    private ItemMenu label = null;
    private ArrayList listItems = null;
    /// <summary>
    /// Index into listItems of the shown entry; setItem keeps it within 0 to Count - 1 whenever the
    /// list is not empty.
    /// </summary>
    private int activeItem = 0;
    private TypeComboBox type;
    private string textLabel;

    //-----
    public delegate void EvtChangeHandler( int aIndex );
    /// <summary>
    /// Raised after an arrow click, with the index already updated; it fires even when the index
    /// did not change, for example with a single entry.
    /// </summary>
    public event EvtChangeHandler change;

    //-----
    public ComboBoxMenu( TypeComboBox aType, string aLabel ) : base( TypeComponent.cp_combobox ) {
        this.type = aType;
        this.textLabel = aLabel;
        this.listItems = new ArrayList();
        this.listItems.Clear();
    }

    //-----
    public void configure( Rect aDimension ) {
        configureGUI( aDimension, string.Empty );
        configureElements();
    }

    //-----
    public override void setDimension( Rect aDimension ) {
        // Every child is recreated from the new rectangle; the old child objects are replaced, not
        // moved.
        base.setDimension( aDimension );
        configureElements();
    }

    //-----
    public void AddItem( string aItem ) {
        // Text entries leave image null and isShop false.
        ItemCombo itemCombo = new ItemCombo();
        itemCombo.text = aItem;
        itemCombo.isLock = false;
        this.listItems.Add( itemCombo );
    }

    //-----
    public void AddItem( Texture2D aItem ) {
        ItemCombo itemCombo = new ItemCombo();
        itemCombo.image = aItem;
        itemCombo.text = null;
        itemCombo.isLock = false;
        this.listItems.Add( itemCombo );
    }

    //-----
    public void AddItem( Texture2D aItem, bool aLock ) {
        ItemCombo itemCombo = new ItemCombo();
        itemCombo.image = aItem;
        itemCombo.text = null;
        itemCombo.isLock = aLock;
        this.listItems.Add( itemCombo );
    }

    //-----
    public void AddItemShop( Texture2D aItem, bool aShop ) {
        // A shop entry is also marked locked, so getActiveItemLocked reports true for it either
        // way.
        ItemCombo itemCombo = new ItemCombo();
        itemCombo.image = aItem;
        itemCombo.text = null;
        itemCombo.isShop = aShop;
        itemCombo.isLock = aShop;
        this.listItems.Add( itemCombo );
    }

    //-----
    // usado para pular textura de cima da lista
    public void next() {
        setItem( activeItem + 1 );
    }

    //-----
    // usado para voltar textura na lista
    public void prior() {
        setItem( activeItem - 1 );
    }

    //-----
    private void setItem( int aValue ) {
        // Out-of-range values wrap: with three entries, 3 becomes 0 and -1 becomes 2, and any
        // larger or smaller value also lands on 0 or on the last index. The list must hold at
        // least one entry, otherwise the index read below fails, and combo must already exist.
        if( aValue >= 0 && aValue <= listItems.Count - 1 ) {
            activeItem = aValue;
        }
        else if( aValue < 0 ) {
            activeItem = listItems.Count - 1;
        }
        else {
            activeItem = 0;
        }

        // Only the visible content differs by type; the lock and shop flags are forwarded in both
        // cases.
        if( type == TypeComboBox.tcb_image ) {
            ItemCombo item = ( ItemCombo )this.listItems[ this.activeItem ];
            combo.setTexture( item.image );
            combo.setItemLock( item.isLock );
            combo.setItemShop( item.isShop );
        }
        else {
            ItemCombo item = ( ItemCombo )this.listItems[ this.activeItem ];
            combo.setText( item.text );
            combo.setItemLock( item.isLock );
            combo.setItemShop( item.isShop );
        }
    }


    //-----
    public void setActiveItem( int aValue ) {
        setItem( aValue );
    }

    //-----
    public int getActiveItem() {
        return this.activeItem;
    }

    //-----
    public bool getActiveItemLocked() {
        // Reports true for entries that are locked or for sale; AddItemShop sets both flags
        // together.
        ItemCombo itemCombo = ( ItemCombo )this.listItems[ this.activeItem ];
        return ( itemCombo.isLock || itemCombo.isShop );
    }

    //-----
    public override bool show() {
        // Drawing order is label, left arrow, centre, right arrow; the method returns false in
        // every case.
        if( label != null )
            label.show();
        arrow_left.show();
        combo.show();
        arrow_right.show();        
        
        return false;
    }

    //-----
    private void configureElements() {
        // Each arrow style uses its pressed texture as the active background, so a held arrow
        // looks different.
        GUIStyle styleLeft = new GUIStyle();
        styleLeft.normal.background = ( Texture2D )Resources.Load( "GUI/menu/panel/objects/panel_arrow_L" );
        styleLeft.active.background = ( Texture2D )Resources.Load( "GUI/menu/panel/objects/panel_arrow_L_on" );

        GUIStyle styleRight = new GUIStyle();
        styleRight.normal.background = ( Texture2D )Resources.Load( "GUI/menu/panel/objects/panel_arrow_R" );
        styleRight.active.background = ( Texture2D )Resources.Load( "GUI/menu/panel/objects/panel_arrow_R_on" );
        
        //..
        Vector2 size = MenuUtils.calculateFont( textLabel, "LabelSubtitle" ) ;
        // The heading spans the full width and is 1.5 times the LabelSubtitle text height, for
        // example 30 px for 20 px text; the central element starts below it.
        this.label = new ItemMenu( TypeComponent.cp_label, string.Empty );
        Rect dimenLabel = new Rect( this.getDimension().x, this.getDimension().y, this.getDimension().width, size.y * 1.5f );
        this.label.configureLabel( dimenLabel, textLabel, MenuUtils.getSkin().GetStyle( "LabelSubtitle" ) );

        //..
        float size_y = Screen.height * 0.2f;
        float size_x = size_y * 0.5f;
        Rect dimenArrowLeft = new Rect( this.getDimension().x, this.getDimension().y, size_x, size_y );
        
        this.arrow_left = new ItemMenu( TypeComponent.cp_button, "left" );
        this.arrow_left.configureButton( dimenArrowLeft, styleLeft, string.Empty );
        this.arrow_left.click += new EvtClickHandler( this.OnClickLeft );

        if( type == TypeComboBox.tcb_image ) {
            this.combo = new ItemMenu( TypeComponent.cp_image, string.Empty );
        }
        else {
            this.combo = new ItemMenu( TypeComponent.cp_label, string.Empty );
        }

        // The centre fills the space between the arrows and under the heading. For a 400 by 200
        // box with a 30 px heading and 60 px arrows, that is 280 by 170. Images then lose 20%,
        // becoming 224 by 136, and are shifted by half the cut, 28 and 17, so the margin is equal
        // on each side. Text keeps the full area.
        float comboHeight = this.getDimension().height - this.label.getDimension().height;
        float comboWidth = this.getDimension().width - ( size_x * 2 );

        float incHorizontal = comboWidth * ( 20 / 100f );
        float incVertical = comboHeight * ( 20 / 100f );

        if( type == TypeComboBox.tcb_image ) {
            comboWidth -= incHorizontal;
            comboHeight -= incVertical;
            incHorizontal *= 0.5f;
            incVertical *= 0.5f;
        } 
        else {
            incHorizontal = 0;
            incVertical = 0;
        }

        Rect dimenComboBox = new Rect( size_x + this.getDimension().x + incHorizontal, this.getDimension().y + this.label.getDimension().height + incVertical, comboWidth, comboHeight );

        //..
        GUISkin skin = MenuUtils.getSkin();
        if( type == TypeComboBox.tcb_text ) {
            this.combo.configureGUI( dimenComboBox, string.Empty, skin.GetStyle( "LabelCombo" ));
        }
        else {
            this.combo.configureImage( dimenComboBox, string.Empty, null );            
        }


        //..
        Rect dimenArrowRight = new Rect( this.getDimension().width + this.getDimension().x - size_x, this.getDimension().y, size_x, size_y );

        this.arrow_right = new ItemMenu( TypeComponent.cp_button, "right" );
        this.arrow_right.configureGUI( dimenArrowRight, styleRight, string.Empty );
        this.arrow_right.click += new EvtClickHandler( this.OnClickRight );
        
        //..
        float y = combo.getDimension().y + combo.getDimension().height * 0.5f - arrow_left.getDimension().height * 0.5f;
        this.arrow_right.setDimension( arrow_right.getDimension().x, y );
        this.arrow_left.setDimension( arrow_left.getDimension().x, y );
    }
    
    //-----
    private void OnClickLeft( string aEvent ) {
        // The index moves before the event is raised, so handlers read the new selection.
        this.prior();                  
        if( change != null )
            change( activeItem );
    }
    
    //-----
    private void OnClickRight( string aEvent ) {
        this.next();
        if( change != null )
            change( activeItem );
    }

    //-----
    public void setHeadText( string aText ) {
        // Needs configure to have run, since label is created in configureElements.
        this.label.setText( aText );
    }
}
