/*
 * Plays the level through Game.Run command strings and then checks what the scene shows: robot
 * positions and facing, animator parameters, the speech bubble, the camera and input targets, the
 * rock, the bridges and the relation bar. Private fields are read or set through Level.Get and
 * Level.Set. The shared prefixes Kill, Climb and ToMetRobot chain commands, so each test picks up
 * at the point in the level that earlier steps reach.
 */
using System;
using System.Linq;
using BriraVo;
using BriraVo.InteractiveObjects;
using UnityEngine;
using Xunit;

// The engine is one per process, so the tests play one at a time, each on the level loaded anew.
public class LevelTests
{
    /// <summary>
    /// Kill waits 150, the 100 + 50 after which the intro decision is open, then picks kill; Climb
    /// continues from there, and ToMetRobot continues from Climb.
    /// </summary>
    static readonly string[] Kill = { "wait 150", "choose kill" };
    static readonly string[] Climb = Kill.Concat(new[] { "right 150", "interact", "wait 120" }).ToArray();
    static readonly string[] ToMetRobot = Climb.Concat(new[] { "right 400", "wait 60" }).ToArray();

    /// <summary>
    /// xUnit builds a new instance for each test, so Game.Start runs before every test.
    /// </summary>
    public LevelTests() => Game.Start();

    static void Play(params string[] commands)
    {
        // The first command for which Game.Run returns false fails the test, with that command as
        // the message.
        foreach (var command in commands) Assert.True(Game.Run(command), command);
    }

    static Vector3 At(GameObject g) => g.transform.position;
    /// <summary>
    /// In the stub Animator a set trigger stays at 1, so this stays true after the animation has
    /// played.
    /// </summary>
    static bool Played(GameObject robot, string trigger) => robot.GetComponent<Animator>().GetBool(Animator.StringToHash(trigger));
    /// <summary>
    /// Gives null while the bubble's object is inactive, so the tests can check that no bubble is
    /// shown.
    /// </summary>
    static string Bubble => Level.Bubble.gameObject.activeSelf ? (string)Level.Get(Level.Get(Level.Bubble, "textMesh"), "text") : null;
    static object CameraTarget => Level.Get(Level.Camera.GetComponent<CameraFollow>(), "target");
    static object InputTarget => Level.Get(Level.Input, "movement");
    /// <summary>
    /// The stub returns z in 0..360, so a lowered bridge reads 0 and a raised one 90; a tilt just
    /// below 0 would read near 360.
    /// </summary>
    static float Angle(GameObject g) => g.transform.rotation.eulerAngles.z;

    [Fact]
    public void WalkingFollowsTheKeysOnceTheTutorialEnds()
    {
        // While the tutorial runs the left key leaves the robot right of x = 1 with a positive x
        // scale.
        Play("left 20");
        Assert.True(At(Level.Robot1).x > 1 && Level.Robot1.transform.localScale.x > 0);
        // 20 + 130 = 150, the same wait that Kill uses before its choice.
        Play("wait 130", "choose kill");
        float x = At(Level.Robot1).x;
        Play("right 20");
        Assert.True(At(Level.Robot1).x > x + 1);
        Assert.Equal(3, Level.Robot1.GetComponent<Animator>().GetFloat(Animator.StringToHash("HorizontalSpeed")));
        Play("left 5");
        // Walking left turns the robot by making its x scale negative.
        Assert.True(Level.Robot1.transform.localScale.x < 0);
    }

    [Theory]
    [InlineData("kill")]
    [InlineData("sacrifice")]
    public void TheTutorialEndsInTheIntroDecision(string choice)
    {
        Play("wait 100");
        Assert.Equal("Where are we?", Bubble);
        Play("wait 50");
        Assert.Equal("Only one of us can go on.", Bubble);
        Assert.True(Level.Intro.gameObject.activeSelf);
        Play("choose " + choice);
        var chosen = choice == "kill" ? Level.Robot1 : Level.Robot2;
        // kill lowers the relation to -1 and sacrifice leaves it at 0; kill keeps Robot1, while
        // sacrifice hands the camera and the input to Robot2.
        Assert.Equal(choice == "kill" ? -1 : 0, Level.Relation.CurrentRelation);
        Assert.Same(chosen, CameraTarget);
        Assert.Same(chosen.GetComponent<Movement>(), InputTarget);
        Assert.False(Level.TutorialEnd.activeSelf || Level.Intro.gameObject.activeSelf);
    }

    [Fact]
    public void OnTheSlopeTheRobotFollowsItsSurface()
    {
        Play(Climb);
        Play("right 165");
        for (int i = 0; i < 5; i++)
        {
            Play("right 10");
            var p = At(Level.Robot1);
            // The surface falls at 20° from (24, 2): at x = 26, y = 2 - 2 · tan 20° ≈ 2 - 0.73 =
            // 1.27, and the robot may be 0.05 below or 0.1 above it.
            Assert.InRange(p.y, 2 - (p.x - 24) * MathF.Tan(20 * Mathf.Deg2Rad) - 0.05f, 2 - (p.x - 24) * MathF.Tan(20 * Mathf.Deg2Rad) + 0.1f);
        }
        Assert.True(At(Level.Robot1).y < 1.5f);
    }

    [Fact]
    public void InteractingAtTheLedgeClimbsToTheGoal()
    {
        Play(Kill);
        Play("right 150", "interact");
        Assert.True(Played(Level.Robot1, "Climb"));
        Play("wait 70");
        // The climb ends on the ledge top at (14.6, 2), checked to two and one decimals.
        Assert.Equal(14.6f, At(Level.Robot1).x, 2);
        Assert.Equal(2f, At(Level.Robot1).y, 1);
    }

    [Fact]
    public void TheCameraFollowsARobotLeavingItsBoxAndTheParallaxRunsAgainstIt()
    {
        Play(Kill);
        float x = At(Level.Camera.gameObject).x;
        Play("right 30");
        // The parallax speed has the opposite sign of the camera's motion: negative while the
        // camera moves right, positive while it moves left.
        Assert.True(At(Level.Camera.gameObject).x > x && Level.Parallax.Speed < 0);
        x = At(Level.Camera.gameObject).x;
        Play("left 200");
        Assert.True(At(Level.Camera.gameObject).x < x && Level.Parallax.Speed > 0);
    }

    [Fact]
    public void TheRockSendsTheRobotBackToTheLastCheckpointTouched()
    {
        Play(Kill);
        Play("right 150", "interact", "wait 70", "right 30", "wait 20");
        // After the rock hits, the robot stands at (9, 0), the checkpoint it passed last.
        Assert.Equal(9f, At(Level.Robot1).x, 2);
        Assert.Equal(0f, At(Level.Robot1).y, 1);
    }

    [Fact]
    public void TheRockFallsAfterTheShakeAndIsRearmedForTheNextCycle()
    {
        // The rock's private trigger collider is read up front, so its enabled flag can be checked
        // in each phase.
        var trigger = (Collider2D)Level.Get(Level.Rock, "trigger");
        Play("wait 25");
        // Still at its rest height 5 during the shake, at 2.4 by 70 with the trigger off, and back
        // at 5 by 110 with the trigger on and the body not simulated.
        Assert.Equal(5f, At(Level.Rock.gameObject).y, 1);
        Play("wait 45");
        Assert.Equal(2.4f, At(Level.Rock.gameObject).y, 2);
        Assert.False(trigger.enabled);
        Play("wait 40");
        Assert.Equal(5f, At(Level.Rock.gameObject).y, 2);
        Assert.True(trigger.enabled && !Level.Rock.rb.simulated);
    }

    [Fact]
    public void AStoryTriggerStartsTheRobotsOwnDialog()
    {
        Play(Climb);
        Play("right 300");
        Assert.Equal("Robot1: it is warmer here.", Bubble);
        // The bubble sits over the robot that speaks, to one decimal.
        Assert.Equal(At(Level.Robot1).x, At(Level.Bubble.gameObject).x, 1);
        // After the second line the smoke sprite is flipped; when the dialog ends, the bubble
        // hides and the smoke renderer is off, and walking back over the trigger does not start
        // the dialog again.
        Play("left 1", "wait 50");
        Assert.Equal("Let's go on.", Bubble);
        Assert.True(((SpriteRenderer)Level.Get(Level.Bubble, "smoke")).flipX);
        Play("wait 50");
        Assert.Null(Bubble);
        Assert.False(((SpriteRenderer)Level.Get(Level.Bubble, "smoke")).enabled);
        Play("left 40", "right 40");
        Assert.Null(Bubble);
    }

    [Fact]
    public void TheRobotMetStopsTheInputAndOpensTheBridgeDecision()
    {
        Play(ToMetRobot);
        float x = At(Level.Robot1).x;
        Play("right 20");
        // Once the met robot is reached, the right key no longer moves Robot1, even by a fraction.
        Assert.Equal(x, At(Level.Robot1).x);
        Assert.True(Level.BridgeChoice.gameObject.activeSelf);
        // The decision is handed the robot the player controls, so it can act on it.
        Assert.Same(Level.Robot1, Level.BridgeChoice.robot1);
    }

    [Fact]
    public void KillingTheRobotMetLowersTheRelationAndTheBridge()
    {
        Play(ToMetRobot);
        Play("choose kill", "wait 30");
        // -1 from the intro kill and one more decrease give -2.
        Assert.Equal(-2, Level.Relation.CurrentRelation);
        Assert.True(Played(Level.Robot1, "Kill") && Played(Level.MetRobot, "Die"));
        Assert.Same(Level.Robot1, CameraTarget);
        Assert.Equal(0, Angle(Level.Bridge), 1);
    }

    [Fact]
    public void SacrificingGivesTheRobotMetTheCameraAndTheInput()
    {
        Play(ToMetRobot);
        Play("choose sacrifice", "wait 30", "right 10");
        // Sacrificing leaves the -1 from the intro; the met robot then walks right under the
        // player's input past x = 38.
        Assert.Equal(-1, Level.Relation.CurrentRelation);
        Assert.Same(Level.MetRobot, CameraTarget);
        Assert.True(At(Level.MetRobot).x > 38);
        Assert.Equal(0, Angle(Level.Bridge), 1);
    }

    [Fact]
    public void FindingAnotherWayRepairsTheRelationAndBlocksTheWay()
    {
        Play(ToMetRobot);
        Play("choose other", "right 60");
        // Another way repairs the relation from -1 to 0; the bridge stays raised at 90, the
        // blocker shows and Robot1 stops at x = 40.
        Assert.Equal(0, Level.Relation.CurrentRelation);
        Assert.True(Level.Blocker.activeSelf && !Level.Well.activeSelf);
        Assert.Equal(90, Angle(Level.Bridge), 1);
        Assert.Equal(40, At(Level.Robot1).x, 1);
    }

    [Fact]
    public void TheLowerBridgeTriggerLowersTheBridgeAndSendsTheBridgeRobotOn()
    {
        Play(ToMetRobot);
        Play("choose kill", "right 170");
        // After right 170 the second bridge lies flat and the bridge robot stands between 47.1 and
        // 50, then keeps walking right on its own.
        Assert.Equal(0, Angle(Level.Bridge2), 1);
        float x = At(Level.BridgeRobot).x;
        Assert.InRange(x, 47.1f, 50);
        Play("wait 10");
        Assert.True(At(Level.BridgeRobot).x > x);
    }

    [Fact]
    public void TheSecretFadesToItsAlpha()
    {
        Play(Kill);
        Play("right 100", "wait 50");
        // The secret's sprite alpha ends at 0.2, checked to three decimals.
        Assert.Equal(0.2f, Level.Secret.color.a, 3);
    }

    [Fact]
    public void TheEndingReloadsTheLevelFourSecondsLater()
    {
        Play(ToMetRobot);
        Play("choose kill", "right 320");
        var robot = Level.Robot1;
        Assert.Equal("We made it.", Bubble);
        Play("wait 170");
        // 190 waits after the last line: the same Robot1 object is still there after 170, and
        // after 20 more a new one stands near the start, left of x = 2.
        Assert.Same(robot, Level.Robot1);
        Play("wait 20");
        Assert.NotSame(robot, Level.Robot1);
        Assert.True(At(Level.Robot1).x < 2);
    }

    [Fact]
    public void TheRelationIsClampedAndFillsTheBarOfItsSign()
    {
        // The starting value is set before the first frame, and each wait 1 lets the bars update.
        Level.Set(Level.Relation, "startingRelation", 2);
        Play("wait 1");
        Assert.Equal(0, ((UnityEngine.UI.Image)Level.Get(Level.Relation, "negativeRelationImage")).fillAmount);
        // From 2, nine decreases would give -7, but the value stops at -5 and the negative bar is
        // full; from -5, twelve repairs would give 7, but it stops at 5.
        for (int i = 0; i < 9; i++) Level.Relation.DecreaseRelation();
        Play("wait 1");
        Assert.Equal(-5, Level.Relation.CurrentRelation);
        Assert.Equal(1, ((UnityEngine.UI.Image)Level.Get(Level.Relation, "negativeRelationImage")).fillAmount);
        for (int i = 0; i < 12; i++) Level.Relation.RepairRelation();
        Play("wait 1");
        Assert.Equal(5, Level.Relation.CurrentRelation);
        Assert.Equal(1, ((UnityEngine.UI.Image)Level.Get(Level.Relation, "positiveRelationImage")).fillAmount);
    }

    [Fact]
    public void SwitchingInputToAnObjectWithoutMovementOrInteractingThrowsAndKeepsTheTarget()
    {
        // Both calls must throw ArgumentException and leave Robot1's Movement as the input target.
        Assert.Throws<ArgumentException>(() => Level.Input.SwitchInputTarget(Level.Well));
        Assert.Throws<ArgumentException>(() => Level.Input.SwitchInputTarget(Level.BridgeRobot));
        Assert.Same(Level.Robot1.GetComponent<Movement>(), InputTarget);
    }

    [Fact]
    public void LeavingAnotherInteractableKeepsTheCurrentOne()
    {
        Play(Kill);
        Play("right 150");
        var interacting = Level.Robot1.GetComponent<Interacting>();
        var ledge = interacting.CurrentInteractable;
        Assert.NotNull(ledge);
        // Gives the well a collider and a ClimbingTrigger, then calls the private OnTriggerExit2D
        // through reflection as if Robot1 had left that second interactable; the ledge must stay
        // current.
        var other = Level.Well.AddComponent<BoxCollider2D>();
        Level.Well.AddComponent<ClimbingTrigger>();
        typeof(Interacting).GetMethod("OnTriggerExit2D", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .Invoke(interacting, new object[] { other });
        Assert.Same(ledge, interacting.CurrentInteractable);
    }

    [Fact]
    public void AStoryTriggerStaysPlayableWhenTheRobotHasNoDialogForIt()
    {
        // Removes Robot1's dialog with id 2 from its live list: the trigger shows no such line,
        // and once the dialog is back, walking out and in again shows it.
        var dialogs = Level.Robot1.GetComponent<RobotDialogs>().dialogs;
        var story2 = dialogs.Single(d => d.id == 2);
        dialogs.Remove(story2);
        Play(Climb);
        Play("right 300");
        Assert.NotEqual("Robot1: it is warmer here.", Bubble);
        dialogs.Add(story2);
        Play("left 40", "right 40");
        Assert.Equal("Robot1: it is warmer here.", Bubble);
    }
}
