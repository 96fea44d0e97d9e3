// Does the engine's part: builds the level in code, plays the typed commands, prints what they did.
using System.Linq;
using System.Reflection;
using DefaultNamespace;
using UnityEngine;
using UnityEngine.UI;

// The constructor empties Engine.Scene, so anything left from an earlier Level is dropped.
var level = new Level();
string line;
// Prints the status after every command, even after an unknown one, which first prints "?".
while ((line = System.Console.ReadLine()) != null)
{
    level.Play(line);
    System.Console.WriteLine(level.Status());
}

public class Level
{
    public Shoot Shooter;
    public ShotIndicator Indicator;
    public AreaAffector Area;
    public Rigidbody2D Box;
    public TimeSwitch Switch;
    public Text Timer;
    public Goal Goal;

    public Level()
    {
        Engine.Scene.Clear();
        new GameObject("Camera").AddComponent<Camera>();
        // Built as a prefab, so it stays out of Engine.Scene: its components get no Awake here and
        // it never appears in Bullets; only the clones made by Instantiate are live.
        var bullet = Body(new GameObject("Bullet", true) { tag = "Bullet" }).gameObject;
        bullet.AddComponent<SpriteRenderer>();
        bullet.AddComponent<Bullet>();
        Shooter = new GameObject("Shooter").AddComponent<Shoot>();
        var spawn = new GameObject("SpawnPoint").transform;
        spawn.position = new Vector3(0.5f, 0, 0);
        // Each name must match a non-public instance field of the script's type; otherwise
        // GetField returns null and SetValue throws.
        Set(Shooter, ("relativePoint", Shooter.transform), ("SpawnPoint", spawn), ("BulletPrefab", bullet), ("ShootSpeed", 10f));
        var indicator = new GameObject("ShotIndicator");
        // The stub Transform only stores the parent link, so the spawn point keeps the world
        // position (0.5, 0) set above.
        indicator.transform.parent = spawn.parent = Shooter.transform;
        Indicator = indicator.AddComponent<ShotIndicator>();
        Set(Indicator, ("minAngle", 10f), ("maxAngle", 80f));
        var area = new GameObject("Area");
        area.AddComponent<SpriteRenderer>();
        Area = area.AddComponent<AreaAffector>();
        Box = Body(new GameObject("GravityBox") { tag = "AAGravityBox" });
        Switch = new GameObject("TimeSwitch").AddComponent<TimeSwitch>();
        Set(Switch, ("Interval", 3f));
        var display = new GameObject("TimeSwitchDisplay");
        Timer = display.AddComponent<Text>();
        Set(display.AddComponent<TimeSwitchDisplay>(), ("timer", Switch));
        Goal = new GameObject("Goal").AddComponent<Goal>();
        // WinCanvases counts only the live clones of this prefab, which Clone names
        // "WinCanvas(Clone)".
        Goal.WinCanvas = new GameObject("WinCanvas", true);
    }

    /// <summary>
    /// Scene order, so the last entry is the newest clone; Play uses that to pick the bullet a
    /// command targets.
    /// </summary>
    public static Bullet[] Bullets => Object.FindObjectsOfType<Bullet>();
    public static int WinCanvases => Object.FindObjectsOfType<Transform>().Count(t => t.gameObject.name == "WinCanvas(Clone)");

    static Rigidbody2D Body(GameObject body)
    {
        body.AddComponent<Collider2D>();
        return body.AddComponent<Rigidbody2D>();
    }

    static void Set(object script, params (string field, object value)[] fields)
    {
        foreach (var (field, value) in fields)
            script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }

    // Each command but wait runs one frame.
    public void Play(string command)
    {
        // The appended empty word lets one-word commands such as "fire" read words[1]; body is
        // then the newest bullet's Rigidbody2D, or null when no bullet exists.
        var words = command.Split(' ').Append("").ToArray();
        var body = words[1] == "box" ? Box : Bullets.LastOrDefault()?.GetComponent<Rigidbody2D>();
        switch (words[0])
        {
            case "mouse":
                Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
                break;
            case "fire":
                // Engine.Frame clears Pressed after its Update pass, so the button is down only
                // for the frame run at the end of this method.
                Input.Pressed.Add("Fire1");
                break;
            case "wait":
                // Seconds become whole frames of 1/60 s: "wait 0.1" runs 6 frames and "wait 0.02"
                // runs 1. The early return skips the trailing frame.
                for (var frames = System.Math.Round(float.Parse(words[1]) * 60); frames > 0; frames--)
                    Engine.Frame(1f / 60);
                return;
            // When there is no body, the when clause fails and the command falls to default.
            case "stay" or "exit" when body != null:
                Area.gameObject.SendMessage(words[0] == "stay" ? "OnTriggerStay2D" : "OnTriggerExit2D", body.GetComponent<Collider2D>());
                break;
            case "hit" when body != null:
                Goal.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = body.gameObject });
                break;
            default:
                System.Console.WriteLine("?");
                return;
        }
        Engine.Frame(1f / 60);
    }

    public string Status()
    {
        // One line per live bullet, then one summary line.
        var c = Area.GetComponent<SpriteRenderer>().color;
        return string.Concat(Bullets.Select(b => $"bullet {b.GetComponent<Rigidbody2D>().velocity} gravity"
            + $" {b.GetComponent<Rigidbody2D>().gravityScale} alpha {b.GetComponent<SpriteRenderer>().color.a:F2}\n"))
            + $"aim {Shooter.GetAngle():F0} indicator {Indicator.transform.localEulerAngles.z:F0} area on {Area.IsOn}"
            + $" ({c.r:F2}, {c.g:F2}, {c.b:F2}, {c.a:F2}) timer {Timer.text} box gravity {Box.gravityScale} win {WinCanvases}";
    }
}
