using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static scene: tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's level through the stand-in's frame loop and typed input, as a player does.</summary>
public class LevelTests
{
    readonly Level level = new Level();

    Vector3 PlayerPosition => level.player.transform.position;

    IEnumerable<string> Items => level.inventory.collectables.Select(c => c.type + " " + c.count);

    string Form => level.wheel.activeForm.animalForm.formName;

    static GameObject Child(GameObject parent, int index) => parent.transform.GetChild(index).gameObject;

    static bool Parameter(GameObject obj, string name) => obj.GetComponent<Animator>().parameters.GetValueOrDefault(name);

    static string Shown(GameObject parent) =>
        string.Join(",", Enumerable.Range(0, parent.transform.childCount).Select(i => Child(parent, i)).Where(o => o.activeSelf).Select(o => o.name));

    void Teleport(float x, float y)
    {
        level.player.transform.position = new Vector3(x, y, 0);
        level.Play("1");
    }

    void Play(string line, int times)
    {
        for (int i = 0; i < times; i++) level.Play(line);
    }

    /// <summary>Walks into the hippie's trigger and reads the four lines: the third grants the Bear.</summary>
    void MeetHippie()
    {
        Teleport(0, 0);
        level.Play("60 d");
        Play("return", 4);
    }

    void BecomeBear()
    {
        MeetHippie();
        level.Play("click 2");
        level.Play("15");
    }

    [Fact]
    public void Walk_AcceleratesFlipsFacingRunsAndStops()
    {
        var human = Child(level.player, 1);
        level.Play("5 a");
        float x = PlayerPosition.x;
        level.Play("a");
        Assert.Equal(-0.029, PlayerPosition.x - x, 3);
        level.Play("50 a");
        x = PlayerPosition.x;
        level.Play("a");
        Assert.Equal(-0.06, PlayerPosition.x - x, 3);
        Assert.Equal(-1, level.player.transform.localScale.x);
        Assert.True(Parameter(human, "Running"));
        level.Play("11");
        x = PlayerPosition.x;
        level.Play("5");
        Assert.Equal(x, PlayerPosition.x);
        Assert.False(Parameter(human, "Running"));
    }

    [Fact]
    public void Movement_BrakesOnTheOppositeKeyBeforeTurningAndCapsDiagonalSpeed()
    {
        level.Play("50 a");
        float x = PlayerPosition.x;
        level.Play("d");
        Assert.Equal(-0.054, PlayerPosition.x - x, 3);
        Assert.Equal(-1, level.player.transform.localScale.x);
        level.Play("20 d");
        Assert.Equal(1, level.player.transform.localScale.x);
        level.Play("50 wd");
        var position = PlayerPosition;
        level.Play("wd");
        Assert.Equal(0.06, Vector3.Distance(position, PlayerPosition), 3);
    }

    [Fact]
    public void Movement_EventsSeatThePlayerOnTheBoatAndLetHimOff()
    {
        Teleport(-4, -3.8f);
        level.Play("return");
        Assert.Same(level.boat.transform, level.player.transform.parent);
        Assert.Equal(level.boat.transform.position, PlayerPosition);
        level.Play("return");
        level.Play("150");
        Assert.Equal("left: Land ho!", level.Dialogue);
        level.Play("return");
        var landed = PlayerPosition;
        level.Play("50");
        Assert.Null(level.player.transform.parent);
        Assert.Equal(landed, PlayerPosition);
        Assert.NotEqual(landed, level.boat.transform.position);
    }

    [Fact]
    public void Camera_StaysWithinMoveSpaceThenIsPulledAfterThePlayer()
    {
        level.Play("20 d");
        Assert.Equal(new Vector3(0, 0, -10), level.camera.transform.position);
        Teleport(5, -1);
        var camera = level.camera.transform.position;
        Assert.InRange(camera.x, 0.1, 4.9);
        Assert.Equal(-10, camera.z);
        level.Play("100");
        Assert.InRange(Vector2.Distance(level.camera.transform.position, PlayerPosition), 2, 2.5);
    }

    [Fact]
    public void Forms_AGrantedFormGetsAButtonAndAClickSwitchesBehindThePoof()
    {
        MeetHippie();
        var bear = Child(level.player, 2);
        Assert.False(bear.activeSelf);
        Assert.Same(level.human.dialogueSprite, Child(level.panel, 1).GetComponent<Image>().sprite);
        Assert.Same(level.bear.dialogueSprite, Child(level.panel, 2).GetComponent<Image>().sprite);
        level.Play("click 2");
        Assert.True(Parameter(Child(level.player, 0), "Poof"));
        level.Play("15");
        Assert.Equal("Bear", Form);
        Assert.True(bear.activeSelf);
        Assert.False(Child(level.player, 1).activeSelf);
        level.Play("5 s");
        Assert.True(Parameter(Child(bear, 0), "Running"));
    }

    [Fact]
    public void Forms_ASwitchIsRefusedInWaterAndWhileOneRunsAndWaitsForThePoof()
    {
        MeetHippie();
        level.wheel.inWater = true;
        level.Play("click 2");
        level.Play("15");
        Assert.Equal("Human", Form);
        Assert.False(Parameter(Child(level.player, 0), "Poof"));
        level.wheel.inWater = false;
        level.Play("click 2");
        level.Play("5");
        Assert.Equal("Human", Form);
        level.Play("click 1");
        level.Play("15");
        Assert.Equal("Bear", Form);
    }

    [Fact]
    public void Interact_GlowsInRangeAndUsesTheObjectInRange()
    {
        level.Play("interact");
        Assert.Equal("none", level.Dialogue);
        var glow = Child(level.boulder, 0);
        Teleport(2.5f, -1.8f);
        Assert.True(glow.activeSelf);
        level.Play("interact");
        Assert.Equal("left: I need an axe for this.", level.Dialogue);
        level.Play("return");
        Teleport(2.5f, 1);
        Assert.False(glow.activeSelf);
    }

    [Fact]
    public void Interact_UsesTheNearestOfTwo()
    {
        Teleport(1.2f, -3);
        Assert.True(Child(level.tree, 2).activeSelf && Child(level.boulder, 0).activeSelf);
        level.Play("interact");
        Assert.Equal("left: This tree is too strong for me.", level.Dialogue);
        level.Play("return");
        Teleport(1.3f, -3);
        level.Play("interact");
        Assert.Equal("left: I need an axe for this.", level.Dialogue);
    }

    [Fact]
    public void Tree_FallsForTheBearThenRunsItsEventAndDialogue()
    {
        BecomeBear();
        Teleport(0, -1.8f);
        level.Play("interact");
        level.Play("110");
        var tree = level.tree.transform;
        Assert.Equal(1, tree.localScale.y, 0.01);
        Assert.Equal(1, tree.localScale.z);
        Assert.Equal(Quaternion.Euler(0, 0, 90).z, tree.localRotation.z, 0.01);
        Assert.False(level.bridge.activeSelf);
        level.Play("100");
        Assert.True(level.bridge.activeSelf);
        Assert.Equal("left: Timber! A bridge over the river.", level.Dialogue);
    }

    [Fact]
    public void Tree_AWrongFormOnlyTalksAndASecondPressDoesNotRestart()
    {
        Teleport(0, -1.8f);
        level.Play("interact");
        Assert.Equal("left: This tree is too strong for me.", level.Dialogue);
        level.Play("return");
        level.Play("250");
        Assert.Equal(new Quaternion(0, 0, 0, 1), level.tree.transform.localRotation);
        Assert.False(level.bridge.activeSelf);
        BecomeBear();
        Teleport(0, -1.8f);
        level.Play("interact");
        level.Play("50");
        float height = level.tree.transform.localScale.y;
        level.Play("interact");
        level.Play("2");
        Assert.True(level.tree.transform.localScale.y > height);
    }

    [Fact]
    public void Obstacle_IsClearedByTheHumanWithTheAxeWhichIsKept()
    {
        level.Play("40 w");
        Teleport(2.5f, -1.8f);
        level.Play("interact");
        Assert.Equal("left: Chopped to pieces!", level.Dialogue);
        level.Play("return");
        Assert.DoesNotContain(level.boulder, Engine.objects);
        Assert.True(level.inventory.containsCollectable(Collectable.collectableType.axe));
    }

    [Fact]
    public void Obstacle_ChecksTheAxeBeforeTheForm()
    {
        BecomeBear();
        Teleport(2.5f, -1.8f);
        level.Play("interact");
        Assert.Equal("left: I need an axe for this.", level.Dialogue);
        level.Play("return");
        Teleport(0, 2);
        Teleport(2.5f, -1.8f);
        level.Play("interact");
        Assert.Equal("left: Paws can't hold an axe.", level.Dialogue);
        level.Play("return");
        Assert.Contains(level.boulder, Engine.objects);
    }

    [Fact]
    public void Inventory_MergesPickupsOfOneType()
    {
        level.Play("60 a");
        Teleport(0, 2);
        Assert.Equal(new[] { "planks 5", "axe 1" }, Items);
        Assert.DoesNotContain(Engine.objects, o => o.name.StartsWith("Planks"));
    }

    [Fact]
    public void Inventory_RemovesPartOfACountOrTheWholeEntry()
    {
        Teleport(0, 2);
        Teleport(0, 0);
        level.Play("60 a");
        level.inventory.RemoveCollectable(Collectable.collectableType.planks, 2);
        Assert.Equal(new[] { "axe 1", "planks 3" }, Items);
        level.inventory.RemoveCollectable(Collectable.collectableType.planks, 3);
        Assert.Equal(new[] { "axe 1" }, Items);
        Assert.False(level.inventory.containsCollectable(Collectable.collectableType.planks));
    }

    [Fact]
    public void Dialogue_PausesShowsEachSideRunsLineEventsAndEnds()
    {
        level.Play("60 d");
        Assert.Equal("right: Hey, you look like you need a change.", level.Dialogue);
        Assert.True(level.background.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.False(Parameter(Child(level.player, 1), "Running"));
        float x = PlayerPosition.x;
        level.Play("return");
        Assert.Equal("left: A change?", level.Dialogue);
        Assert.Same(level.human.dialogueSprite, Child(level.leftBox, 0).GetComponent<Image>().sprite);
        level.Play("return");
        Assert.Single(level.OwnedForms);
        level.Play("return");
        Assert.Equal(2, level.OwnedForms.Count);
        level.Play("return");
        Assert.Equal("none", level.Dialogue);
        Assert.False(level.background.activeSelf);
        Assert.Equal(1, Time.timeScale);
        level.Play("5");
        Assert.Equal(x, PlayerPosition.x);

        int runs = 0;
        var line = new MonologText { text = "Once", isPlayer = true, onMonologue = new UnityEvent() };
        line.onMonologue.AddListener(() => runs++);
        MonologueSystem.AddMonologue(new Monologue { monologue = new[] { line } });
        level.Play("1");
        level.Play("return");
        Assert.Equal(1, runs);
    }

    [Fact]
    public void Trigger_StartsTheFormsMonologueAndIsRemovedOnceItCloses()
    {
        level.Play("60 d");
        Assert.StartsWith("right: Hey", level.Dialogue);
        Play("return", 3);
        Assert.Contains(level.talk, Engine.objects);
        level.Play("return");
        Assert.DoesNotContain(level.talk, Engine.objects);
    }

    [Fact]
    public void Trigger_IgnoresTriggerCollidersFallsBackToTheDefaultAndDestroysItself()
    {
        var body = level.player.GetComponent<Collider2D>();
        body.isTrigger = true;
        Teleport(0, -4.5f);
        Assert.Equal("none", level.Dialogue);
        Teleport(0, -1);
        body.isTrigger = false;
        Teleport(0, -4.5f);
        Assert.Equal("left: Too deep! Back to the start.", level.Dialogue);
        level.Play("return");
        Assert.Equal(new Vector3(-15, -10, 0), PlayerPosition);
        Assert.Contains(level.riverBank, Engine.objects);
        BecomeBear();
        Teleport(0, -4.5f);
        Assert.Equal("left: Bears can swim.", level.Dialogue);
        level.Play("return");
        Assert.DoesNotContain(level.riverBank, Engine.objects);
    }

    [Fact]
    public void Barrier_LetsOnlyItsFormThrough()
    {
        var barrier = level.barrier.GetComponent<Collider2D>();
        BecomeBear();
        Assert.False(barrier.enabled);
        level.Play("click 1");
        level.Play("15");
        Assert.True(barrier.enabled);
    }

    [Fact]
    public void Hippie_WalksToWhereTheTargetWasAndStops()
    {
        var target = level.npcTarget.transform.position;
        MeetHippie();
        level.npcTarget.transform.position = new Vector3(-5, -5, 0);
        level.Play("300");
        var position = level.hippie.transform.position;
        Assert.InRange(Vector3.Distance(target, position), 0, 0.1);
        level.Play("10");
        Assert.Equal(position, level.hippie.transform.position);
    }

    [Fact]
    public void Hippie_PoofsWhenItGrantsTheBear()
    {
        Assert.False(Parameter(level.hippie, "Poof"));
        MeetHippie();
        Assert.True(Parameter(level.hippie, "Poof"));
    }

    [Fact]
    public void EndButton_QuitsTheGame()
    {
        level.Play("quit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void Sorting_FollowsTheHeightOfTheTrackedObject()
    {
        level.Play("20 w");
        Assert.Equal(-Mathf.RoundToInt(PlayerPosition.y * 100), level.player.GetComponent<SortingGroup>().sortingOrder);
        MeetHippie();
        level.Play("300");
        Assert.Equal(-Mathf.RoundToInt(level.hippie.transform.position.y * 100), level.hippie.GetComponent<SpriteRenderer>().sortingOrder);
        Assert.InRange(level.hippie.GetComponent<SpriteRenderer>().sortingOrder, -301, -250);
    }

    [Fact]
    public void Bird_FlapsEachWingAQuarterSecond()
    {
        level.Play("13");
        Assert.Equal("Wing2", Shown(level.bird));
        level.Play("13");
        Assert.Equal("Wing1", Shown(level.bird));
    }

    [Fact]
    public void Fish_ShowsEachPartInTurnWithinASecond()
    {
        level.Play("5");
        Assert.Equal("Part3", Shown(level.fish));
        level.Play("10");
        Assert.Equal("Part2", Shown(level.fish));
        level.Play("5");
        Assert.Equal("Part1", Shown(level.fish));
    }
}
