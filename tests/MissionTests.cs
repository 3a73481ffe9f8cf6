/*
 * Drives mission steps through the World helpers and checks what each step leaves behind. Each
 * test builds nodes with Node, Park, Guide or Make, then starts or completes them. It feeds
 * trigger entries through Enter and advances the host clock with Frames. A node's name gains a
 * "--Running..." or "--Done" suffix, and most assertions read that suffix as the node's state. The
 * CarParkGameRule from Rule supplies the vehicles, camera and mission target list the steps touch,
 * and User exposes the coin balance that rewards change.
 */
using System.Linq;
using DarkTonic.MasterAudio;
using GameDataEditor;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

/// <summary>
/// Keeps the object handed to EnterMessage, so a test can see which vehicle a child step reports to
/// the object this sits on; the method is private and is reached by name through Unity messaging.
/// </summary>
public class EnterReceiver : MonoBehaviour
{
    public GameObject player;

    void EnterMessage(GameObject enteredBy)
    {
        player = enteredBy;
    }
}

public class MissionTests : World
{
    /// <summary>
    /// Read on every access, so it returns the data reloaded by the World constructor for the
    /// running test.
    /// </summary>
    static GDEUserDataData User { get { return Main.Sington().GetUserData(); } }

    [Fact]
    public void SequentialParentStartsItsFirstChildAndEachCompletionStartsTheNext()
    {
        // Only the parent is started; the test expects it to start A alone, and A's completion to
        // start B.
        MissionNode level = Node<MissionNode>(null, "Level", n => n.isParent = true);
        MissionNode a = Node<MissionNode>(level, "A");
        MissionNode b = Node<MissionNode>(level, "B");
        level.MissionStart();
        Assert.Equal("Level--Running...", level.name);
        Assert.True(a.isActive);
        Assert.False(b.isActive);
        a.MissionComplete();
        Assert.Equal("A--Done", a.name);
        Assert.Equal("B--Running...", b.name);
    }

    [Fact]
    public void JumpsReachTheirSiblingAndStartNothingPastTheEnds()
    {
        // Level is not a parent here, so each sibling is completed directly. The test expects B, a
        // JUMP with its default JumpTo, to start A.
        MissionNode level = Node<MissionNode>(null, "Level");
        MissionNode a = Node<MissionNode>(level, "A", n => n.jumpType = MissionNode.JumpType.BACK);
        MissionNode b = Node<MissionNode>(level, "B", n => n.jumpType = MissionNode.JumpType.JUMP);
        MissionNode c = Node<MissionNode>(level, "C", n => { n.jumpType = MissionNode.JumpType.JUMP; n.JumpTo = 3; });
        // A is BACK but first, so it starts nothing. C jumps to 3, which is past the last of three
        // siblings.
        b.MissionComplete();
        Assert.True(a.isActive);
        a.MissionComplete();
        c.MissionComplete();
        // C is the last sibling, so NEXT has nothing after it to start.
        c.jumpType = MissionNode.JumpType.NEXT;
        c.MissionComplete();
        Assert.DoesNotContain(new[] { a, b, c }, n => n.isActive);
        b.jumpType = MissionNode.JumpType.BACK;
        b.MissionComplete();
        Assert.True(a.isActive);
    }

    [Fact]
    public void ParallelParentStartsAllAndAnAutoCompleteChildCompletesItsParentFirst()
    {
        // Root is not a parent, so starting Level directly is what begins the chain.
        MissionNode root = Node<MissionNode>(null, "Root");
        MissionNode level = Node<MissionNode>(root, "Level", n => { n.isParent = true; n.isParallel = true; });
        MissionNode after = Node<MissionNode>(root, "After");
        MissionNode a = Node<MissionNode>(level, "A");
        // B completes as soon as it starts and then completes Level while A is still running.
        // Level's own completion then starts its next sibling, After.
        MissionNode b = Node<MissionNode>(level, "B", n => { n.isAutoComplete = true; n.isCompleteParent = true; });
        level.MissionStart();
        Assert.True(a.isActive);
        Assert.Equal("B--Done", b.name);
        Assert.Equal("Level--Done", level.name);
        Assert.True(after.isActive);
    }

    [Fact]
    public void JumpButtonIsReleasedAfterAStart()
    {
        MissionNode level = Node<MissionNode>(null, "Level");
        CrossPlatformInputManager.SetButtonDown("Jump");
        level.MissionStart();
        Assert.True(CrossPlatformInputManager.GetButton("Jump"));
        // Two steps of 0.1 s; the button must still read as held right after the start.
        Frames(2);
        Assert.False(CrossPlatformInputManager.GetButton("Jump"));
    }

    /// <summary>
    /// Builds a JUMP node carrying its own EasyPrefabNode with a fresh asset name. The non-default
    /// jumpType gives the saved exData a value to check.
    /// </summary>
    static MissionNode Part(Component parent, string name)
    {
        MissionNode node = Node<MissionNode>(parent, name, n => n.jumpType = MissionNode.JumpType.JUMP);
        node.gameObject.AddComponent<EasyPrefabNode>().FreashAssetName();
        return node;
    }

    [Fact]
    public void NodeLayoutIsSavedInPreOrderAndRebuiltByDepth()
    {
        // Kept has no EasyPrefabNode, so it is left out of the saved list but must survive the
        // rebuild.
        EasyPrefabNode layout = Make<EasyPrefabNode>();
        MissionNode a = Part(layout, "A");
        a.transform.localPosition = new Vector3(1, 2, 3);
        Part(a, "A1");
        Part(a, "A2");
        Part(layout, "B");
        GameObject kept = Child(layout, "Kept");
        layout.GetNowData();
        // Pre-order walk: A, then its children A1 and A2, then B. The flag is set on the first
        // node under each parent, which here is A and A1.
        Assert.Equal(new[] { "A", "A1", "A2", "B" }, layout.nodeList.Select(n => n.name));
        Assert.Equal(new[] { 0, 1, 1, 0 }, layout.nodeList.Select(n => n.depth));
        Assert.Equal(new[] { true, true, false, false }, layout.nodeList.Select(n => n.isFirsrOfChild));
        Assert.Contains(layout.nodeList[0].exData, d => d.Name == "jumpType" && d.value == "JUMP");

        // Every saved entry points at one shared prefab, so LoadAsset has something to instantiate
        // for each depth.
        MissionNode prefab = Node<MissionNode>(null, "Prefab");
        prefab.gameObject.AddComponent<EasyPrefabNode>();
        layout.nodeList.ForEach(n => n.prefab = prefab.gameObject);
        layout.LoadAsset();
        // Three children remain: Kept, now at index 0, then the rebuilt A and B.
        Assert.Equal(3, layout.transform.childCount);
        Assert.Same(kept.transform, layout.transform.GetChild(0));
        Transform rebuiltA = layout.transform.GetChild(1);
        Assert.Equal(new Vector3(1, 2, 3), rebuiltA.localPosition);
        Assert.Equal(2, rebuiltA.childCount);
        Assert.Equal(0, layout.transform.GetChild(2).childCount);
        Assert.Equal(MissionNode.JumpType.JUMP, rebuiltA.GetComponent<MissionNode>().jumpType);
        // Unity's bool conversion is false for a destroyed object, so this confirms loading
        // removed the original A.
        Assert.False(a);
        // Loads again outside play mode. The count staying at three shows the earlier rebuilt
        // nodes were replaced, not added to.
        Application.isPlaying = false;
        layout.LoadAsset();
        Assert.Equal(3, layout.transform.childCount);
    }

    [Fact]
    public void ExDataOfAStepReadsBackItsTypeAndFlagsAndLeavesUnknownValues()
    {
        // The enum value is saved by its name, and the node name is saved next to the step's own
        // fields.
        SetCarPositionNode saved = Node<SetCarPositionNode>(null, "Start", n => { n.carType = CarType.Digger; n.truckValueIsFull = true; });
        saved.GetExData();
        Assert.Contains(saved.dataList, d => d.Name == "carType" && d.value == "Digger");
        Assert.Contains(saved.dataList, d => d.Name == "nodeName" && d.value == "Start");
        SetCarPositionNode loaded = Node<SetCarPositionNode>(null, "Loaded");
        loaded.SetExData(saved.dataList);
        Assert.Equal(CarType.Digger, loaded.carType);
        Assert.True(loaded.truckValueIsFull);
        // "Tank" is treated as an unknown car type, so the earlier Digger value is expected to
        // stay.
        loaded.SetExData(new System.Collections.Generic.List<EasyPrefabsStringData> { new EasyPrefabsStringData { Name = "carType", value = "Tank" } });
        Assert.Equal(CarType.Digger, loaded.carType);
        ParkNode unload = Park(null, "Unload", n => n.unloadSand = true);
        unload.GetExData();
        ParkNode loadedPark = Park(null, "Loaded");
        loadedPark.SetExData(unload.dataList);
        Assert.True(loadedPark.unloadSand);
    }

    [Fact]
    public void StartNodePutsTheVehicleThereAndOnlyATruckStartSetsTheLoad()
    {
        CarParkGameRule rule = Rule();
        // The load starts full, so the test can see which start clears it.
        rule.truckIsFull = true;
        MissionNode level = Node<MissionNode>(null, "Level");
        SetCarPositionNode truck = Node<SetCarPositionNode>(level, "Truck");
        truck.transform.position = new Vector3(5, 0, 7);
        truck.transform.eulerAngles = new Vector3(0, 90, 0);
        SetCarPositionNode loader = Node<SetCarPositionNode>(level, "Loader", n => { n.carType = CarType.Loader; n.truckValueIsFull = true; });
        loader.transform.position = new Vector3(9, 0, 9);
        // Only Truck is started. Its completion starts Loader, which completes at once, so both
        // vehicles are placed by this one call.
        truck.MissionStart();
        Assert.Equal(new Vector3(5, 0, 7), rule.userCar.transform.position);
        Assert.Equal(new Vector3(0, 90, 0), rule.userCar.transform.eulerAngles);
        Assert.False(rule.truckIsFull);
        Assert.Equal("Truck--Done", truck.name);
        Assert.Equal("Loader--Done", loader.name);
        Assert.Equal(new Vector3(9, 0, 9), rule.userLoader.transform.position);
        // Loader asks for a full truck, yet the load stays false: only a truck start applies its
        // flag.
        Assert.False(rule.truckIsFull);
    }

    static GuidePointNode Guide(Component parent)
    {
        // The reward effect is created under an inactive root, so the later lookup for "Effect"
        // depends on the reward bringing it out active.
        GameObject effects = Child(null, "Effects");
        effects.SetActive(false);
        return Node<GuidePointNode>(parent, "Guide", n => n.gameObject.AddComponent<GuideNodeReward>().eatEffect = Child(effects.transform, "Effect"));
    }

    [Fact]
    public void GuidePointCompletesOnceWhenTheParkCubeEnters()
    {
        CarParkGameRule rule = Rule();
        // Free mode pays the 100-coin checkpoint reward; in level mode the balance stays at 1000.
        ModeInfo.GetSington().freeMode = true;
        MissionNode level = Node<MissionNode>(null, "Level");
        EnterReceiver receiver = level.gameObject.AddComponent<EnterReceiver>();
        GuidePointNode guide = Guide(level);
        Assert.False(guide.view.activeSelf);
        guide.MissionStart();
        // Starting twice must still add only one main target.
        guide.MissionStart();
        Assert.True(guide.view.activeSelf);
        Assert.Single(rule.ingameMission.mainTarget);
        Enter(guide, Cube(rule.userCar));
        // A second entry after completion must not replay the sound, pay again or resend the
        // message.
        Enter(guide, Cube(rule.userCar));
        Assert.Equal("Guide--Done", guide.name);
        Assert.False(guide.view.activeSelf);
        Assert.Empty(rule.ingameMission.mainTarget);
        Assert.NotNull(GameObject.Find("Effect"));
        Assert.Equal(new[] { "Checkpoint" }, MasterAudio.played);
        // The level object above the guide receives the entering vehicle.
        Assert.Same(rule.userCar.gameObject, receiver.player);
        Assert.Equal(1100, User.money);
    }

    [Fact]
    public void OnlyInFreeModeACheckpointRecordsTheRestartPoint()
    {
        CarParkGameRule rule = Rule();
        GuidePointNode guide = Guide(Node<MissionNode>(null, "Level"));
        rule.userCar.transform.position = new Vector3(3, 0, 4);
        guide.MissionStart();
        Enter(guide, Cube(rule.userCar));
        Assert.Equal(1000, User.money);
        ModeInfo.GetSington().freeMode = true;
        GuidePointNode freeGuide = Guide(Node<MissionNode>(null, "Free"));
        rule.userCar.transform.position = new Vector3(5, 0, 6);
        freeGuide.MissionStart();
        Enter(freeGuide, Cube(rule.userCar));
        // Moves the car away so that SaveMe's return to the recorded point can be seen.
        rule.userCar.transform.position = new Vector3(9, 9, 9);
        rule.SaveMe();
        Assert.Equal(new Vector3(5, 0, 6), rule.userCar.transform.position);
    }

    static ParkNode Park(Component parent, string name, System.Action<ParkNode> setup = null)
    {
        // ParkArea is a game type, so Make's field filling skips it. The area is made here before
        // setup, so setup can change other fields.
        return Node<ParkNode>(parent, name, n =>
        {
            n.parkArea = Make<ParkArea>(n);
            if (setup != null)
            {
                setup(n);
            }
        });
    }

    [Fact]
    public void ParkNodeCompletesWhenTheTruckParksAndPutsTheCameraBack()
    {
        CarParkGameRule rule = Rule();
        // Registered with the follow camera so the test can see the park's completion turn it off.
        GameObject unloadCamera = Child(rule.followCamera, "UnLoadObject");
        rule.followCamera.cameras.Add(unloadCamera);
        ParkNode park = Park(Node<MissionNode>(null, "Level"), "Park");
        Assert.False(park.parkArea.gameObject.activeSelf);
        park.MissionStart();
        Assert.Same(park, rule.nowParkNode);
        Assert.Contains(park.transform, rule.ingameMission.mainTarget);
        // One frame after starting, the node must still be waiting for the truck.
        Frames(1);
        Assert.True(park.isActive);
        Enter(park.parkArea, Cube(rule.userCar));
        Frames(1);
        Assert.Equal("Park--Done", park.name);
        Assert.Empty(rule.ingameMission.mainTarget);
        Assert.False(park.parkArea.gameObject.activeSelf);
        Assert.False(unloadCamera.activeSelf);
    }

    [Fact]
    public void LoaderParkSwitchesToTheLoaderAndUnloadParkWaitsForTheTruckToEmpty()
    {
        CarParkGameRule rule = Rule();
        User.nowlevel = 3;
        MissionNode level = Node<MissionNode>(null, "Level");
        // With nowlevel at 3, the unload tip object is expected to be named "LevelTip3_1".
        ParkNode loader = Park(level, "Loader", n => n.carType = CarType.Loader);
        ParkNode unload = Park(level, "Unload", n => n.unloadSand = true);
        loader.MissionStart();
        Enter(loader.parkArea, Cube(rule.userLoader));
        Frames(1);
        Assert.Equal("Loader--Done", loader.name);
        Assert.True(rule.userLoader.canControl);
        Assert.False(rule.userCar.canControl);
        Assert.Same(rule.userLoader.transform, rule.followCamera.target);

        rule.truckIsFull = true;
        unload.MissionStart();
        Enter(unload.parkArea, Cube(rule.userCar));
        // Unload waits for the load to empty: the step is still active after 1.0 s and done by 2.3
        // s, with truckIsFull cleared.
        Frames(10);
        Assert.True(unload.isActive);
        Assert.NotNull(GameObject.Find("LevelTip3_1"));
        Frames(13);
        Assert.Equal("Unload--Done", unload.name);
        Assert.False(rule.truckIsFull);
        Assert.True(rule.userCar.canControl);
    }

    [Fact]
    public void ChangeVehicleSwitchesOneSecondAfterStart()
    {
        CarParkGameRule rule = Rule();
        rule.uiCtrl.crankControl.SetActive(true);
        ChangeVehicle change = Node<ChangeVehicle>(Node<MissionNode>(null, "Level"), "Change", n => n.carType = CarType.Digger);
        change.MissionStart();
        // The step is still active at 0.5 s and has switched by 1.1 s, handing control and the
        // camera to the digger.
        Frames(5);
        Assert.True(change.isActive);
        Frames(6);
        Assert.Equal("Change--Done", change.name);
        Assert.True(rule.userDigger.canControl);
        Assert.False(rule.userCar.canControl);
        Assert.Same(rule.userDigger.transform, rule.followCamera.target);
        Assert.False(rule.uiCtrl.crankControl.activeSelf);
    }

    [Fact]
    public void StoneStepIsCountedAtInitAndCompletesWhenItsTriggerIsHit()
    {
        CarParkGameRule rule = Rule();
        // The stone trigger exists because Make filled the empty GameObject field. The count rises
        // when the step wakes, before any start.
        GetStoneArea stone = Node<GetStoneArea>(Node<MissionNode>(null, "Level"), "Stone", n => n.stoneTrigger.AddComponent<Stonetrigger>());
        Assert.Equal(1, rule.ingameMission.nowstoneMissionNumber);
        Assert.False(stone.stoneTrigger.activeSelf);
        stone.MissionStart();
        Enter(stone.stoneTrigger.GetComponent<Stonetrigger>(), Cube(rule.userCar));
        Assert.Equal(1, rule.ingameMission.allStoneMissionNumber);
        Assert.Equal("Stone--Done", stone.name);
        Assert.False(stone.stoneTrigger.activeSelf);
        Assert.Empty(rule.ingameMission.mainTarget);
    }

    [Fact]
    public void UnLoadSandCompletesWhenTheTruckIsEmpty()
    {
        CarParkGameRule rule = Rule();
        rule.truckIsFull = true;
        UnLoadSand unload = Node<UnLoadSand>(Node<MissionNode>(null, "Level"), "Unload");
        unload.MissionStart();
        // Same timing as the unload park: still running at 1.0 s, done by 2.3 s.
        Frames(10);
        Assert.True(unload.isActive);
        Frames(13);
        Assert.Equal("Unload--Done", unload.name);
        Assert.False(rule.truckIsFull);
    }

    [Fact]
    public void RecordPositionKeepsTheRestartPointOnlyForLayersInItsMask()
    {
        CarParkGameRule rule = Rule();
        Collider cube = Cube(rule.userCar);
        // Layer 1 matches the recorder's default mask but not the Water-only mask.
        cube.gameObject.layer = 1;
        RecordPosition anyLayer = Make<RecordPosition>();
        anyLayer.transform.position = new Vector3(7, 7, 7);
        RecordPosition otherLayer = Make<RecordPosition>(null, r => r.triggerLayer = LayerMask.GetMask("Water"));
        otherLayer.transform.position = new Vector3(1, 2, 3);
        Enter(anyLayer, cube);
        // The Water-only recorder ignores this entry, so the point saved at (7,7,7) is kept.
        Enter(otherLayer, cube);
        rule.SaveMe();
        Assert.Equal(new Vector3(7, 7, 7), rule.userCar.transform.position);
    }

    [Fact]
    public void WaterSplashPlaysWhileInWater()
    {
        WaterTrigger trigger = Make<WaterTrigger>();
        GameObject pond = Child(null, "Pond", typeof(Collider));
        pond.tag = "Water";
        // Only the Water tag is set, so the trigger must recognise the pond by its tag.
        Enter(trigger, pond.GetComponent<Collider>());
        Assert.True(trigger.waterWave.isPlaying);
        Assert.True(trigger.isInWater);
        trigger.gameObject.SendMessage("OnTriggerExit", pond.GetComponent<Collider>());
        Assert.False(trigger.waterWave.isPlaying);
        Assert.False(trigger.isInWater);
    }
}
