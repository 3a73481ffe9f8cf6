using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A piece of UI that is shown and hidden by its tween name.
/// </summary>
public class UITween : MonoBehaviour
{
    private static List<UITween> tweens = new List<UITween>();
    public string tweenName;

    void Awake()
    {
        tweens.Add(this);
    }

    public static void ShowTween(string name)
    {
        SetShown(name, true);
    }

    public static void HideTween(string name)
    {
        SetShown(name, false);
    }

    static void SetShown(string name, bool shown)
    {
        tweens.RemoveAll(t => t == null);
        foreach (UITween t in tweens)
        {
            if (t.tweenName == name)
            {
                t.gameObject.SetActive(shown);
            }
        }
    }
}
