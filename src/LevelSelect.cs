/*
 * Builds the level select icons for the scene the player is in. It clears icons left from an
 * earlier call and gathers every LevelData key whose belongscene equals the user's nowScene. It
 * then asks the maker for that many objects and sets up each one's LevelIcon from the matching
 * key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelect : MonoBehaviour
{
    public LevelListMaker maker;
    private List<GameObject> levelList = new List<GameObject>();
    public SelectType1 pageSelect;
    public bool debugVersion = false;
    private void Start()
    {
        LoadData();
    }
    [ContextMenu("LoadData")]
    public void LoadData()
    {
        if (levelList.Count > 0)
        {
            for (int i = 0; i < levelList.Count; i++)
            {
                // A destroyed Unity object tests false, so entries that are already gone are
                // skipped.
                if (levelList[i])
                {
                    Destroy(levelList[i]);
                }
            }
            levelList.Clear();
        }

        List<string> nativeKeys = new List<string>();
        var keys = Main.Sington().GetKeysBySchema("LevelData");

        foreach (var key in keys)
        {   
            GDELevelDataData data;
            Main.Sington().GetGameData().TryGetCustom(key, out data);
            if (data.belongscene == Main.Sington().GetUserData().nowScene)
            {
                nativeKeys.Add(key);
            }
           
        }

        // Icons and nativeKeys share the same index order, so icon i shows key i.
        levelList = maker.MakeList(nativeKeys.Count);
        for (int i = 0; i < levelList.Count; i++)
        {
            GDELevelDataData data;
            Main.Sington().GetGameData().TryGetCustom(nativeKeys[i], out data);
            // The level number is the key with its first five characters removed, so five
            // characters followed by 12 give level 12; int.Parse throws if the rest is not
            // numeric.
            levelList[i].GetComponent<LevelIcon>().level = int.Parse(data.Key.Remove(0, 5));
            levelList[i].GetComponent<LevelIcon>().starCount = data.nowStars;
            if (!data.isunlcok)
                levelList[i].GetComponent<LevelIcon>().SetLock();
            else
                levelList[i].GetComponent<LevelIcon>().SetUnLock();
            
        }

    }


    public void Back()
    {
        Loading.LoadScene("Garage", "Loading");
    }

}
