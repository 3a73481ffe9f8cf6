/*
 * Holds a UI color for this object, white unless set.
 */
using UnityEngine;

public class MiniMapPoint : MonoBehaviour
{
    public Color uiColor = Color.white;
}
