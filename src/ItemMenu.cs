/*
 * Draws one immediate-mode GUI element each time show is called during a GUI pass. The constructor
 * fixes the element's kind. The configure methods fill the shared fields: dimension, text,
 * texture, styles and color. show picks the draw routine by kind, then lays the lock badge and the
 * over image on top. When a button kind reports a press, show raises the item's click event with
 * its stored event name, raises the static playSound event, and returns true.
 */
using UnityEngine;

public class ItemMenu
{
    private string text;
    private Texture2D texture;
    private GUIStyle style;
    private GUIStyle styleFont;
    private Color color;
    /// <summary>
    /// Screen rectangle read by every draw routine; layout code reads it with getDimension and
    /// moves it with setDimension.
    /// </summary>
    public Rect dimension;
    private string eventName;
    private TypeComponent typeComponent;
    /// <summary>
    /// Stays -1 unless the three-argument constructor supplies a page.
    /// </summary>
    private int pageIndex = -1;
    /// <summary>
    /// Set by setItemLock or setItemShop; while true, show draws img_lock over the item.
    /// </summary>
    private bool itemLocked;
    private Texture2D img_lock;
    private Texture2D img_over;
    private bool drawOver;

    //Members
    public enum TypeComponent
        {
            cp_button = 0,
            cp_label = 1,
            cp_image = 2,
            cp_image_color = 3,
            cp_button_image = 4,
            cp_combobox = 5
        }


    public delegate void EvtClickHandler(string aMessage);
    public delegate void EvtSoundHandler();

    //Events
    public event EvtClickHandler click;
    /// <summary>
    /// Static, so one subscriber hears presses from every ItemMenu.
    /// </summary>
    public static event EvtSoundHandler playSound;

    //Constructor
    public ItemMenu(TypeComponent aType, string aEventName)
    {
        typeComponent = aType;
        eventName = aEventName;
    }

    public ItemMenu(int aPageIndex, TypeComponent aType, string aEventName)
    {
        typeComponent = aType;
        eventName = aEventName;
        pageIndex = aPageIndex;
    }

    public ItemMenu(TypeComponent aType)
    {
        typeComponent = aType;
    }

    //Metodos publicos
    public void configureImage(Rect aDimension, string aText, Texture2D aTexture)
    {
        configureGUI(aDimension, aText, aTexture);
    }

    public void configureButton(Rect aDimension, GUIStyle aStyle, string aText)
    {
        configureGUI(aDimension, aStyle, aText);
    }

    public void configureButtonImage(Rect aDimension, string aText, GUIStyle aStyleButton, GUIStyle aStyleFont)
    {
        configureGUI(aDimension, aText, aStyleButton,aStyleFont);
    }

    public void configureLabel(Rect aDimension, string aText, GUIStyle aStyleFont)
    {
        configureGUI(aDimension, aText, aStyleFont);
    }

    //Configuracao de GUI
    public void configureGUI(Rect aDimension, string aText)
    {
        // Each configureGUI overload writes only its own fields; anything it skips keeps the value
        // from an earlier call.
        dimension = aDimension;
        text = aText;
    }
    public void configureGUI(Rect aDimension, string aText, GUIStyle aStyleFont)
    {
        dimension = aDimension;
        styleFont = aStyleFont;
        text = aText;
    }
    public void configureGUI(Rect aDimension, string aText, Texture2D aTexture)
    {
        configureGUI(aDimension, aText);
        texture = aTexture;
    }

    public void configureGUI(Rect aDimension, string aText, GUIStyle aStyle, GUIStyle aStyleFont)
    {
        configureGUI(aDimension, aText);
        style = aStyle;
        styleFont = aStyleFont;
    }

    public void configureGUI(Rect aDimension, GUIStyle aStyle, string aText)
    {
        dimension = aDimension;
        style = aStyle;
        text = aText;
    }

    public void configureGUI(Rect aDimension, Texture2D aTexture, Color aColor)
    {
        texture = aTexture;
        dimension = aDimension;
        color = aColor;
    }

    //Metodos publicos para obter dados e settar atributos
    public virtual bool show()
    {
        bool pressed = false;
        // A kind without a branch leaves pressed false, so such an item never raises click from
        // here.
        if (typeComponent == TypeComponent.cp_button)
        {
            pressed = showButton();
        }
        else if (typeComponent == TypeComponent.cp_image)
        {
            showImage();
        }
        else if (typeComponent == TypeComponent.cp_image_color)
        {
            showImageColor();
        }
        else if(typeComponent == TypeComponent.cp_button_image)
        {
            pressed = showButtonImage();
        }
        else if (typeComponent == TypeComponent.cp_label)
        {
            showLabel();
        }

        if (itemLocked)
            showLock();

        if (drawOver)
            showOverImage();

        if (pressed)
        {
            // A press with no click or sound handler subscribed still returns true.
            if (click != null)
                click(eventName);
            // playSound is checked apart from click, so a subscribed sound plays even when this
            // item has no click handler.
            if (playSound != null)
                playSound();
            return true;
        }
        return false;
    }

    public void setText(string aText)
    {
        text = aText;
    }

    public void setTexture(Texture2D aTexture)
    {
        texture = aTexture;
    }

    //Metodos privados
    private bool showButton()
    {
        if (style != null)
        {
            // GUI.Button is true only in the GUI pass where the press completes, so show must run
            // on every pass to catch it.
            return GUI.Button(dimension, text, style);
        }
        else
        {
            return GUI.Button(dimension,text);
        }
    }
    private void showImage()
    {
        if (texture != null)
        {
            GUI.DrawTexture(dimension, texture);
        }
    }
    private void showImageColor()
    {
        // The global GUI tint is saved and restored so color tints only this texture and not the
        // controls drawn after it; the settings panel passes black at 0.9 alpha.
        Color currentColor = GUI.color;
        GUI.color = color;
        GUI.DrawTexture(dimension, texture);
        GUI.color = currentColor;
    } 
    private void showLabel()
    {
        if(styleFont != null)
        {
            GUI.Label(dimension, text, styleFont);
        }
        else
        {
            GUI.Label(dimension, text);
        }
    }
    private bool showButtonImage()
    {
        // Expects styleFont to be set, as configureButtonImage does; the alignment is written into
        // that GUIStyle object, so other items sharing it also get LowerCenter.
        styleFont.alignment = TextAnchor.LowerCenter;
        // The caption sits half a line below the button: dimension (10,20,100,50) with lineHeight
        // 16 gives the label rect (10,78,100,16).
        GUI.Label(new Rect(dimension.x, dimension.y + dimension.height + (styleFont.lineHeight * 0.5f), dimension.width, styleFont.lineHeight), text, styleFont);
        return GUI.Button(dimension,"", style);
    }
    public void showLock()
    {
        // Fixed 24 by 24 badge at the top-left corner, shifted 6 pixels left, whatever the item's
        // size.
        GUI.DrawTexture(new Rect(dimension.x - 6, dimension.y, 24, 24), img_lock);
    }

    public void showOverImage()
    {
        // A square 0.4 of the item height, placed just left of the item and centred on its middle:
        // height 50 at (100,200) gives side 20 at (80,215).
        GUI.DrawTexture(new Rect(
            dimension.x - dimension.height * 0.4f, 
            dimension.y + dimension.height * 0.5f - dimension.height * 0.2f,
            dimension.height * 0.4f,
            dimension.height * 0.4f), 
            img_over);
    }

    //Acessores
    public int getPageIndex()
    {
        return pageIndex; 
    }
    
    public Rect getDimension()
    {
        return dimension;
    }

    public virtual void setDimension(Rect aValue)
    {
        dimension = aValue;
    }

    public void setDimension(float x, float y, float width, float height)
    {
        Rect value = new Rect();
        value.x = x;
        value.y = y;
        value.width = width;
        value.height = height;
        setDimension(value);
    }

    public void setDimension(float x, float y)
    {
        setDimension(x, y, dimension.width, dimension.height);
    }

    public void setItemLock(bool aLock)
    {
        itemLocked = aLock;
        if(aLock)
        {
            // The image is loaded only when locking; unlocking clears the flag and keeps the
            // loaded image.
            img_lock = (Texture2D)Resources.Load("GUI/lock/lock");
        }
    }

    public void setItemShop(bool aValue)
    {
        // Passing false leaves the flag and image untouched, unlike setItemLock(false), which
        // clears the flag.
        if (aValue) itemLocked = true;

        if (aValue)
        {
            img_lock = (Texture2D)Resources.Load("GUI/shop/shop");
        }
    }

    public bool getIsLocked()
    {
        return itemLocked;
    }

    public void setOverImage(Texture2D aOver_image)
    {
        img_over = aOver_image;
        drawOver = (img_over != null);
    }
}
