/*
 * Rebuilds a tree of prefab instances under this object from a flat, depth-tagged list, and
 * captures the current child hierarchy back into that list. GetNowData walks child objects that
 * carry this component into a tree, then flattens it in pre-order into nodeList, recording each
 * entry's depth. LoadAsset clears those children and reinstantiates the list, using each entry's
 * depth to find its parent. Per-node custom values travel through EasyPrefabExData on both paths,
 * and children of nodes marked CreatBySelf are not captured.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 做一个可以追加的预设工具里边可以放多个子级预制件。然后从这个工具的中心点开始进行复制。
/// </summary>
public class EasyPrefabNode : MonoBehaviour
{
    /// <summary>
    /// 脚本是否要创建自己本身，游戏运行时会由脚本自行创建
    /// </summary>
    public bool CreatBySelf;

    /// <summary>
    /// 是否自动加载数据
    /// </summary>
    public bool AutoCreat;

    public string assetName = string.Empty;
    public List<EasyPrefabNodeData> nodeList=new List<EasyPrefabNodeData>();

    public string tag1=string.Empty;
    public string tag2=string.Empty;
    public string tag3 = string.Empty;

    /// <summary>
    /// With AutoCreat set, the hierarchy is rebuilt from nodeList as soon as the object starts.
    /// </summary>
    void Start()
    {
        if(AutoCreat)
        {
            LoadAsset();
        }
    }

    /// <summary>
    /// Entries must be in pre-order, and each depth may be at most one more than the previous
    /// entry's depth, or m[depth] is out of range.
    /// </summary>
    public void LoadAsset()
    {
        // In edit mode, a RoadMapCreator on this same object loads its level before the nodes are
        // rebuilt.
        if (!Application.isPlaying && transform.GetComponent<RoadMapCreator>() != null)
        {
            transform.GetComponent<RoadMapCreator>().LoadLevel();
        }
        CleanNodes();
        // m[0] is this object and m[k+1] is the latest instance created at depth k. A depth-d
        // entry therefore attaches to the most recent node at depth d-1. Example: depths 0,1,1,0
        // put both depth-1 entries under the first depth-0 instance.
        List<Transform> m = new List<Transform>();
        m.Add(transform);
        int depth = 0;
        for (int i = 0; i < nodeList.Count; i++)
        {
            depth = nodeList[i].depth;
            GameObject tmp = Instantiate(nodeList[i].prefab);
            if(tmp == null)
            {
                continue;
            }
            tmp.transform.parent = m[depth];
            tmp.transform.localPosition = nodeList[i].position;
            tmp.transform.localEulerAngles = nodeList[i].angle;
            tmp.transform.localScale = nodeList[i].scale;
            if (tmp.GetComponent<EasyPrefabExData>() != null)
            {
                tmp.GetComponent<EasyPrefabExData>().SetExData(nodeList[i].exData);
            }
            // A new depth extends the list, while a repeated depth overwrites the slot so later
            // deeper entries attach to this newest instance.
            if (m.Count <= depth + 1)
            {
                m.Add(tmp.transform);
            }
            else
            {
                m[depth + 1] = tmp.transform;
            }
        }
    }

    /// <summary>
    /// Only children with an EasyPrefabNode are recorded, and nodeList is replaced rather than
    /// appended to.
    /// </summary>
    public void GetNowData()
    {
        List<EasyPrefabNodeDataTree> dataTree = new List<EasyPrefabNodeDataTree>();
        for (int i = 0; i < transform.childCount; i++)
        {
            EasyPrefabNodeDataTree node = new EasyPrefabNodeDataTree();
            Transform ch = transform.GetChild(i);
            if (ch.GetComponent<EasyPrefabNode>() != null)
            {
                node.name = ch.GetComponent<EasyPrefabNode>().assetName;
                node.position = ch.localPosition;
                node.angle = ch.localEulerAngles;
                node.scale = ch.localScale;
                if (ch.GetComponent<EasyPrefabExData>() != null)//添加自定义数据
                {
                    ch.GetComponent<EasyPrefabExData>().GetExData();
                    node.exData = ch.GetComponent<EasyPrefabExData>().dataList;
                }
                // A CreatBySelf child is stored without its children, since it builds its own
                // contents at runtime.
                if (!ch.GetComponent<EasyPrefabNode>().CreatBySelf)
                {
                    ReadFromTransfrom(ch, node);
                }
                dataTree.Add(node);
            }
        }
        nodeList = new List<EasyPrefabNodeData>();
        TreeDataToUseData(dataTree, 0);
    }

    /// <summary>
    /// Mirrors the top-level loop in GetNowData one level down, adding found nodes to
    /// parentNode.list.
    /// </summary>
    void ReadFromTransfrom(Transform parent, EasyPrefabNodeDataTree parentNode)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            EasyPrefabNodeDataTree node = new EasyPrefabNodeDataTree();
            Transform ch = parent.GetChild(i);
            if (ch.GetComponent<EasyPrefabNode>() != null)
            {
                node.name = ch.GetComponent<EasyPrefabNode>().assetName;
                node.position = ch.localPosition;
                node.angle = ch.localEulerAngles;
                node.scale = ch.localScale;
                if (ch.GetComponent<EasyPrefabExData>() != null)
                {
                    ch.GetComponent<EasyPrefabExData>().GetExData();
                    node.exData = ch.GetComponent<EasyPrefabExData>().dataList;
                }
                if (!ch.GetComponent<EasyPrefabNode>().CreatBySelf)
                {
                    ReadFromTransfrom(ch, node);
                }
                parentNode.list.Add(node);
            } 
        }
    }

    /// <summary>
    /// Flattens depth-first, so each node is followed by its whole subtree. Example: A(children A1,
    /// A2), B gives A0, A1 1, A2 1, B0.
    /// </summary>
    void TreeDataToUseData(List<EasyPrefabNodeDataTree> _list, int _depth)
    {
        for (int i = 0; i < _list.Count; i++)
        {
            EasyPrefabNodeData node = new EasyPrefabNodeData();
            node.name = _list[i].name;
            node.position = _list[i].position;
            node.angle = _list[i].angle;
            node.scale = _list[i].scale;
            node.prefab = _list[i].prefab;
            node.depth = _depth;
            node.exData = _list[i].exData;

            // Marks the first entry of every sibling list, e.g. A and A1 in the example above.
            if(i==0)
            { 
                node.isFirsrOfChild = true;
            }//只考虑单亲节点
            nodeList.Add(node);
            TreeDataToUseData(_list[i].list, _depth + 1);
        }
    }

    public void CleanNodes()
    {
        if (!Application.isPlaying && transform.GetComponentInChildren<RoadMapCreator>() != null)
        {
            transform.GetComponentInChildren<RoadMapCreator>().ClearAllChild();
        }
        // The children are copied into an array first, because destroying during index-based
        // iteration would shift GetChild indices.
        Transform[] childs = new Transform[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            childs[i] = transform.GetChild(i);
        }

        for (int i = 0; i < childs.Length; i++)
        {
            Transform ch =childs[i];
            // Children without an EasyPrefabNode are left in place. Destroy is used in play mode,
            // and DestroyImmediate in the editor, where Destroy is not allowed.
            if (ch.GetComponent<EasyPrefabNode>() != null)
            {
                if (Application.isPlaying)
                    Destroy(ch.gameObject);
                else
                    DestroyImmediate(ch.gameObject);
            }
        }
    }

    /// <summary>
    /// Copies the GameObject name into assetName, which GetNowData stores as the node name.
    /// </summary>
    public void FreashAssetName()
    {
        assetName = gameObject.name;
    }
}
