// The host's session: it launches the boot scene and carries out the commands a person gives, as
// the phone would deliver them (taps, typing, keys, time passing, server messages, the face seen
// by the camera).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    public sealed class App
    {
        // One frame of game time.
        public const float FrameTime = 1f / 30f;

        public App(string dataDir = null)
        {
            EngineHost.Reset(dataDir);
            Scenes.Register();
        }

        public void Start()
        {
            EngineHost.Launch(Scenes.Boot);
            Frame();
        }

        public void Frame()
        {
            EngineHost.Step(FrameTime);
        }

        public void Wait(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames && !UnityEngine.Application.IsQuitting; i++)
            {
                Frame();
            }
        }

        // Carries out one command line; returns what it prints.
        public string Execute(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                return "";
            }
            int space = line.IndexOf(' ');
            string command = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            switch (command)
            {
                case "click":
                    Click(rest);
                    break;
                case "type":
                    {
                        int split = rest.IndexOf(' ');
                        Type(split < 0 ? rest : rest.Substring(0, split), split < 0 ? "" : rest.Substring(split + 1));
                        break;
                    }
                case "key":
                    EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
                    break;
                case "wait":
                    Wait(float.Parse(rest, CultureInfo.InvariantCulture));
                    return "";
                case "screen":
                    return Screen();
                case "push":
                    GameSparks.Core.GSServerStandIn.Push(rest);
                    break;
                case "face":
                    FaceCoreStandIn.FaceTrackerStandIn.SetPose(rest);
                    break;
                default:
                    throw new ArgumentException("unknown command: " + command);
            }
            Frame();
            return "";
        }

        // ---- finding what is on screen ----

        // The object's path from its root; a name that several siblings share gets "#2", "#3", ...
        // after it on the second and later ones (rows of a list, say).
        public static string PathOf(GameObject go)
        {
            var parts = new List<string>();
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                int same = 1;
                if (t.parent != null)
                {
                    for (int i = 0; i < t.GetSiblingIndex(); i++)
                    {
                        if (t.parent.GetChild(i).name == t.name)
                        {
                            same++;
                        }
                    }
                }
                parts.Insert(0, same > 1 ? t.name + "#" + same : t.name);
            }
            return string.Join("/", parts);
        }

        // The active object named by a path (its end, as `screen` prints it) or a name; the last one
        // on screen wins, as the topmost one takes a tap.
        public static GameObject Find(string path)
        {
            GameObject found = EngineHost.AllObjects()
                .Where(g => g.activeInHierarchy)
                .LastOrDefault(g => g.name == path || PathOf(g) == path || PathOf(g).EndsWith("/" + path));
            if (found == null)
            {
                throw new ArgumentException("nothing on screen at " + path);
            }
            return found;
        }

        // A tap: pointer down, up and click on the object, bubbling to the first handler above it,
        // as Unity's input module does.
        public void Click(string path)
        {
            GameObject target = Find(path);
            // UI objects sit on a screen-space canvas, where world and screen points agree.
            Vector3 point = target.transform is RectTransform || Camera.main == null
                ? target.transform.position
                : Camera.main.WorldToScreenPoint(target.transform.position);
            EngineHost.Touch(point);
            var data = new PointerEventData(EventSystem.current) { position = point, pressPosition = point };
            ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerDownHandler);
            ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerUpHandler);
            ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerClickHandler);
        }

        // Typing: into the on-screen keyboard if the program opened one, else into the input field.
        public void Type(string path, string text)
        {
            if (TouchScreenKeyboard.Current != null)
            {
                TouchScreenKeyboard.Current.Submit(text);
                return;
            }
            InputField field = Find(path).GetComponent<InputField>();
            if (field == null)
            {
                throw new ArgumentException(path + " is no input field");
            }
            field.TypeText(text);
        }

        // What a person sees: each active object that shows text, takes input or can be tapped,
        // and the popups open.
        public string Screen()
        {
            var sb = new StringBuilder();
            sb.AppendLine("== scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + " ==");
            foreach (GameObject go in EngineHost.AllObjects().Where(g => g.activeInHierarchy))
            {
                var shown = new List<string>();
                InputField input = go.GetComponent<InputField>();
                if (input != null)
                {
                    shown.Add("[input] \"" + input.text + "\"");
                }
                Text text = go.GetComponent<Text>();
                if (text != null && !string.IsNullOrEmpty(text.text) && text.enabled && (input == null || text != input.textComponent))
                {
                    shown.Add("\"" + text.text + "\"");
                }
                TMPro.TextMeshProUGUI tmp = go.GetComponent<TMPro.TextMeshProUGUI>();
                if (tmp != null && !string.IsNullOrEmpty(tmp.text) && tmp.enabled)
                {
                    shown.Add("\"" + tmp.text + "\"");
                }
                Toggle toggle = go.GetComponent<Toggle>();
                if (toggle != null)
                {
                    shown.Add("[toggle " + (toggle.isOn ? "on" : "off") + "]");
                }
                Button button = go.GetComponent<Button>();
                if (button != null)
                {
                    shown.Add(button.IsInteractable() ? "[button]" : "[button, disabled]");
                }
                Slider slider = go.GetComponent<Slider>();
                if (slider != null)
                {
                    shown.Add("[slider " + slider.value.ToString("0.##", CultureInfo.InvariantCulture) + "]");
                }
                if (shown.Count > 0)
                {
                    sb.AppendLine(PathOf(go) + " " + string.Join(" ", shown));
                }
            }
            string popups = string.Join(", ", OpenPopups());
            sb.AppendLine("popups: " + (popups.Length == 0 ? "none" : popups));
            return sb.ToString();
        }

        public static IEnumerable<string> OpenPopups()
        {
            System.Type popupType = Scenes.ProgramType("BasePopup");
            if (popupType == null)
            {
                return Enumerable.Empty<string>();
            }
            return UnityEngine.Object.FindObjectsOfType(popupType)
                .Select(p => (string)popupType.GetProperty("PopupName").GetValue(p));
        }
    }
}
