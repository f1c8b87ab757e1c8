// The start: plays the engine's part for the level "Level". It reads commands from standard input,
// one a line, as the keyboard and the decision buttons, plays frames of 0.02 s and prints what a
// player would see after each command.
using System;
using System.Linq;
using System.Text;
using BriraVo;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Zenject;

public static class Game
{
    public static void Main()
    {
        Start();
        Console.Write(State());
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine("> " + line);
            if (Run(line)) Console.Write(State());
        }
    }

    public static void Start()
    {
        SceneManager.Register("Level", Level.Build);
        SceneManager.LoadScene("Level");
    }

    /// <summary>The InputMaster that Zenject made for the loaded scene.</summary>
    static InputMaster Keys => UnityEngine.Object.FindObjectsOfType<SceneContext>(true)[0].Container.Resolve<InputMaster>();

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    /// <summary>Plays one command; false, with a line saying so, when it is not one or has no panel to click.</summary>
    public static bool Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int n = words.Length == 2 && int.TryParse(words[1], out int k) && k >= 0 ? k : -1;
        switch (words.FirstOrDefault())
        {
            case "right" or "left" when n >= 0:
                Keyboard.Set(Keys.Player.Movement, new Vector2(words[0] == "right" ? 1 : -1, 0));
                Frames(n);
                Keyboard.Set(Keys.Player.Movement, Vector2.zero);
                return true;
            case "wait" when n >= 0:
                Frames(n);
                return true;
            case "interact" when words.Length == 1:
                Keyboard.Set(Keys.Player.Interaction, 1f);
                Keyboard.Set(Keys.Player.Interaction, 0f);
                Frames(1);
                return true;
            case "choose" when words.Length == 2 && Click(words[1]):
                Frames(1);
                return true;
        }
        Console.WriteLine($"Not played: '{line}' is no command, or no open panel has that button.");
        return false;
    }

    static bool Click(string button)
    {
        Action click = (button, Level.Intro.gameObject.activeSelf, Level.BridgeChoice.gameObject.activeSelf) switch
        {
            ("sacrifice", true, _) => Level.Intro.Sacrifice,
            ("kill", true, _) => Level.Intro.Kill,
            ("sacrifice", _, true) => Level.BridgeChoice.Sacrifice,
            ("kill", _, true) => Level.BridgeChoice.Kill,
            ("other", _, true) => Level.BridgeChoice.FindOtherWay,
            _ => null
        };
        click?.Invoke();
        return click != null;
    }

    public static string State()
    {
        var s = new StringBuilder();
        foreach (var robot in new[] { Level.Robot1, Level.Robot2, Level.MetRobot, Level.BridgeRobot })
        {
            var anim = robot.GetComponent<Animator>();
            var played = Level.Animations.Where(a => anim && anim.GetBool(Animator.StringToHash(a)));
            s.AppendLine($"{robot.name} at {(Vector2)robot.transform.position}, facing {(robot.transform.localScale.x < 0 ? "left" : "right")}, triggers: {string.Join(" ", played.DefaultIfEmpty("none"))}");
        }
        var text = (string)Level.Get(Level.Get(Level.Bubble, "textMesh"), "text");
        s.AppendLine($"camera at {(Vector2)Level.Camera.transform.position}, parallax speed {Level.Parallax.Speed:0.00}");
        s.AppendLine(Level.Bubble.gameObject.activeSelf && !string.IsNullOrEmpty(text)
            ? $"bubble: \"{text}\"{(((SpriteRenderer)Level.Get(Level.Bubble, "smoke")).flipX ? " (flipped)" : "")}" : "bubble: none");
        s.AppendLine($"panel: {(Level.Intro.gameObject.activeSelf ? "intro decision" : Level.BridgeChoice.gameObject.activeSelf ? "bridge decision" : "none")}");
        s.AppendLine($"relation {Level.Relation.CurrentRelation}, bars: negative {((UnityEngine.UI.Image)Level.Get(Level.Relation, "negativeRelationImage")).fillAmount:0.0}, positive {((UnityEngine.UI.Image)Level.Get(Level.Relation, "positiveRelationImage")).fillAmount:0.0}");
        s.AppendLine($"rock at {(Vector2)Level.Rock.transform.position}, killing trigger {(((Collider2D)Level.Get(Level.Rock, "trigger")).enabled ? "on" : "off")}; secret alpha {Level.Secret.color.a:0.00}");
        s.AppendLine($"bridges at {Level.Bridge.transform.rotation.eulerAngles.z:0} and {Level.Bridge2.transform.rotation.eulerAngles.z:0} degrees");
        s.AppendLine($"camera follows {((GameObject)Level.Get(Level.Camera.GetComponent<CameraFollow>(), "target")).name}, input moves {((Movement)Level.Get(Level.Input, "movement")).name}");
        return s.ToString();
    }
}
