/*
 * The last instance to wake is reached through instance; Show turns on the level panel.
 */
using UnityEngine;

public class LevelAndScenePanelControl : MonoBehaviour
{
    public static LevelAndScenePanelControl instance;
    public GameObject levelPanel;

    void Awake()
    {
        instance = this;
    }

    public void Show()
    {
        levelPanel.SetActive(true);
    }
}
