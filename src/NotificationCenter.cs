/*
 * A single shared center maps each notification name to the components that observe it. Posting a
 * name first drops observers destroyed since, then sends the name as a message, with the sender as
 * the value, to each observer's GameObject, so every component there with that method is called.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Posting a name sends that message to every live observer of it.
/// </summary>
public class NotificationCenter
{
    private static NotificationCenter defaultCenter = new NotificationCenter();
    private Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public static NotificationCenter DefaultCenter
    {
        get { return defaultCenter; }
    }

    public void AddObserver(Component observer, string name)
    {
        if (!observers.ContainsKey(name))
        {
            observers[name] = new List<Component>();
        }
        // An observer added twice gets each post twice.
        observers[name].Add(observer);
    }

    public void PostNotification(Component sender, string name)
    {
        if (!observers.ContainsKey(name))
        {
            return;
        }
        observers[name].RemoveAll(o => o == null);
        foreach (Component observer in observers[name].ToArray())
        {
            observer.gameObject.SendMessage(name, sender, SendMessageOptions.DontRequireReceiver);
        }
    }
}
