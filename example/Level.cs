// The level "Level", built in code as its scene file would be: every script of src/ placed and its
// fields set as the inspector sets them. Ground is at y 0; left to right (x): robots 0 and -2, the
// tutorial's end 6, checkpoint 9, secret 11, ledge 14 up to a platform (y 2) with the falling rock 17,
// slope 24..29.6 back down, story dialog 2 at 32, the robot met 38, bridge 42, lower-bridge trigger 46,
// second bridge 50, story dialog 1 at 56.
using System.Collections.Generic;
using System.Reflection;
using BriraVo;
using BriraVo.InteractiveObjects;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Zenject;

public static class Level
{
    public static readonly string[] Animations = { "Kill", "Die", "Sacrifice", "Rise", "Climb" };
    public static GameObject Robot1, Robot2, MetRobot, BridgeRobot, Bridge, Bridge2, Well, Blocker, TutorialEnd;
    public static Camera Camera;
    public static FreeParallax Parallax;
    public static DialogSmoke Bubble;
    public static IntroDecision Intro;
    public static BridgeDecision BridgeChoice;
    public static RobotsRelation Relation;
    public static KillerKamien Rock;
    public static SpriteRenderer Secret;
    public static InputController Input;

    public static void Build()
    {
        int ground = LayerMask.NameToLayer("Ground");
        var context = Make("SceneContext", 0, 0).AddComponent<SceneContext>();
        var installer = context.gameObject.AddComponent<InputInstaller>();
        context.Installers.Add(installer);
        var manager = Make("GameManager", 0, 0).AddComponent<GameManager>();
        Set(installer, "gameManager", manager);

        Box(Make("Ground", 2, -0.5f, ground), 24, 1, false);
        Box(Make("Platform", 19, 0.5f, ground), 10, 3, false);
        var slope = Make("Slope", 0, 0, ground);
        slope.transform.rotation = Quaternion.AngleAxis(-20, Vector3.forward);
        slope.transform.position = new Vector3(24, 2) + slope.transform.rotation * new Vector3(3, -0.5f);
        Box(slope, 6, 1, false);
        Box(Make("Ground2", 45, -0.5f, ground), 32, 1, false);

        var start = Make("StartCheckpoint", -1, 0).AddComponent<Checkpoint>();
        Robot1 = Robot("Robot1", 0, start);
        Robot2 = Robot("Robot2", -2, start);
        Input = Set(Make("Input", 0, 0).AddComponent<InputController>(), "movement", Robot1.GetComponent<Movement>(),
            "interacting", Robot1.GetComponent<Interacting>(), "canInput", false);

        var bubble = Make("Bubble", 0, 0);
        Bubble = Set(bubble.AddComponent<DialogSmoke>(), "textMesh", Make("BubbleText", 0, 0).AddComponent<TextMeshPro>(),
            "smoke", bubble.AddComponent<SpriteRenderer>());
        bubble.SetActive(false);

        TutorialEnd = Make("TutorialEnd", 6, 1);
        Box(TutorialEnd, 1, 2, true);
        var introPanel = Make("IntroDecision", 0, 0);
        var introDialog = Dialog(TutorialEnd, introPanel, Line("Where are we?", 1), Line("Only one of us can go on.", 0, true), Line("So be it.", 1));
        var tutorial = Set(Robot1.AddComponent<TutorialScript>(), "tutorialRobotMovement", Robot1.GetComponent<Movement>(), "tutorialEndTrigger", TutorialEnd);
        Intro = Decision(introPanel.AddComponent<IntroDecision>(), tutorial.MadeDecision, introDialog.MadeDecision);
        Set(Intro, "robot1", Robot1, "robot2", Robot2);
        introPanel.SetActive(false);

        var cam = Make("Camera", 0, 1);
        cam.transform.position = new Vector3(0, 1, -10);
        Camera = cam.AddComponent<Camera>();
        Parallax = cam.AddComponent<FreeParallax>();
        Parallax.Elements.Add(new FreeParallaxElement { GameObjects = { Make("Background", 0, 0) }, SpeedRatio = 0.5f });
        var follow = Set(cam.AddComponent<CameraFollow>(), "cam", Camera, "target", Robot1, "xViewportRange", new Vector2(0.3f, 0.7f),
            "yViewportRange", new Vector2(0.3f, 0.7f), "horizontalParallax", Parallax, "speed", 1f);
        Relation = Set(Make("RelationBar", 0, 0).AddComponent<RobotsRelation>(), "relationRange", new Vector2Int(-5, 5),
            "negativeRelationImage", Make("NegativeBar", 0, 0).AddComponent<Image>(), "positiveRelationImage", Make("PositiveBar", 0, 0).AddComponent<Image>());
        Set(manager, "inputController", Input, "cameraFollow", follow, "robotsRelation", Relation);

        Box(Make("Checkpoint", 9, 0), 0.5f, 2, true, 0, 1).gameObject.AddComponent<Checkpoint>();
        Secret = Make("Secret", 11, 3).AddComponent<SpriteRenderer>();
        var secret = Make("SecretTrigger", 11, 1);
        Box(secret, 1, 2, true);
        Set(secret.AddComponent<SecretTrigger>(), "unleashSpriteRenderers", new[] { Secret }, "unleashTime", 1f, "targetAlhpa", 0.2f);
        var ledge = Make("Ledge", 13.5f, 1);
        Box(ledge, 1, 2, true);
        Set(ledge.AddComponent<ClimbingTrigger>(), "midGoal", Make("MidGoal", 13.75f, 2.1f).transform, "goal", Make("Goal", 14.6f, 2).transform,
            "firstStageClimbDuration", 0.5f, "secondStageClimbDuration", 0.5f);

        var rock = Make("Rock", 17, 5);
        Rock = rock.AddComponent<KillerKamien>();
        Rock.rb = rock.AddComponent<Rigidbody2D>();
        Rock.rb.simulated = false;
        Box(rock, 0.8f, 0.8f, false);
        Set(Rock, "trigger", Box(rock, 1, 1, true));
        rock.AddComponent<KillerTrigger>();
        Set(Make("RockSpawner", 17, 5).AddComponent<KamienSpawner>(), "killerKamien", Rock, "shakeStrength", 0.1f, "lieTime", 1.5f, "cycleTime", 1.5f);

        var story2 = Make("StoryTrigger2", 32, 1);
        Box(story2, 1, 2, true);
        Set(story2.AddComponent<TriggerDialog>(), "storyDialogID", 2);
        foreach (var robot in new[] { Robot1, Robot2 })
            robot.GetComponent<RobotDialogs>().dialogs.Add(new StoryDialogID { id = 2, trigger1 = Dialog(robot, null, Line(robot.name + ": it is warmer here.", 1), Line("Let's go on.", 1)) });

        MetRobot = Make("MetRobot", 38, 0);
        Walker(MetRobot, null);
        Box(MetRobot, 1, 2, true, 0, 1);
        var bridgePanel = Make("BridgeDecision", 0, 0);
        var metDialog = Dialog(MetRobot, bridgePanel, Line("Wait! The bridge is up.", 1), Line("Only one can cross.", 0, true), Line("Go.", 1));
        Set(MetRobot.AddComponent<RobotInteraction>(), "dialogController", metDialog);
        Bridge = Raised("Bridge", 42);
        Well = Make("Well", 36, 0);
        Blocker = Make("Blocker", 40.5f, 1, ground);
        Box(Blocker, 0.5f, 2, false);
        Blocker.SetActive(false);
        BridgeChoice = Decision(bridgePanel.AddComponent<BridgeDecision>(), metDialog.MadeDecision);
        Set(BridgeChoice, "bridge", Bridge, "well", Well, "colliderBlocker", Blocker).robot2 = MetRobot;
        bridgePanel.SetActive(false);

        Bridge2 = Raised("Bridge2", 50);
        BridgeRobot = Make("BridgeRobot", 60, 0);
        var lower = Make("LowerBridgeTrigger", 46, 1);
        Box(lower, 1, 2, true);
        Set(lower.AddComponent<LowerBridgeTtrigger>(), "bridge", Bridge2, "bridgeRobot", Walk(BridgeRobot, null, null), "teleportTransform", Make("Teleport", 47, 0).transform);

        var ending = Make("StoryTrigger1", 56, 1);
        Box(ending, 1, 2, true);
        Set(ending.AddComponent<TriggerDialog>(), "storyDialogID", 1);
        var endingDialog = Dialog(ending, null, Line("We made it.", 2), Line("Together.", 2));
        foreach (var robot in new[] { Robot1, Robot2 })
            robot.GetComponent<RobotDialogs>().dialogs.Add(new StoryDialogID { id = 1, trigger1 = endingDialog });
    }

    /// <summary>Sets fields by name, as a scene file does: pairs of name and value.</summary>
    public static T Set<T>(T target, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2) Field(target, (string)fields[i]).SetValue(target, fields[i + 1]);
        return target;
    }

    public static object Get(object target, string field) => Field(target, field).GetValue(target);

    static FieldInfo Field(object target, string name) =>
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

    static GameObject Make(string name, float x, float y, int layer = 0)
    {
        var g = new GameObject(name) { layer = layer };
        g.transform.position = new Vector3(x, y);
        return g;
    }

    static BoxCollider2D Box(GameObject g, float width, float height, bool trigger, float x = 0, float y = 0)
    {
        var box = g.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.offset = new Vector2(x, y);
        box.isTrigger = trigger;
        return box;
    }

    static GameObject Robot(string name, float x, Checkpoint start)
    {
        var g = Make(name, x, 0, LayerMask.NameToLayer("Player"));
        Walker(g, g.AddComponent<Rigidbody2D>());
        Box(g, 0.5f, 1, false, 0, 0.5f);
        Set(g.AddComponent<CheckpointSystem>(), "lastCheckPoint", start);
        g.AddComponent<RobotDialogs>().dialogs = new List<StoryDialogID>();
        return g;
    }

    static void Walker(GameObject g, Rigidbody2D rb)
    {
        var anim = g.AddComponent<Animator>();
        Walk(g, rb, anim);
        g.AddComponent<Interacting>();
        Set(g.AddComponent<TriggerAnimation>(), "anim", anim);
    }

    static Movement Walk(GameObject g, Rigidbody2D rb, Animator anim) =>
        Set(g.AddComponent<Movement>(), "groundCheckTransform", g.transform, "groundCheckDistance", 0.2f, "rb", rb, "anim", anim,
            "groundMask", (LayerMask)LayerMask.GetMask("Ground"), "speed", 3f);

    static GameObject Raised(string name, float x)
    {
        var bridge = Make(name, x, -0.15f, LayerMask.NameToLayer("Ground"));
        bridge.transform.rotation = Quaternion.AngleAxis(90, Vector3.forward);
        Box(bridge, 4, 0.3f, false);
        return bridge;
    }

    /// <summary>A DialogController on g, the bubble anchored at g.</summary>
    static DialogController Dialog(GameObject g, GameObject decisionUI, params DialogText[] lines)
    {
        var sequence = ScriptableObject.CreateInstance<DialogSequence>();
        sequence.dialogTexts = new List<DialogText>(lines);
        return Set(g.AddComponent<DialogController>(), "dialogSequence", sequence, "decisionUI", decisionUI, "dialogSmoke", Bubble, "dialogSmokePos", g.transform);
    }

    static DialogText Line(string text, float duration, bool decision = false) =>
        new DialogText { text = text, duration = duration, requireDecision = decision };

    static T Decision<T>(T panel, params System.Action[] listeners)
    {
        var made = new UnityEvent();
        foreach (var listener in listeners) made.AddListener(listener);
        return Set(panel, "onDecisionMade", made, "killAnimation", "Kill", "dieAnimation", "Die", "sacrificeAnimation", "Sacrifice", "riseAnimation", "Rise");
    }
}
