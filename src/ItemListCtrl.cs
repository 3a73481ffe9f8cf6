/*
 * Fills a row of item buy buttons from item data in one of two ways. When a template is set,
 * CreatList destroys earlier clones and builds one new clone per item inside the plane. Otherwise,
 * it reuses the buttons that GetChildrenItemList collected from the children and sorted by sibling
 * order.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemListCtrl : MonoBehaviour 
{
    public RectTransform plane;
    public GameObject copyobj;
    public List<GameObject> list = new List<GameObject>();
    public Vector3 itemSize = Vector2.one * 100;
    public List<ItemBuyButton> itemButtonList = new List<ItemBuyButton>();

    void Start () 
    {
        if (copyobj != null)
            copyobj.SetActive(false);
    }

    public void CreatList(List<GameDataEditor.GDEItemData> datas)
    {
        if (copyobj != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                Destroy(list[i]);
            }
            list = new List<GameObject>();
            // The plane is sized from itemSize, so 4 items that are 100 wide give a strip 400
            // wide.
            plane.sizeDelta = new Vector2(datas.Count * itemSize.x, itemSize.y);
            for (int i = 0; i < datas.Count; i++)
            {
                var temp = Instantiate(copyobj);
                temp.transform.SetParent(plane);
                temp.transform.localScale = Vector3.one;
                temp.SetActive(true);
                // Clone positions come from fixed numbers, not from itemSize, so item 0 sits at x
                // 50 and item 2 at 176.
                temp.GetComponent<RectTransform>().anchoredPosition = new Vector2(50 + i * 63, 0);
                temp.GetComponent<ItemBuyButton>().LoadData(datas[i]);
                list.Add(temp);
            }
        }
        else
        {
            for (int i = 0; i < datas.Count; i++)
            {
                // This needs at least datas.Count collected buttons, and any extra buttons keep
                // their earlier data.
                itemButtonList[i].LoadData(datas[i]);
            }
        }
    }

    [ContextMenu("GetChildrenItemList")]
    public void GetChildrenItemList()
    {
        itemButtonList.Clear();
        itemButtonList.AddRange(gameObject.GetComponentsInChildren<ItemBuyButton>());
        itemButtonList.Sort((a,b)=> {
            return a.transform.GetSiblingIndex() - b.transform.GetSiblingIndex();
        });
    }

    
}
