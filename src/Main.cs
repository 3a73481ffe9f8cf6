/*
 * Starts GameDataEditor from gde_data on the first Sington call and keeps a single Main after
 * that. Records are then looked up by key in its data dictionary: UserData for the player, and
 * Level plus the number for a level, so level 3 reads Level3.
 */
using System.Collections.Generic;
using GameDataEditor;

/// <summary>
/// Serves the game's data from GameDataEditor.
/// </summary>
public class Main
{
    private static Main sington;

    public static Main Sington()
    {
        if (sington == null)
        {
            GDEDataManager.Init("gde_data");
            sington = new Main();
        }
        return sington;
    }

    public Dictionary<string, object> GetGameData()
    {
        return GDEDataManager.DataDictionary;
    }

    public GDEUserDataData GetUserData()
    {
        GDEUserDataData data;
        GetGameData().TryGetCustom("UserData", out data);
        return data;
    }

    public List<string> GetKeysBySchema(string schema)
    {
        return GDEDataManager.GetAllDataKeysBySchema(schema);
    }

    public GDELevelDataData GetNowLevelData(int level)
    {
        GDELevelDataData data;
        GetGameData().TryGetCustom("Level" + level, out data);
        return data;
    }
}
