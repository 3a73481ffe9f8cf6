// The start. It plays the engine's part only: it builds in code what the in-game scene holds and
// one mission tree, starts the root step, drives the truck's ParkCube into each trigger, steps the
// frames and prints each step's name as it changes.
using System;
using System.Linq;
using UnityEngine;

static class Program
{
    /// <summary>
    /// Makes a named object under parent and adds the given components in order; under an inactive
    /// parent, as in Main, their Awake waits until the parent is activated.
    /// </summary>
    static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent.transform);
        foreach (Type t in components)
        {
            g.AddComponent(t);
        }
        return g;
    }

    /// <summary>
    /// A vehicle is its controller plus a child named ParkCube that holds the Collider, the name
    /// that ParkArea and Stonetrigger test for.
    /// </summary>
    static RCCCarControllerV2 Vehicle(GameObject scene, string name)
    {
        GameObject car = Child(scene, name, typeof(RCCCarControllerV2));
        Child(car, "ParkCube", typeof(Collider));
        return car.GetComponent<RCCCarControllerV2>();
    }

    /// <summary>
    /// The name goes on both the object and nodeName; the position is set after parenting, so it is
    /// the world position.
    /// </summary>
    static T Node<T>(GameObject parent, string name, Vector3 position) where T : MissionNode
    {
        T node = Child(parent, name, typeof(T)).GetComponent<T>();
        node.nodeName = name;
        node.transform.position = position;
        return node;
    }

    static void Main()
    {
        // Built inactive, so that every part wakes with its references set, as in a loaded scene.
        var scene = new GameObject("InGame");
        scene.SetActive(false);
        CarParkGameRule rule = Child(scene, "GameRule", typeof(CarParkGameRule)).GetComponent<CarParkGameRule>();
        // All of the rule's references are set before the scene wakes, because its Awake copies
        // userCar into the private nowCar.
        rule.userCar = Vehicle(scene, "Truck");
        rule.userLoader = Vehicle(scene, "Loader");
        rule.userDigger = Vehicle(scene, "Digger");
        rule.uiCtrl = Child(scene, "InGameUI", typeof(InGameUICtrl)).GetComponent<InGameUICtrl>();
        rule.uiCtrl.controlRoots = Child(rule.uiCtrl.gameObject, "ControlRoots");
        rule.uiCtrl.crankControl = Child(rule.uiCtrl.gameObject, "Crank");
        rule.uiCtrl.sliderControl = Child(rule.uiCtrl.gameObject, "Slider");
        rule.followCamera = Child(scene, "FollowCamera", typeof(FollowCamera)).GetComponent<FollowCamera>();

        MissionNode level = Node<MissionNode>(scene, "Level", Vector3.zero);
        level.isParent = true;
        SetCarPositionNode start = Node<SetCarPositionNode>(level.gameObject, "Start", new Vector3(0, 0, 10));
        start.carType = CarType.Truck;
        start.view = Child(start.gameObject, "View");
        GuidePointNode guide = Node<GuidePointNode>(level.gameObject, "GuidePoint", new Vector3(0, 0, 60));
        guide.view = Child(guide.gameObject, "View");
        ParkNode park = Node<ParkNode>(level.gameObject, "Park", new Vector3(20, 0, 120));
        park.parkArea = Child(park.gameObject, "ParkArea", typeof(ParkArea)).GetComponent<ParkArea>();
        park.isCompleteParent = true;
        // Waking runs depth-first in creation order, so the rule's Awake sets
        // CarParkGameRule.single before any mission node wakes.
        scene.SetActive(true);

        // Depth-first, this gives Level, Start, GuidePoint and Park; a node made later is never
        // printed.
        MissionNode[] steps = scene.GetComponentsInChildren<MissionNode>();
        string[] shown = steps.Select(s => s.name).ToArray();
        // Prints only the object names that changed since the last call, so a frame with no change
        // prints nothing.
        Action print = () =>
        {
            for (int i = 0; i < steps.Length; i++)
            {
                if (steps[i].name != shown[i])
                {
                    shown[i] = steps[i].name;
                    Console.WriteLine(shown[i]);
                }
            }
        };

        level.MissionStart();
        print();
        // The truck itself has no Collider, so the depth-first search finds the one on ParkCube.
        Collider parkCube = rule.userCar.GetComponentInChildren<Collider>();
        foreach (Component trigger in new Component[] { guide, park.parkArea })
        {
            rule.userCar.transform.position = trigger.transform.position;
            // Stands in for physics: every component on the trigger's object that has
            // OnTriggerEnter(Collider) gets the ParkCube, first for the guide and then for the
            // park area.
            trigger.gameObject.SendMessage("OnTriggerEnter", parkCube);
            // Ten frames of 0.1 s make one second, so a delayed call due within that second fires
            // before the next trigger; while the time scale is 0, scaled time does not move.
            for (int frame = 0; frame < 10; frame++)
            {
                Host.Step(0.1f);
                print();
            }
        }
    }
}
