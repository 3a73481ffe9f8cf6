using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The question window. Yes sends the asked message to the target; both buttons close it.
/// </summary>
public class InfoWindowsCtrl : MonoBehaviour
{
    private static InfoWindowsCtrl instance;
    public Text infoText;
    private GameObject target;
    private string yesMessage;

    void Awake()
    {
        instance = this;
    }

    public static void AddInfo(GameObject target, string info, string yesMessage, bool onlyYes)
    {
        instance.target = target;
        instance.yesMessage = yesMessage;
        instance.infoText.text = info;
        instance.gameObject.SetActive(true);
    }

    public void Yes()
    {
        gameObject.SetActive(false);
        target.SendMessage(yesMessage, null, SendMessageOptions.DontRequireReceiver);
    }

    public void No()
    {
        gameObject.SetActive(false);
    }
}
