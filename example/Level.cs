// The level, built from the scripts in src/ as the engine builds a scene: objects, components and the
// fields that the scene fills. Play runs frames of the stand-in engine from a line of typed input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class Level
{
    public const float FrameStep = 0.02f;

    // Made before Engine.Reset empties the scene, so that the prefabs stay assets outside it.
    public readonly AnimalForm human = Form("Human"), bear = Form("Bear");
    public readonly GameObject player, camera, panel, background, leftBox, rightBox, endButton, hippie, npcTarget, talk,
        riverBank, boat, tree, bridge, boulder, barrier, bird, fish;
    public readonly AnimalSelectionWheel wheel;
    public readonly Inventory inventory;

    public Level()
    {
        Engine.Reset();
        var canvas = Make("Canvas", 0, 0);
        panel = Make("SelectionPanel", 0, 0, canvas);
        Make("Title", 0, 0, panel);
        for (int i = 1; i <= 2; i++)
        {
            var button = Make("Button" + i, 0, 0, panel);
            button.AddComponent<Image>();
            button.AddComponent<Button>();
            button.SetActive(false);
        }
        var dialogue = Make("Dialogue", 0, 0, canvas);
        background = Make("Background", 0, 0, dialogue);
        background.SetActive(false);
        leftBox = ChatBox("LeftBox", dialogue);
        rightBox = ChatBox("RightBox", dialogue);
        var system = dialogue.AddComponent<MonologueSystem>();
        system.leftChatBox = leftBox;
        system.rightChatBox = rightBox;
        endButton = Make("EndButton", 0, 0, canvas);
        endButton.AddComponent<Button>().onClick.AddListener(endButton.AddComponent<EndGame>().Close);

        player = Make("Player", 0, 0);
        player.tag = "Player";
        var movement = player.AddComponent<Movement>();
        movement.moveSpeed = 3;
        movement.acceleration = 4;
        movement.stopTime = 0.2f;
        wheel = player.AddComponent<AnimalSelectionWheel>();
        player.AddComponent<Player>();
        inventory = player.AddComponent<Inventory>();
        player.AddComponent<SortingGroup>();
        player.AddComponent<TextureController>().mainGameObject = player.transform;
        Collider(player, 0.4f, false);
        var poof = Make("Poof", 0, 0, player);
        poof.AddComponent<Animator>();
        var humanObject = Make("Human", 0, 0, player);
        humanObject.AddComponent<Animator>();
        wheel.activeForm = new AnimalFormEntry { animalForm = human, animalObject = humanObject };
        Set(wheel, "animalForms", new List<AnimalFormEntry> { wheel.activeForm });
        Set(wheel, "Poof", poof);
        Set(wheel, "animalSelectionPanel", panel);

        camera = Make("Camera", 0, 0);
        camera.transform.position = new Vector3(0, 0, -10);
        var follow = camera.AddComponent<CameraController>();
        follow.target = player.transform;
        follow.moveSpace = 2;

        var npcSprite = new Sprite { name = "Hippie" };
        hippie = Make("Hippie", 3, 0);
        hippie.AddComponent<Animator>();
        hippie.AddComponent<SpriteRenderer>();
        hippie.AddComponent<TextureController>().mainGameObject = hippie.transform;
        var hippiePoof = hippie.AddComponent<HippiePoof>();
        var walker = hippie.AddComponent<Goto>();
        npcTarget = Make("NpcTarget", 8, 3);
        talk = Make("HippieTalk", 2, 0);
        Collider(talk, 0.6f, true);
        var greeting = talk.AddComponent<MonologueTrigger>();
        greeting.monologues = new List<Monologue> { Talk("Human",
            Line("Hey, you look like you need a change.", false, npcSprite),
            Line("A change?", true, human.dialogueSprite),
            Line("Take the bear's strength. Peace!", false, npcSprite, () => { wheel.AddAnimal(bear); hippiePoof.PlayAnimation(); }),
            Line("Thanks!", true, human.dialogueSprite, () => walker.MoveTo(npcTarget.transform))) };
        greeting.defaultMonologue = Talk("", Line("I only talk to humans.", false, npcSprite));

        riverBank = Make("RiverBank", 0, -5);
        Collider(riverBank, 0.5f, true);
        var river = riverBank.AddComponent<MonologueTrigger>();
        river.oneShot = false;
        river.monologues = new List<Monologue> { Talk("Bear", Line("Bears can swim.", true, bear.dialogueSprite, river.DestroySelf)) };
        river.defaultMonologue = Talk("", Line("Too deep! Back to the start.", true, human.dialogueSprite, movement.ResetToStartPos));
        barrier = Make("Barrier", 0, -7);
        Collider(barrier, 1, false);
        Set(barrier.AddComponent<FishCollider>(), "formName", "Bear");
        boat = Make("Boat", -4, -5);
        var sailing = boat.AddComponent<Goto>();
        var shore = Make("FarShore", -4, -9.5f);
        Collider(shore, 0.5f, true);
        var landing = shore.AddComponent<MonologueTrigger>();
        landing.monologues = new List<Monologue>();
        landing.defaultMonologue = Talk("", Line("Land ho!", true, human.dialogueSprite, movement.RemoveParent));
        var pier = Make("Pier", -4, -4);
        Collider(pier, 0.5f, true);
        var boarding = pier.AddComponent<MonologueTrigger>();
        boarding.monologues = new List<Monologue>();
        boarding.defaultMonologue = Talk("",
            Line("All aboard!", true, human.dialogueSprite, () => { player.transform.parent = boat.transform; movement.ResetPosition(); }),
            Line("Two planks to patch it, and cast off!", true, human.dialogueSprite, () =>
            {
                inventory.RemoveCollectable(Collectable.collectableType.planks, 2);
                sailing.MoveTo(shore.transform);
            }));

        Pickup("Axe", 0, 2, Collectable.collectableType.axe, 1);
        Pickup("Planks1", -2, 0, Collectable.collectableType.planks, 2);
        Pickup("Planks2", -3, 0, Collectable.collectableType.planks, 3);

        tree = Make("Tree", 0, -3);
        tree.transform.localScale = new Vector3(1, 0.34684f, 1);
        Make("Trunk", 0, 0, tree);
        Make("Crown", 0, 1, tree);
        Make("Glow", 0, 0, tree).SetActive(false);
        Collider(tree, 1, true);
        bridge = Make("Bridge", 0, -4);
        bridge.SetActive(false);
        var falling = tree.AddComponent<FallingTree>();
        falling.requestedAnimal = bear;
        falling.angle = 90;
        falling.yscale = 1;
        falling.onInteract = new UnityEvent();
        falling.onInteract.AddListener(() => bridge.SetActive(true));
        falling.wrongAnimal = Talk("", Line("This tree is too strong for me.", true, human.dialogueSprite));
        falling.fallingSuccessful = Talk("", Line("Timber! A bridge over the river.", true, bear.dialogueSprite));

        boulder = Make("Boulder", 2.5f, -3);
        Make("Glow", 0, 0, boulder).SetActive(false);
        Collider(boulder, 1, true);
        var obstacle = boulder.AddComponent<LargeObst>();
        obstacle.requestedAnimal = human;
        obstacle.onInteract = new UnityEvent();
        obstacle.noAxe = Talk("", Line("I need an axe for this.", true, human.dialogueSprite));
        obstacle.wrongAnimal = Talk("", Line("Paws can't hold an axe.", true, bear.dialogueSprite));
        obstacle.obstacleRemoved = Talk("", Line("Chopped to pieces!", true, human.dialogueSprite));

        bird = Make("Bird", -3, 3);
        var wings = bird.AddComponent<WingChanger>();
        wings.wing1 = Make("Wing1", 0, 0, bird);
        wings.wing2 = Make("Wing2", 0, 0, bird);
        wings.wing2.SetActive(false);
        fish = Make("Fish", 3, 3);
        var swapper = fish.AddComponent<fishswapper>();
        swapper.part1 = Make("Part1", 0, 0, fish);
        swapper.part2 = Make("Part2", 0, 0, fish);
        swapper.part3 = Make("Part3", 0, 0, fish);
    }

    /// <summary>One line: an optional count of frames, then held keys (w a s d), and return, interact,
    /// click N (selection button N) and quit, which act on the first frame.</summary>
    public void Play(string line)
    {
        var words = line.ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
        int frames = 1;
        if (words.Count > 0 && int.TryParse(words[0], out int count))
        {
            frames = count;
            words.RemoveAt(0);
        }
        for (int frame = 0; frame < frames && !Application.quitRequested; frame++)
        {
            Input.heldKeys.Clear();
            for (int i = 0; i < words.Count; i++)
            {
                if (words[i].All("wasd".Contains))
                    foreach (char key in words[i]) Input.heldKeys.Add(Enum.Parse<KeyCode>(key.ToString(), true));
                else if (frame > 0) continue;
                else if (words[i] == "return") Input.pressedKeys.Add(KeyCode.Return);
                else if (words[i] == "interact") Input.pressedButtons.Add("Interact");
                else if (words[i] == "quit") endButton.GetComponent<Button>().onClick.Invoke();
                else if (words[i] == "click" && i + 1 < words.Count)
                {
                    var button = panel.transform.GetChild(int.Parse(words[++i])).gameObject;
                    if (button.activeInHierarchy) button.GetComponent<Button>().onClick.Invoke();
                }
            }
            Engine.RunFrame(FrameStep);
        }
        Input.heldKeys.Clear();
    }

    public List<AnimalFormEntry> OwnedForms => (List<AnimalFormEntry>)Field(wheel, "animalForms").GetValue(wheel);

    /// <summary>The dialogue line on screen and its side.</summary>
    public string Dialogue => leftBox.activeSelf ? "left: " + Said(leftBox) : rightBox.activeSelf ? "right: " + Said(rightBox) : "none";

    public string Status()
    {
        var position = player.transform.position;
        var items = inventory.collectables.Select(c => c.type + " x" + c.count);
        return $"t={Time.time:F2} pos=({position.x:F2}, {position.y:F2}) facing={(player.transform.localScale.x < 0 ? "left" : "right")}"
            + $" form={wheel.activeForm.animalForm.formName} owned=[{string.Join(", ", OwnedForms.Select(f => f.animalForm.formName))}]"
            + $" inventory=[{string.Join(", ", items)}] dialogue={Dialogue} timeScale={Time.timeScale}";
    }

    public string Scene() => string.Join("\n", Engine.objects.Select(o =>
    {
        var rotation = o.transform.localRotation;
        string text = $"{o.name} active={o.activeSelf} pos={o.transform.position} scale={o.transform.localScale}"
            + $" rotation={2 * Math.Atan2(rotation.z, rotation.w) * 180 / Math.PI:F0}";
        if (o.GetComponent<Animator>() is Animator animator)
            text += " animator={" + string.Join(", ", animator.parameters.Select(p => p.Key + "=" + p.Value)) + "}";
        if (o.GetComponent<SortingGroup>() is SortingGroup group) text += " order=" + group.sortingOrder;
        if (o.GetComponent<SpriteRenderer>() is SpriteRenderer sprite) text += " order=" + sprite.sortingOrder;
        if (o.GetComponent<Collider2D>() is Collider2D collider) text += " collider=" + (collider.enabled ? "on" : "off");
        return text;
    }));

    static string Said(GameObject box) => box.transform.GetChild(1).GetComponent<Text>().text;

    static GameObject Make(string name, float x, float y, GameObject parent = null)
    {
        var obj = new GameObject(name);
        obj.transform.parent = parent?.transform;
        obj.transform.localPosition = new Vector3(x, y, 0);
        return obj;
    }

    static GameObject ChatBox(string name, GameObject parent)
    {
        var box = Make(name, 0, 0, parent);
        Make("Image", 0, 0, box).AddComponent<Image>();
        Make("Text", 0, 0, box).AddComponent<Text>();
        box.SetActive(false);
        return box;
    }

    static void Collider(GameObject obj, float radius, bool isTrigger)
    {
        var collider = obj.AddComponent<Collider2D>();
        collider.radius = radius;
        collider.isTrigger = isTrigger;
    }

    /// <summary>An asset with a blank sprite and a prefab whose child 0 carries the Animator.</summary>
    static AnimalForm Form(string formName)
    {
        var prefab = new GameObject(formName + "Prefab");
        Make(formName + "Body", 0, 0, prefab).AddComponent<Animator>();
        return new AnimalForm { name = formName, formName = formName, dialogueSprite = new Sprite { name = formName }, prefab = prefab };
    }

    /// <summary>A pickup; its Collectable is made as the engine's loader makes it, without a constructor.</summary>
    static void Pickup(string name, float x, float y, Collectable.collectableType type, int count)
    {
        var pickup = Make(name, x, y);
        Collider(pickup, 0.3f, true);
        var col = (Collectable)RuntimeHelpers.GetUninitializedObject(typeof(Collectable));
        col.type = type;
        col.count = count;
        pickup.AddComponent<Collectables>().col = col;
    }

    static Monologue Talk(string formName, params MonologText[] lines) => new Monologue { formName = formName, monologue = lines };

    static MonologText Line(string text, bool isPlayer, Sprite talker, UnityAction onMonologue = null)
    {
        var line = new MonologText { text = text, isPlayer = isPlayer, talkerImage = talker, onMonologue = new UnityEvent() };
        if (onMonologue != null) line.onMonologue.AddListener(onMonologue);
        return line;
    }

    static FieldInfo Field(object target, string name) => target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);

    static void Set(object target, string name, object value) => Field(target, name).SetValue(target, value);
}
