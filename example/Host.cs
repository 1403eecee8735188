/*
 * Boots the game inside the engine and drives it with text commands. Boot clears static instances,
 * points saved data at a folder and optionally seeds Unity's random numbers. It then registers the
 * scenes through Scenes.Register, starts the engine and runs two frames. Do splits a line into a
 * command word and an argument and acts on active objects found by exact name. Click, press and
 * release each advance one frame, and wait advances frames at sixty a second. Show prints the
 * current scene and matching objects. Frames and Program's read loop both check Stopped.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The host's part that Unity plays on a phone: it registers the scenes and assets, runs the
    /// frames and turns typed commands into taps, presses and tilt.
    /// </summary>
    public class Host
    {
        bool quit;

        /// <summary>
        /// True once a "quit" command has run or the engine reports a quit request; after that,
        /// Frames runs no further frames.
        /// </summary>
        public bool Stopped { get { return quit || Engine.QuitRequested; } }

        /// <summary>
        /// Launches the game with its saved data in dataPath; a seed makes the traffic the same each run.
        /// </summary>
        public static Host Boot(string dataPath, int? seed)
        {
            // The statics below are cleared so that a Boot after an earlier one in the same
            // process does not pick up that run's objects.
            Engine.Reset();
            StartGame.instance = null;
            LoadLevelUnDestroy.Instance = null;
            GameInterface.gameInterface = null;
            // The PlayerPrefs replacement builds its file path from persistentDataPath, so this is
            // set before the scenes register or any saved value is read.
            Application.persistentDataPath = dataPath;
            if (seed.HasValue)
            {
                UnityEngine.Random.InitState(seed.Value);
            }
            Scenes.Register();
            Engine.Start();
            Host host = new Host();
            host.Frames(2);
            return host;
        }

        public void Frames(int count)
        {
            // count is an upper bound: the loop ends as soon as Stopped turns true, and a count of
            // zero or less runs no frame.
            for (int i = 0; i < count && !Stopped; i++)
            {
                Engine.Frame();
            }
        }

        /// <summary>
        /// Runs one command and returns what it prints.
        /// </summary>
        public string Do(string line)
        {
            // The line splits at the first space only, so "show txt_Score Over" gives the command
            // "show" and the argument "txt_Score Over". A blank line trims to "" and returns
            // nothing.
            string[] parts = line.Trim().Split(new[] { ' ' }, 2);
            string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
            float number;
            switch (parts[0])
            {
                case "":
                    return string.Empty;
                case "click":
                    // Of the active objects with that exact name, the first whose Button is
                    // enabled and interactable wins; objects without a Button are skipped.
                    Button button = Active(arg).Select(go => go.GetComponent<Button>())
                        .FirstOrDefault(b => b != null && b.isActiveAndEnabled && b.interactable);
                    if (button == null)
                    {
                        return "no active button " + arg;
                    }
                    // The click calls onClick directly, with no raycast, and then runs one frame
                    // so its effects show before the next command.
                    button.onClick.Invoke();
                    Frames(1);
                    return string.Empty;
                case "press":
                case "release":
                    GameObject target = Active(arg).FirstOrDefault();
                    if (target == null)
                    {
                        return "no active object " + arg;
                    }
                    Graphic graphic = target.GetComponent<Graphic>();
                    // An object whose Graphic has raycastTarget off is refused; an object with no
                    // Graphic at all is still pressed.
                    if (graphic != null && !graphic.raycastTarget)
                    {
                        return arg + " takes no pointer now";
                    }
                    foreach (MonoBehaviour mb in target.GetComponents<MonoBehaviour>())
                    {
                        // Every behaviour on the object that handles the event gets its own new
                        // PointerEventData.
                        if (parts[0] == "press" && mb is IPointerDownHandler down) down.OnPointerDown(new PointerEventData());
                        if (parts[0] == "release" && mb is IPointerUpHandler up) up.OnPointerUp(new PointerEventData());
                    }
                    Frames(1);
                    return string.Empty;
                case "tilt":
                case "wait":
                    // The invariant culture makes "0.5" parse the same in any locale.
                    if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                    {
                        return parts[0] + " needs a number";
                    }
                    if (parts[0] == "tilt")
                    {
                        // Only the x tilt is set, and it stays until the next tilt command.
                        Input.acceleration = new Vector3(number, 0, 0);
                    }
                    else
                    {
                        // Sixty frames a second: "wait 1.5" runs 90 frames, and a negative wait
                        // runs none.
                        Frames((int)Math.Round(number * 60));
                    }
                    return string.Empty;
                case "show":
                    return Show(arg);
                case "quit":
                    quit = true;
                    return string.Empty;
                default:
                    return "unknown command " + parts[0];
            }
        }

        static IEnumerable<GameObject> Active(string name)
        {
            // The matches are copied into a list at once, so objects made or removed later do not
            // change the result.
            return Engine.Objects.Where(go => go.name == name && go.activeInHierarchy).ToList();
        }

        /// <summary>
        /// The scene's name, then each active object whose name holds text: its Text, an Image's
        /// fill and sprite, or a car's position and speed.
        /// </summary>
        public string Show(string text)
        {
            StringBuilder sb = new StringBuilder("scene " + Engine.SceneName);
            // A copy is walked, so the scene's object list can change without breaking the loop.
            foreach (GameObject go in Engine.Objects.ToList())
            {
                // The match is case-sensitive and by substring; an empty text lists every active
                // object.
                if (!go.activeInHierarchy || !go.name.Contains(text))
                {
                    continue;
                }
                sb.Append('\n').Append(go.name);
                Text label = go.GetComponent<Text>();
                Image image = go.GetComponent<Image>();
                CarView car = go.GetComponent<CarView>();
                CarAI ai = go.GetComponent<CarAI>();
                // Only the first matching case prints, in this order: a Text, a car with a
                // Rigidbody, a CarAI, a police car (always reported at speed 20), then an Image.
                if (label != null)
                {
                    sb.Append(": ").Append(label.text);
                }
                else if (car != null && car.m_Rigidbody != null)
                {
                    sb.Append(": at ").Append(go.transform.position).Append(" speed ").Append((int)car.CurrentSpeed);
                }
                else if (ai != null)
                {
                    sb.Append(": at ").Append(go.transform.position).Append(" speed ").Append((int)ai.speed);
                }
                else if (go.GetComponent<PoliceCarAI>() != null)
                {
                    sb.Append(": at ").Append(go.transform.position).Append(" speed 20");
                }
                else if (image != null)
                {
                    // Up to two decimals are printed: a fill of 0.5 prints "0.5" and a fill of 1
                    // prints "1".
                    sb.Append(": fill ").Append(image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
                    if (image.sprite != null)
                    {
                        sb.Append(' ').Append(image.sprite.name);
                    }
                }
            }
            return sb.ToString();
        }
    }
}
