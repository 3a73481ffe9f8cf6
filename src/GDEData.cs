// The classes GameDataEditor generates from the schemas in Resources/gde_data.txt.
namespace GameDataEditor
{
    /// <summary>
    /// The player's record, which Main.GetUserData reads under the key UserData;
    /// CarParkGameRule.level returns its nowlevel, and free-mode rewards add to money.
    /// </summary>
    public class GDEUserDataData
    {
        public string Key;
        public int money;
        public string nowScene;
        public int nowlevel;
    }

    public class GDESceneDataData
    {
        public string Key;
        public int money;
        public float usd;
        public string UnlockType;
        public string paykey;
        public bool isunlcok;
    }

    /// <summary>
    /// Main.GetNowLevelData reads this under the key Level plus the level number.
    /// </summary>
    public class GDELevelDataData
    {
        public string Key;
        public string belongscene;
        public int nowStars;
        public bool isunlcok;
        public int weather;
    }

    public class GDECarData
    {
        public string Key;
        public float speed;
        /// <summary>
        /// Item fields hold whole item records, each with its own Key.
        /// </summary>
        public GDEItemData nowpaint;
        public GDEItemData nowwheel;
        public GDEItemData temppaint;
        public GDEItemData tempwheel;
    }

    public class GDEItemData
    {
        public string Key;
        public string resouce;
    }
}
