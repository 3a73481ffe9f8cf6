/*
 * Runs a mission tree laid out as the object hierarchy, where starting, completing and jumping
 * between nodes are method calls between sibling and child MissionNode components. A started
 * parent starts either its first child or all children at once. Completing a node can first
 * complete its parent, then starts a sibling chosen by jumpType. Node settings are saved through
 * GetExData as named values, and SetExData restores jumpType from its enum name.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class MissionNode : EasyPrefabExData
{
    /// <summary>
    /// 完成时跳转指向类型
    /// </summary>
    public enum JumpType
    {
        NEXT,       //下一个兄弟节点
        BACK,       // 前一个兄弟节点
        JUMP        // 填写跳转的序号指向
    }

    [Header("是否为父节点")]
    public bool isParent;

    [Header("是否为并行")]
    public bool isParallel;

    [Header("是否自动完成")]
    public bool isAutoComplete;

    [Header("完成时完成父节点")]
    public bool isCompleteParent;

    public string nodeName = string.Empty;

    public bool isActive;

    public JumpType jumpType;

    public int JumpTo;

    /// <summary>
    /// MissionInit is virtual, so subclasses can change what happens on Awake.
    /// </summary>
    private void Awake()
    {
        MissionInit();
    }

    public override void GetExData()
    {
        base.GetExData();
        // Each field is stored under its own name, and nodeName is refreshed from the GameObject
        // name before saving.
        RegisterValue(jumpType, "jumpType");
        RegisterValue(JumpTo, "JumpTo");
        RegisterValue(isParent, "isParent");
        RegisterValue(isParallel, "isParallel");
        RegisterValue(isAutoComplete, "isAutoComplete");
        RegisterValue(isCompleteParent, "isCompleteParent");
        nodeName = gameObject.name;
        RegisterValue(nodeName, "nodeName");
    }

    public override void SetExData(List<EasyPrefabsStringData> list)
    {
        base.SetExData(list);

        for (int i = 0; i < list.Count; i++)
        {
            // Matches the stored string against each enum name, and an unrecognised value leaves
            // jumpType unchanged.
            if (list[i].Name == "jumpType")
            {
                if (list[i].value == JumpType.BACK.ToString())
                {
                    jumpType = JumpType.BACK;
                }
                if (list[i].value == JumpType.JUMP.ToString())
                {
                    jumpType = JumpType.JUMP;
                }
                if (list[i].value == JumpType.NEXT.ToString())
                {
                    jumpType = JumpType.NEXT;
                }
            }
        }
    }

    public virtual void MissionInit()
    {
        name = nodeName;
    }

    /// <summary>
    /// The GameObject name is changed to show the running state, and isActive marks the node as in
    /// progress.
    /// </summary>
    public virtual void MissionStart()
    {
        isActive = true;
        name = nodeName + "--Running...";
        if (isParent)
        {
            // A sequential parent starts only its first child. The rest are reached when children
            // complete and jump with NEXT.
            if (!isParallel)
            {
                if (transform.childCount > 0)
                {
                    Transform ch = transform.GetChild(0);
                    if (ch.GetComponent<MissionNode>() != null)
                    {
                        ch.GetComponent<MissionNode>().MissionStart();
                    }
                }
            }
            else
            {
                for (int i = 0; i < transform.childCount; i++)
                {
                    Transform ch = transform.GetChild(i);
                    if (ch.GetComponent<MissionNode>() != null)
                    {
                        ch.GetComponent<MissionNode>().MissionStart();
                    }
                }
            }
        }

        // After 0.1 seconds, the virtual "Jump" button is released through
        // CrossPlatformInputManager.
        DG.Tweening.DOVirtual.DelayedCall(0.1f, delegate { //解决UnityStandardAssets跳跃下一次不可执行的问题
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp("Jump");
        });

        // An auto-complete node finishes within the same call, so its jump target starts
        // immediately.
        if (isAutoComplete)
        {
            MissionComplete();
        }
    }

    [ContextMenu("MissionComplete")]
    public virtual void MissionComplete()
    {
        name = nodeName + "--Done";
        isActive = false;
        // The parent is completed first, so the parent's jump target starts before this node's own
        // jump runs.
        if (isCompleteParent)
        {
            if (transform.parent.GetComponent<MissionNode>() != null)
            {
                transform.parent.GetComponent<MissionNode>().MissionComplete();
            }

        }
        MissionJump();
    }

    /// <summary>
    /// Targets are siblings under the same parent. Example: at index 2 of 3 children, NEXT finds no
    /// index 3 and starts nothing.
    /// </summary>
    public void MissionJump()
    {
        if (jumpType == JumpType.NEXT && transform.parent.childCount > transform.GetSiblingIndex() + 1)
        {
            Transform ch = transform.parent.GetChild(transform.GetSiblingIndex() + 1);
            if (ch.GetComponent<MissionNode>() != null)
            {
                ch.GetComponent<MissionNode>().MissionStart();
            }
        }
        if (jumpType == JumpType.BACK && transform.GetSiblingIndex() > 0)
        {
            Transform ch = transform.parent.GetChild(transform.GetSiblingIndex() - 1);
            if (ch.GetComponent<MissionNode>() != null)
            {
                ch.GetComponent<MissionNode>().MissionStart();
            }
        }
        // JumpTo is a sibling index and is started only when it is below the parent's child count.
        if (jumpType == JumpType.JUMP && transform.parent.childCount > JumpTo)
        {
                Transform ch = transform.parent.GetChild(JumpTo);
                if (ch.GetComponent<MissionNode>() != null)
                {
                    ch.GetComponent<MissionNode>().MissionStart();
                }
        }
    }
}
