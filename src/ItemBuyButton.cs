/*
 * A buy button that keeps the item data it was loaded with.
 */
using GameDataEditor;
using UnityEngine;

public class ItemBuyButton : MonoBehaviour
{
    public GDEItemData data;

    public void LoadData(GDEItemData item)
    {
        data = item;
    }
}
