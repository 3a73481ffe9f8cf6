using System;
using System.Reflection;
using GameDataEditor;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with an empty world, the data file as shipped and level mode.
/// </summary>
public abstract class World
{
    protected World()
    {
        Host.Reset();
        GDEDataManager.Init("gde_data");
        ModeInfo.GetSington().freeMode = false;
    }

    protected static GameObject Child(Component parent, string name, params Type[] components)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent == null ? null : parent.transform);
        foreach (Type t in components)
        {
            g.AddComponent(t);
        }
        return g;
    }

    /// <summary>
    /// Adds T on a new object, as a scene would hold it: every empty field of an engine or outside
    /// type gets a new child object; setup runs before the object wakes.
    /// </summary>
    protected static T Make<T>(Component parent = null, Action<T> setup = null) where T : Component
    {
        GameObject g = Child(parent, typeof(T).Name);
        g.SetActive(false);
        T c = g.AddComponent<T>();
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.GetValue(c) != null || f.FieldType.Assembly != typeof(GameObject).Assembly)
            {
                continue;
            }
            if (f.FieldType == typeof(Material))
            {
                f.SetValue(c, new Material());
            }
            else if (f.FieldType == typeof(GameObject))
            {
                f.SetValue(c, Child(c, f.Name));
            }
            else if (typeof(Transform).IsAssignableFrom(f.FieldType))
            {
                Transform t = new GameObject(f.Name, f.FieldType).transform;
                t.SetParent(c.transform);
                f.SetValue(c, t);
            }
            else if (typeof(Component).IsAssignableFrom(f.FieldType))
            {
                f.SetValue(c, Child(c, f.Name).AddComponent(f.FieldType));
            }
        }
        if (setup != null)
        {
            setup(c);
        }
        g.SetActive(true);
        return c;
    }

    protected static T Node<T>(Component parent, string name, Action<T> setup = null) where T : MissionNode
    {
        return Make<T>(parent, n =>
        {
            n.nodeName = name;
            if (setup != null)
            {
                setup(n);
            }
        });
    }

    /// <summary>
    /// The in-game rule with its UI, its camera and its three vehicles, each a root object with a
    /// ParkCube; the loader's shovel is under the loader.
    /// </summary>
    protected static CarParkGameRule Rule()
    {
        return Make<CarParkGameRule>(null, r =>
        {
            r.uiCtrl = Make<InGameUICtrl>(r);
            r.followCamera = Make<FollowCamera>(r);
            r.loaderSnowClearer = Make<LoaderSnowClearer>(r.userLoader);
            foreach (RCCCarControllerV2 car in new[] { r.userCar, r.userLoader, r.userDigger })
            {
                car.transform.SetParent(null);
                Child(car, "ParkCube", typeof(Collider));
            }
        });
    }

    protected static Collider Cube(Component car)
    {
        return car.GetComponentInChildren<Collider>();
    }

    protected static void Enter(Component trigger, Collider other)
    {
        trigger.gameObject.SendMessage("OnTriggerEnter", other);
    }

    protected static void Frames(int count, float seconds = 0.1f)
    {
        for (int i = 0; i < count; i++)
        {
            Host.Step(seconds);
        }
    }
}
