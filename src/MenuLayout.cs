/*
 * Positions a group of ItemMenu elements inside a base rectangle by rewriting their x or y through
 * setDimension; their sizes are left as they are. Items go into an internal list. One of the Align
 * overloads then spreads them with equal gaps, puts them all on one centred line, or pins them to
 * a fixed coordinate. The static helpers take any ArrayList of ItemMenu, and AlignFromBase centres
 * a single item.
 */
using UnityEngine;
using System.Collections;

public class MenuLayout
{

    public enum TypeAlign
    {
        ta_both,
        ta_horizontal,
        ta_vertical
    }


    private ArrayList listItems;

    //Construtor
    public MenuLayout()
    {
        listItems = new ArrayList();
    }


    //Metodos Publicos
    public void Add(ItemMenu aItem)
    {
        listItems.Add(aItem);
    }

    public void ClearAll()
    {
        listItems.Clear();
    }

    public void Align(TypeAlign aTypeAlign, Rect aBase)
    {
        if (aTypeAlign == TypeAlign.ta_vertical || aTypeAlign == TypeAlign.ta_both)
        {
            alignCenterVertical(aBase, listItems);
        }
        if (aTypeAlign == TypeAlign.ta_horizontal || aTypeAlign == TypeAlign.ta_both)
        {
            alignCenterHorizontal(aBase, listItems);
        }
    }

    public void Align(TypeAlign aTypeAlign,Rect aBase,bool aAlignVerticalFixed)
    {
        if (aTypeAlign == TypeAlign.ta_vertical || aTypeAlign == TypeAlign.ta_both)
        {
            // Fixed vertical mode puts every item on one y instead of stacking them.
            alignCenterVertical(aBase, listItems,true);
        }
        if (aTypeAlign == TypeAlign.ta_horizontal || aTypeAlign == TypeAlign.ta_both)
        {
            alignCenterHorizontal(aBase, listItems);
        }
    }

    public void Align(TypeAlign aTypeAlingn, float aPosition)
    {
        alignFixed(aTypeAlingn, aPosition, listItems);
    }

    public void Align(TypeAlign aTypeAlingn, float aPosition, bool aMidle)
    {
        // This overload centres each item on aPosition instead of starting it there.
        alignFixedMidle(aTypeAlingn, aPosition, listItems);
    }

    //Obter comprimento dos itens
    static void alignCenterVertical(Rect aBase, ArrayList aObjects)
    {
         alignCenterVertical(aBase, aObjects, false);
    }
    static void alignCenterVertical(Rect aBase, ArrayList aObjects, bool aAlignFixed)
    {
        // An empty list returns early; fixed mode also reads the first item, so it needs at least
        // one.
        int quant = aObjects.Count;
        if (quant == 0) return;
        float itensLength = 0;
        if (!aAlignFixed)
        {
            for (int i = 0; i < aObjects.Count; i++)
            {
                ItemMenu item = (ItemMenu)aObjects[i];
                itensLength += item.getDimension().height;
            }
        }
        else
        {
            ItemMenu item = (ItemMenu)aObjects[0];
            itensLength = item.getDimension().height;
        }

        float position = 0;
        if (!aAlignFixed)
        {
            // The free height is split into quant+1 equal gaps, one above each item and one below
            // the last: base height 300 with two items of 60 gives gap 60, so the items land at
            // base y+60 and y+180.
            position = (aBase.height - itensLength) / (quant + 1);
        }
        else
        {
            // Fixed mode centres every item on the first item's height, so all items land on the
            // same y, counted from aBase.y.
            position = (aBase.height * 0.5f) - (itensLength * 0.5f);
        }
        // When the items are taller than the base the gap comes out negative; Abs makes it
        // positive, so the items stay apart and run past the base's bottom.
        position = Mathf.Abs(position);
        float lastItemPosition = aBase.y;
        for (int i = 0; i < quant; i++)
        {
            ItemMenu item = (ItemMenu)aObjects[i];
            float y = 0;
            if (!aAlignFixed)
            {
                y = position + lastItemPosition;
            }
            else
            {
                y = position + aBase.y;
            }

            item.setDimension(item.getDimension().x, y);
            if (!aAlignFixed)
            {
                // Only stacked mode advances the cursor, to the bottom of the item just placed;
                // the next item adds one more gap.
                lastItemPosition = y + item.getDimension().height;
            }
        }
    }

    //Obten valores largura dos itens
    private static void alignCenterHorizontal(Rect aBase, ArrayList aObjects)
    {
        int quant = aObjects.Count;
        if (quant == 0) return;

        float itensLength = 0;

        //soma o tamanho de cada item, somando o tamanho de cada um, obtenho o tamanhho total dos itens
        for (int i = 0; i < aObjects.Count; i++)
        {
            ItemMenu item = (ItemMenu)aObjects[i];
            itensLength += item.getDimension().width;
        }

        //calcula ospaços com base no comprimento total, e os itens
        float position = (aBase.width - itensLength) / (quant + 1);
        position = Mathf.Abs(position);
        float lastItemPosition = aBase.x;

        //alinha os itens
        for (int i = 0; i < quant; i++)
        {
            ItemMenu item = (ItemMenu)aObjects[i]; 
            // Same spacing along x: base width 400 with items of 100 and 80 gives gap 73.33, so
            // the items land at base x+73.33 and x+246.67.
            float x = position + lastItemPosition;
            item.setDimension(x, item.getDimension().y);
            lastItemPosition = x + item.getDimension().width;
        }
    }

    public static void alignFixed(TypeAlign aTypeAlign, float aPosition, ArrayList aObjects)
    {

        // Any kind other than ta_vertical, including ta_both, sets x.
        for (int i = 0; i < aObjects.Count; i++)
        {
            ItemMenu item = (ItemMenu) aObjects[i];
            if (aTypeAlign == TypeAlign.ta_vertical)
            {
                item.setDimension(item.getDimension().x, aPosition);
            }
            else
            {
                item.setDimension(aPosition, item.getDimension().y);
            }
        }
        
    }

    public static void alignFixedMidle(TypeAlign aTypeAlign, float aPosition, ArrayList aObjects)
    {

        for (int i = 0; i < aObjects.Count; i++)
        {
            ItemMenu item = (ItemMenu)aObjects[i];
            if (aTypeAlign == TypeAlign.ta_vertical)
            {
                // Centres on aPosition: item height 40 and aPosition 200 give y 180.
                item.setDimension(item.getDimension().x, aPosition - (item.getDimension().height / 2));
            }
            else
            {
                item.setDimension(aPosition - (item.getDimension().width / 2), item.getDimension().y);
            }
        }

    }

    //Align object from base object; If type horizontal, alines to the center o base horizontal;
    public static void AlignFromBase(TypeAlign aTypeAlingn, ItemMenu aObject, Rect aBase)
    {
        if (aTypeAlingn == TypeAlign.ta_horizontal || aTypeAlingn == TypeAlign.ta_both)
        {
            // Base x 100 and width 300 with an item 100 wide give x 200.
            float comp = (aBase.width - aObject.getDimension().width) / 2;
            aObject.setDimension(aBase.x + comp, aObject.getDimension().y);
        }
        // For ta_both, both blocks run, and the second keeps the x the first one wrote.
        if (aTypeAlingn == TypeAlign.ta_vertical || aTypeAlingn == TypeAlign.ta_both)
        {
            float comp = (aBase.height - aObject.getDimension().height) / 2;
            aObject.setDimension(aObject.getDimension().x, aBase.y + comp);
        }
    }

    //Acessores
    public ArrayList getlist()
    {
        return listItems; 
    }

    
}
