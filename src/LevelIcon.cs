/*
 * A level's icon; SetLock shows its lock image and SetUnLock hides it.
 */
using UnityEngine;

public class LevelIcon : MonoBehaviour
{
    public int level;
    public int starCount;
    public GameObject lockImage;

    public void SetLock()
    {
        lockImage.SetActive(true);
    }

    public void SetUnLock()
    {
        lockImage.SetActive(false);
    }
}
