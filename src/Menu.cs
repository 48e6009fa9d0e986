/*
 * Holds a screen's ItemMenu elements and draws them in insertion order through OnDrawItems, which
 * first marks the menu as showing. Subclasses build their items in OnShowFirstTime. setIsShowing
 * calls that hook on each change from hidden to shown, so a menu hidden through OnHide builds its
 * items again on its next draw.
 */
using UnityEngine;
using System.Collections;

public class Menu
{
    private ArrayList listItems;
    private string name;
    private int index;
    private Menu Owner;
    private ArrayList listPages;
    private bool isShowing;
    private int activePage = -1;

	//Constructors
    public Menu(int aIndex, string aName, Menu aOwner)
    {
        name = aName;
        index = aIndex;
        Owner = aOwner;
        listItems = new ArrayList(); 
    }

    //Metodos publicos
    public void setIsShowing(bool aValue)
    {
        // The hook runs while isShowing is still false, so code inside it still sees the menu as
        // hidden.
        if (aValue && isShowing == false)
        {
            OnShowFirstTime();
        }

        isShowing = aValue;
        
    }

    public void setActivePage(int aValue)
    {
        activePage = aValue;
    }

    public int getActivePage()
    {
        return activePage;
    }

    public void setIndex(int aValue)
    {
        index = aValue;
    }

    public Menu getOwner()
    {
        return Owner;
    }

    public int getIndex()
    {
        return index;
    }

    public void AddItem(ItemMenu aItemMenu)
    {
        listItems.Add(aItemMenu);
    }

    public void clearItems()
    {
        listItems.Clear();
    }

    public virtual void OnShowFirstTime()
    {

    }

    public virtual void OnDrawItems()
    {
        OnShow();
        foreach (ItemMenu item in listItems)
        {
            item.show();
        }
    }

    public virtual void OnHide()
    {
        setIsShowing(false);
    }
    public virtual void OnShow()
    {
        setIsShowing(true);
    }

    public ArrayList Items()
    {
        return listItems;
    }

    public string getName()
    {
        return name;
    }

    public void setOwner(Menu aOwner)
    {
        Owner = aOwner;
    }
}
