/*
 * Drives the game from standard input, one command per line, and runs each command as one or more
 * 0.01 s frames through Player.Frame. press, down and up call the Button or HoldButton handler of
 * a UI object found by name. key, wait, drive and crash feed keys, empty frames, trigger moves and
 * collisions. show prints the active hierarchy. The trigger the taxi last drove into, and which
 * taxi entered it, are kept in two fields across commands, so later frames keep sending
 * OnTriggerStay until the taxi drives out, a different taxi is found or the trigger is switched
 * off.
 */
using System;
using System.Globalization;
using System.Text;
using EVP;
using SWS;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for the game's scripts: runs the build scenes in frames of 0.01 s and turns
/// typed commands into clicks, keys, time, trigger and collision messages.
/// </summary>
public class Runner
{
    /// <summary>
    /// Every Step advances time by this much. For example, "wait 1.5" runs Math.Round(1.5 / 0.01) =
    /// 150 frames.
    /// </summary>
    private const double FrameLength = 0.01;
    /// <summary>
    /// This is the trigger collider the taxi is in, or null. Only Drive sets or clears it.
    /// </summary>
    private Collider inside;
    /// <summary>
    /// This is the taxi that entered inside. When Taxi() later returns another object, Stay and
    /// Exit are no longer sent for the old trigger.
    /// </summary>
    private GameObject insideTaxi;

    public Runner()
    {
        // Gives Player the six scene builders in build order.
        Player.Start(Scenes.All);
    }

    public static void Main()
    {
        Runner runner = new Runner();
        string line;
        // The running check comes first, so no further line is read once the game has quit.
        while (Player.running && (line = Console.ReadLine()) != null)
        {
            runner.Do(line);
        }
    }

    public void Do(string line)
    {
        // The line is split into at most two parts, so a name with spaces such as "Main Camera"
        // stays whole. An empty line gives words[0] == "", which falls through every branch
        // silently.
        string[] words = line.Trim().Split(' ', 2);
        string name = words.Length > 1 ? words[1].Trim() : string.Empty;
        KeyCode key;
        double seconds;

        if (words[0] == "press" || words[0] == "down" || words[0] == "up")
        {
            Click(words[0], name);
        }
        else if (words[0] == "key" && Enum.TryParse(name, out key))
        {
            // The press and the release fall in two consecutive frames, not in one.
            Step(() => Input.Press(key));
            Step(() => Input.Release(key));
        }
        else if (words[0] == "wait" && double.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
        {
            // The frame count is recomputed on each pass, and the loop stops early if the game
            // quits mid-wait. Tiny or negative values round to no frames; for example, 0.004 /
            // 0.01 = 0.4 rounds to 0.
            for (int i = 0; i < Math.Round(seconds / FrameLength) && Player.running; i++)
            {
                Step(null);
            }
        }
        else if (words[0] == "drive" && Taxi() != null)
        {
            // With no taxi in the scene, drive and crash fall through to the "can't do" message.
            Drive(name);
        }
        else if (words[0] == "crash" && Taxi() != null)
        {
            // This Collision is newly made with nothing set on it.
            Step(() => Taxi().SendMessage("OnCollisionEnter", new Collision()));
        }
        else if (words[0] == "show")
        {
            Show();
        }
        else if (words[0] != string.Empty)
        {
            Console.WriteLine("can't do: " + line.Trim());
        }
    }

    /// <summary>
    /// One frame, in which the trigger the taxi is in gets its OnTriggerStay before the events.
    /// </summary>
    private void Step(Action events)
    {
        Player.Frame(FrameLength, () =>
        {
            // Stay is sent only while the taxi found now is the one that entered and the trigger's
            // object is still active in the hierarchy. Switching a bay off therefore stops Stay
            // without any Exit.
            if (inside != null && Taxi() == insideTaxi && inside.gameObject.activeInHierarchy)
            {
                Touch("OnTriggerStay");
            }

            // The command's events run after the Stay, within the same frame.
            events?.Invoke();
        });
    }

    private void Click(string how, string name)
    {
        // Where several objects share a name, such as Home on three panels, only the one
        // GameObject.Find returns is clicked.
        GameObject target = GameObject.Find(name);
        Button button = target == null ? null : target.GetComponent<Button>();
        HoldButton hold = target == null ? null : target.GetComponent<HoldButton>();

        if (how == "press" && button != null)
        {
            Step(button.onClick.Invoke);
        }
        else if (how != "press" && hold != null)
        {
            // A "press" on a HoldButton, or "down"/"up" on a plain Button, ends in the message
            // below.
            Step(how == "down" ? hold.down : hold.up);
        }
        else
        {
            Console.WriteLine("no such button: " + name);
        }
    }

    /// <summary>
    /// Leaves the trigger the taxi is in, crosses the Road for a frame, then drives into the named
    /// trigger and stands on its sibling Parking, if it has one, else on the Road.
    /// </summary>
    private void Drive(string name)
    {
        GameObject target = GameObject.Find(name);
        // Drive runs only when a taxi exists, and taxis are built only in the Game scene, which
        // also builds Road.
        Collider ground = GameObject.Find("Road").GetComponent<Collider>();
        // Road needs no check of its own, but any other name must have a Collider to drive into.
        if (name != "Road" && (target == null || target.GetComponent<Collider>() == null))
        {
            Console.WriteLine("nowhere to drive: " + name);
            return;
        }

        // First frame: Exit is sent only if the same taxi entered the old trigger. inside is then
        // cleared, so the next frame sends no Stay, and every wheel is put on the Road.
        Step(() =>
        {
            if (inside != null && Taxi() == insideTaxi)
            {
                Touch("OnTriggerExit");
            }

            inside = null;
            Ground(ground);
        });

        if (name != "Road")
        {
            // Second frame: inside is set before Touch so both sides get the Enter. For example,
            // driving into a bay's Entry grounds the wheels on that Bay's Parking child.
            Step(() =>
            {
                inside = target.GetComponent<Collider>();
                insideTaxi = Taxi();
                Touch("OnTriggerEnter");
                // If no sibling is named Parking, the wheels stay on the Road. If several are, the
                // last one wins.
                for (int i = 0; i < target.transform.parent.childCount; i++)
                {
                    if (target.transform.parent.GetChild(i).name == "Parking")
                    {
                        ground = target.transform.parent.GetChild(i).GetComponent<Collider>();
                    }
                }

                Ground(ground);
            });
        }
    }

    private GameObject Taxi()
    {
        // The taxi is looked up again on every call, never cached, so the result follows whichever
        // taxi FindObjectOfType now returns.
        VehicleParking taxi = UnityEngine.Object.FindObjectOfType<VehicleParking>();
        return taxi == null ? null : taxi.gameObject;
    }

    private void Touch(string message)
    {
        // The message goes both ways, as a trigger contact would: the taxi gets the trigger
        // collider and the trigger's object gets the taxi's collider. inside must be set.
        Taxi().SendMessage(message, inside);
        inside.gameObject.SendMessage(message, Taxi().GetComponent<Collider>());
    }

    private void Ground(Collider ground)
    {
        foreach (WheelCollider wheel in Taxi().GetComponentsInChildren<WheelCollider>())
        {
            wheel.ground = ground;
        }
    }

    /// <summary>
    /// One line per active object, indented by depth, with what it shows.
    /// </summary>
    private void Show()
    {
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            Show(root.transform, 0);
        }

        // The pedal values are static, but they are printed only while a GameUI exists.
        if (UnityEngine.Object.FindObjectOfType<GameUI>() != null)
        {
            Console.WriteLine("pedals: acceleration " + Number(GameUI.acceleration) + ", brake " + Number(GameUI.brake));
        }
    }

    private void Show(Transform transform, int depth)
    {
        // An inactive object is skipped together with all its children.
        if (!transform.gameObject.activeSelf)
        {
            return;
        }

        // Each level of depth adds two spaces; for example, an object at depth 2 is indented by 4.
        StringBuilder line = new StringBuilder(new string(' ', 2 * depth) + transform.name);
        Text text = transform.GetComponent<Text>();
        Image image = transform.GetComponent<Image>();
        Camera camera = transform.GetComponent<Camera>();
        splineMove mover = transform.GetComponent<splineMove>();
        Transform target = Target(transform);

        if (text != null)
        {
            line.Append(" \"" + text.text + "\"");
        }

        // Only values other than the defaults are appended, so an untouched object prints just its
        // name.
        if (image != null && image.fillAmount != 1f)
        {
            line.Append(" fill " + Number(image.fillAmount));
        }

        if (image != null && image.sprite != null)
        {
            line.Append(" sprite " + image.sprite.name);
        }

        if (image != null && image.color.a != 1f)
        {
            line.Append(" alpha " + Number(image.color.a));
        }

        if (transform.localScale.x != 1f)
        {
            line.Append(" scale " + Number(transform.localScale.x));
        }

        if (camera != null)
        {
            line.Append(camera.enabled ? " camera on" : " camera off");
        }

        // An object is printed with "at" unless its position is exactly zero.
        if (!transform.position.Equals(new Vector3()))
        {
            line.Append(" at " + Numbers(transform.position));
        }

        if (!transform.eulerAngles.Equals(new Vector3()))
        {
            line.Append(" turned " + Numbers(transform.eulerAngles));
        }

        if (mover != null && mover.enabled)
        {
            line.Append(mover.paused ? " held" : " moving");
        }

        if (target != null)
        {
            line.Append(" follows " + target.name);
        }

        Console.WriteLine(line);
        for (int i = 0; i < transform.childCount; i++)
        {
            Show(transform.GetChild(i), depth + 1);
        }
    }

    /// <summary>
    /// The camera controller is checked first, then the minimap, then the compass. A camera
    /// component returns its target even when that target is null.
    /// </summary>
    private static Transform Target(Transform transform)
    {
        VehicleCameraController camera = transform.GetComponent<VehicleCameraController>();
        bl_MiniMap map = transform.GetComponent<bl_MiniMap>();
        bl_MMCompass compass = transform.GetComponent<bl_MMCompass>();

        if (camera != null)
        {
            return camera.target;
        }

        if (map != null && map.m_Target != null)
        {
            return map.m_Target.transform;
        }

        return compass == null ? null : compass.Target;
    }

    private static string Numbers(Vector3 v)
    {
        return "(" + Number(v.x) + ", " + Number(v.y) + ", " + Number(v.z) + ")";
    }

    private static string Number(float value)
    {
        // Rounds to 5 places, and adding 0.0 turns -0 into 0. For example, 0.1f is
        // 0.100000001490116 as a double, which rounds to 0.1 and prints "0.1", while 2f prints
        // "2".
        return (Math.Round(value, 5) + 0.0).ToString("0.#####", CultureInfo.InvariantCulture);
    }
}

/// <summary>
/// A button held down and let go, such as a pedal.
/// </summary>
public class HoldButton : Component
{
    /// <summary>
    /// These are the two actions Runner's down and up commands invoke, set by Scenes.Hold.
    /// </summary>
    public Action down, up;
}
