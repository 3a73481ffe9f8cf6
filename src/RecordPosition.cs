/*
 * Reports this object's transform to CarParkGameRule.RecordPos whenever a collider on a layer in
 * triggerLayer enters its trigger, and in the editor draws the assigned mesh as a gizmo at this
 * transform.
 */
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
        // Matches when triggerLayer holds this collider's layer; the default -1 holds every layer.
        if ((triggerLayer.value & (1 << coll.gameObject.layer)) != 0)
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
