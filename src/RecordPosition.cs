using UnityEngine;
using UnityEngine.UI;

public class RecordPosition : MonoBehaviour
{
    public Vector3 pos;
    public Vector3 rota;
    public Color color;
    public Mesh mesh;
    public LayerMask triggerLayer = -1;


    void OnTriggerEnter(Collider coll)
    {
        // Matches only when triggerLayer holds exactly this collider's layer; a multi-layer mask,
        // including the default -1, never matches.
        if (triggerLayer.value == LayerMask.GetMask(LayerMask.LayerToName(coll.gameObject.layer)))
        {
            CarParkGameRule.single.RecordPos(transform);
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = color;
        if (mesh)
        {
            Gizmos.DrawMesh(mesh, transform.position, transform.rotation, transform.localScale);
        }
    }


}
