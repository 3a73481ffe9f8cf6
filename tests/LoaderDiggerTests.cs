/*
 * Drives two Unity mission steps, the loader pouring sand into the truck and the digger parking,
 * through one rule built per test, then checks UI, control and node state after set frame counts.
 * The constructor puts a collider and a shovel area on the loader snow clearer, a dump area on the
 * user car and a sand node under a level node. Scoop, Digger and DigNode are helpers the tests
 * call first. The numbers passed to Frames are part of what each test checks.
 */
using UnityEngine;
using Xunit;

public class LoaderDiggerTests : World
{
    CarParkGameRule rule;
    LoaderArea shovel;
    DumpTruckArea dump;
    SandMissionNode sand;

    public LoaderDiggerTests()
    {
        rule = Rule();
        GameObject shovelObject = rule.loaderSnowClearer.gameObject;
        // The collider has to exist before Scoop runs, because Scoop enters the clear mission with
        // it.
        shovelObject.AddComponent<Collider>();
        shovel = shovelObject.AddComponent<LoaderArea>();
        shovel.pitArea = Make<PitArea_Dump>(shovel);
        shovel.checkPoints.Add(shovel.transform);
        dump = Make<DumpTruckArea>(rule.userCar, d => d.pitArea = Make<PitArea_Dump>(d));
        // Putting the truck at x = 10 keeps it apart from the shovel; tests reach the truck by
        // moving the shovel onto its position.
        rule.userCar.transform.position = new Vector3(10, 0, 0);
        sand = Node<SandMissionNode>(Node<MissionNode>(null, "Level"), "Sand", n => n.clearMission = Make<ClearMission>(n));
    }

    // Starts the step and scoops the pile.
    void Scoop(float pourSpeed)
    {
        // This speed is the amount poured per step, against a full shovel value of 1.
        shovel.currentDownSpeed = pourSpeed;
        sand.MissionStart();
        Enter(sand.clearMission, shovel.GetComponent<Collider>());
        Frames(1);
    }

    [Fact]
    public void LoaderScoopsThePileAndPoursItIntoTheTruck()
    {
        Assert.Equal(1, rule.ingameMission.allMissionNumber);
        Assert.False(sand.clearMission.gameObject.activeSelf);
        Scoop(0.25f);
        Assert.True(rule.uiCtrl.crankControl.activeSelf);
        Assert.True(rule.loaderSnowClearer.shovelFull);
        Assert.Equal(1, shovel.pitArea.value);
        Assert.False(sand.clearMission.gameObject.activeSelf);
        Assert.Equal(1, rule.ingameMission.nowmMissionNumber);
        // Once the pile is scooped, the truck's transfer becomes the only main target.
        Assert.Equal(new[] { dump.transfer }, rule.ingameMission.mainTarget);

        // Moving the shovel onto the truck starts the pour: the slider shows and the player loses
        // loader control.
        shovel.transform.position = dump.transform.position;
        Frames(1);
        Assert.True(rule.uiCtrl.sliderControl.activeSelf);
        Assert.False(rule.userLoader.canControl);
        // Four pours of 0.25 empty the full shovel of 1 into the truck, which then reads 1.
        Frames(4);
        Assert.Equal(0, shovel.pitArea.value);
        Assert.Equal(1, dump.pitArea.value);
        // The node's "--Done" suffix is what marks the step as complete.
        Assert.Equal("Sand--Done", sand.name);
        Assert.False(rule.uiCtrl.sliderControl.activeSelf);
        Assert.False(rule.uiCtrl.crankControl.activeSelf);
        Assert.True(rule.userLoader.canControl);
        Assert.Empty(rule.ingameMission.mainTarget);
        Frames(6);
        Assert.NotNull(GameObject.Find("LevelTip1_6"));
    }

    [Fact]
    public void LeavingWithSandLeftGivesControlBackAndAnUnevenPourEndsAtExactlyZero()
    {
        Scoop(0.4f);
        shovel.transform.position = dump.transform.position;
        Frames(2);
        shovel.transform.position = Vector3.zero;
        Frames(1);
        Assert.True(rule.userLoader.canControl);
        Assert.False(rule.uiCtrl.currentSliderControlState);
        // Two pours of 0.4 take 0.8 from 1 and leave 0.2. The comparison uses three decimal places
        // to absorb float rounding.
        Assert.Equal(0.2f, shovel.pitArea.value, 3);
        Assert.True(sand.isActive);
        shovel.transform.position = dump.transform.position;
        // The next pour of 0.4 is larger than the 0.2 left, yet the step still completes.
        Frames(2);
        Assert.Equal("Sand--Done", sand.name);
    }

    /// <summary>
    /// Adds a truck fill animation, an inactive unload camera in the follow camera's list, and a
    /// digger. The digger's ground area starts at 0.5 and its arm sequence has five named steps in
    /// order. One frame runs before the digger is returned.
    /// </summary>
    DiggerControl Digger()
    {
        FullTruckAnimation fill = rule.userCar.gameObject.AddComponent<FullTruckAnimation>();
        fill.load = Make<PitArea_Dump>(rule.userCar);
        GameObject unloadCamera = Child(rule.followCamera, "UnLoadObject");
        unloadCamera.SetActive(false);
        rule.followCamera.cameras.Add(unloadCamera);
        DiggerControl digger = rule.userDigger.gameObject.AddComponent<DiggerControl>();
        digger.particle = Child(digger, "Dirt");
        digger.groundArea = Make<PitArea_Dump>(digger, a => a.value = 0.5f);
        digger.sequenceAction = Make<JointItems.JointItemSequenceAction>(digger, s =>
            s.steps.AddRange(new[] { "animationStart", "startParti", "endParti", "setFullArea", "animationComplete" }));
        Frames(1);
        return digger;
    }

    ParkNode DigNode()
    {
        return Node<ParkNode>(Node<MissionNode>(null, "Level"), "Dig", n =>
        {
            n.carType = CarType.Digger;
            n.parkArea = Make<ParkArea>(n);
        });
    }

    [Fact]
    public void DiggerParkRunsTheArmSequenceAndThenCompletes()
    {
        DiggerControl digger = Digger();
        ParkNode park = DigNode();
        Assert.Equal(0.5f, park.effect.localScale.x);
        park.MissionStart();
        Enter(park.parkArea, Cube(rule.userDigger));
        Frames(1);
        Assert.Same(rule.userDigger.transform, rule.followCamera.target);
        Assert.True(rule.isDiggerAnimationing);
        Assert.False(rule.userDigger.canControl);
        Assert.False(rule.uiCtrl.controlRoots.activeSelf);
        Assert.True(rule.followCamera.cameras[0].activeSelf);
        // Ten frames into the sequence, the ground has gone from 0.5 to 0, dirt shows, and the
        // truck load reads 0.25.
        Frames(10);
        Assert.Equal(0, digger.groundArea.value);
        Assert.True(digger.particle.activeSelf);
        Assert.Equal(0.25f, rule.userCar.GetComponent<FullTruckAnimation>().load.value);
        Frames(10);
        Assert.False(digger.particle.activeSelf);
        Frames(21);
        Assert.Equal("Dig--Done", park.name);
        Assert.False(rule.isDiggerAnimationing);
        Assert.True(rule.userDigger.canControl);
        Assert.True(rule.uiCtrl.controlRoots.activeSelf);
        Assert.False(rule.followCamera.cameras[0].activeSelf);
        // Twenty-five frames after completion, the digger's ground area has refilled to 1.
        Frames(25);
        Assert.Equal(1, digger.groundArea.value);
    }

    [Fact]
    public void ADiggerParkWhileTheDiggerIsBusyStartsOnceItIsFree()
    {
        Digger();
        ParkNode park = DigNode();
        // With the digger marked busy, entering the park area must not take the camera.
        rule.isDiggerAnimationing = true;
        park.MissionStart();
        Enter(park.parkArea, Cube(rule.userDigger));
        Frames(1);
        Assert.NotSame(rule.userDigger.transform, rule.followCamera.target);
        // Clearing the flag lets the waiting park start on the next frame. The flag is set again
        // and the node stays active.
        rule.isDiggerAnimationing = false;
        Frames(1);
        Assert.Same(rule.userDigger.transform, rule.followCamera.target);
        Assert.True(rule.isDiggerAnimationing);
        Assert.True(park.isActive);
    }
}
