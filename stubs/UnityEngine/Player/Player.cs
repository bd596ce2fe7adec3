// Stand-in for the Unity player's screen and touch input (engine not available here): reads what the UI shows and works
// its controls the way a finger would (the start's `screen`, `click`, `type`, `toggle`, `key`, `wait` commands; tests call it too).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UIToggle = UnityEngine.UI.Toggle;

namespace UnityEngine
{
    public static class Player
    {
        // ---- reading the screen ----

        // One line per active object that shows something: "path: state", in tree order.
        public static string Screen()
        {
            List<GameObject> objects = new List<GameObject>();
            foreach (GameObject root in Engine.SceneRoots)
            {
                Collect(root, objects);
            }
            HashSet<Graphic> parts = PartsOfControls(objects);
            StringBuilder sb = new StringBuilder();
            foreach (GameObject go in objects)
            {
                string state = Describe(go, parts);
                if (state != null)
                {
                    sb.Append(PathOf(go)).Append(": ").Append(state).Append('\n');
                }
            }
            return sb.ToString().TrimEnd('\n');
        }

        private static void Collect(GameObject go, List<GameObject> into)
        {
            if (go == null || !go.activeInHierarchy)
            {
                return;
            }
            CanvasGroup group = go.GetComponent<CanvasGroup>();
            if (group != null && group.enabled && group.alpha <= 0f)
            {
                return;
            }
            into.Add(go);
            for (int i = 0; i < go.transform.childCount; i++)
            {
                Collect(go.transform.GetChild(i).gameObject, into);
            }
        }

        // Graphics that belong to a control (an input's label, a dropdown's caption, a button's background): the
        // control's line shows them.
        private static HashSet<Graphic> PartsOfControls(List<GameObject> objects)
        {
            HashSet<Graphic> parts = new HashSet<Graphic>();
            foreach (GameObject go in objects)
            {
                foreach (Selectable s in go.GetComponents<Selectable>())
                {
                    parts.Add(s.targetGraphic);
                    InputField input = s as InputField;
                    if (input != null)
                    {
                        parts.Add(input.textComponent);
                        parts.Add(input.placeholder);
                    }
                    Dropdown dropdown = s as Dropdown;
                    if (dropdown != null)
                    {
                        parts.Add(dropdown.captionText);
                    }
                }
            }
            parts.Remove(null);
            return parts;
        }

        private static bool Shows(Behaviour b)
        {
            if (b == null || !b.enabled)
            {
                return false;
            }
            Graphic g = b as Graphic;
            return g == null || g.color.a > 0f;
        }

        private static string Describe(GameObject go, HashSet<Graphic> parts)
        {
            List<string> words = new List<string>();
            Selectable control = go.GetComponents<Selectable>().FirstOrDefault(s => s.enabled);
            InputField input = control as InputField;
            Dropdown dropdown = control as Dropdown;
            Slider slider = control as Slider;
            UIToggle toggle = control as UIToggle;
            if (input != null)
            {
                words.Add("input " + Quote(input.text));
                Text placeholder = input.placeholder as Text;
                if (input.text.Length == 0 && placeholder != null && placeholder.text.Length > 0)
                {
                    words.Add("placeholder " + Quote(placeholder.text));
                }
            }
            else if (dropdown != null)
            {
                string caption = dropdown.value < dropdown.options.Count ? dropdown.options[dropdown.value].text : "";
                words.Add("dropdown " + Quote(dropdown.captionText != null ? dropdown.captionText.text : caption));
            }
            else if (slider != null)
            {
                words.Add("slider " + Number(slider.value));
            }
            else if (toggle != null)
            {
                words.Add("toggle " + (toggle.isOn ? "on" : "off"));
            }
            else if (control is Button)
            {
                Image face = go.GetComponent<Image>();
                words.Add(Shows(face) && face.sprite != null ? "button image " + face.sprite.name : "button");
            }
            Text text = go.GetComponent<Text>();
            if (Shows(text) && !parts.Contains(text))
            {
                words.Add(Quote(text.shownText));
            }
            if (words.Count == 0)
            {
                Image image = go.GetComponent<Image>();
                if (Shows(image) && !parts.Contains(image) && (image.sprite != null || image.fillAmount < 1f))
                {
                    string w = "image " + (image.sprite == null ? "(none)" : image.sprite.name);
                    if (image.fillAmount < 1f)
                    {
                        w += " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
                    }
                    words.Add(w);
                }
                RawImage raw = go.GetComponent<RawImage>();
                if (Shows(raw) && !parts.Contains(raw) && raw.texture != null)
                {
                    words.Add("image " + raw.texture.name);
                }
            }
            if (control != null && !control.IsInteractable())
            {
                words.Add("(disabled)");
            }
            return words.Count == 0 ? null : string.Join(" ", words);
        }

        private static string Quote(string s)
        {
            return "\"" + (s ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "").Replace("\n", "\\n") + "\"";
        }

        private static string Number(float f)
        {
            return f.ToString("0.##", CultureInfo.InvariantCulture);
        }

        // ---- paths ----

        // "Canvas/LoginView/txtUserName"; a later sibling with the same name gets its rank: "Item(Clone)[2]".
        public static string PathOf(GameObject go)
        {
            List<string> names = new List<string>();
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                names.Add(Segment(t.gameObject));
            }
            names.Reverse();
            return string.Join("/", names);
        }

        private static string Segment(GameObject go)
        {
            IEnumerable<GameObject> siblings = Siblings(go);
            int rank = 1;
            foreach (GameObject s in siblings)
            {
                if (s == go)
                {
                    break;
                }
                if (s.name == go.name)
                {
                    rank++;
                }
            }
            return rank == 1 ? go.name : go.name + "[" + rank + "]";
        }

        private static IEnumerable<GameObject> Siblings(GameObject go)
        {
            Transform parent = go.transform.parent;
            if (parent == null)
            {
                return Engine.SceneRoots;
            }
            return Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i).gameObject);
        }

        private static IEnumerable<GameObject> AllObjects()
        {
            Stack<GameObject> todo = new Stack<GameObject>(Engine.SceneRoots.Reverse());
            while (todo.Count > 0)
            {
                GameObject go = todo.Pop();
                yield return go;
                for (int i = go.transform.childCount - 1; i >= 0; i--)
                {
                    todo.Push(go.transform.GetChild(i).gameObject);
                }
            }
        }

        // The object at this exact path, else the only one (preferring active ones) whose path ends with it.
        public static GameObject Find(string path)
        {
            string error;
            return Find(path, out error);
        }

        private static GameObject Find(string path, out string error)
        {
            error = null;
            path = (path ?? "").Trim().Trim('/');
            List<KeyValuePair<GameObject, string>> all = AllObjects().Select(go => new KeyValuePair<GameObject, string>(go, PathOf(go))).ToList();
            foreach (KeyValuePair<GameObject, string> p in all)
            {
                if (p.Value == path)
                {
                    return p.Key;
                }
            }
            List<GameObject> found = all.Where(p => p.Value.EndsWith("/" + path, StringComparison.Ordinal)).Select(p => p.Key).ToList();
            if (found.Count > 1)
            {
                List<GameObject> active = found.Where(go => go.activeInHierarchy).ToList();
                if (active.Count > 0)
                {
                    found = active;
                }
            }
            if (found.Count == 1)
            {
                return found[0];
            }
            error = found.Count == 0
                ? "not found: " + path
                : "ambiguous: " + path + " matches " + string.Join(", ", found.Take(5).Select(PathOf)) + (found.Count > 5 ? ", ..." : "");
            return null;
        }

        // ---- touching ----

        // A tap on the object: pointer enter, down, up, click and exit, each sent to the object (or its nearest parent)
        // that handles it, as Unity's event system does. Refused when the object is hidden or its control is disabled.
        public static string Click(string path)
        {
            string error;
            GameObject go = Reach(path, out error);
            if (go == null)
            {
                return error;
            }
            string result = Tap(go);
            Engine.Frame();
            return result;
        }

        public static string Toggle(string path, bool on)
        {
            string error;
            GameObject go = Reach(path, out error);
            if (go == null)
            {
                return error;
            }
            UIToggle toggle = go.GetComponent<UIToggle>();
            if (toggle == null)
            {
                return "not a toggle: " + PathOf(go);
            }
            if (toggle.isOn == on)
            {
                return "ok (already " + (on ? "on" : "off") + ")";
            }
            string result = Tap(go);
            Engine.Frame();
            if (result == "ok" && toggle.isOn != on)
            {
                return "no change: " + PathOf(go) + " stays " + (toggle.isOn ? "on" : "off") + (toggle.group != null ? " (its group keeps one on)" : "");
            }
            return result;
        }

        // Typed text: an input field gets focus, the text (onValueChanged) and loses focus (onEndEdit).
        // On a dropdown it chooses the option with that text (or index); on a slider it sets the value.
        public static string Type(string path, string text)
        {
            string error;
            GameObject go = Reach(path, out error);
            if (go == null)
            {
                return error;
            }
            text = text ?? "";
            string result = "ok";
            try
            {
                InputField input = go.GetComponent<InputField>();
                Dropdown dropdown = go.GetComponent<Dropdown>();
                Slider slider = go.GetComponent<Slider>();
                if (input != null)
                {
                    input.ActivateInputField();
                    // The whole text is set in one step rather than entered key by key as on a
                    // device.
                    input.text = text;
                    input.DeactivateInputField();
                    if (input.text != text)
                    {
                        result = "ok (the field took " + Quote(input.text) + ")";
                    }
                }
                else if (dropdown != null)
                {
                    int index = dropdown.options.FindIndex(o => o.text == text);
                    if (index < 0 && (!int.TryParse(text, out index) || index < 0 || index >= dropdown.options.Count))
                    {
                        return "no option " + Quote(text) + " in " + PathOf(go);
                    }
                    dropdown.value = index;
                }
                else if (slider != null)
                {
                    float v;
                    if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out v))
                    {
                        return "not a number: " + text;
                    }
                    slider.value = v;
                }
                else
                {
                    return "not an input field: " + PathOf(go);
                }
            }
            catch (Exception e)
            {
                result = Failure(e);
            }
            Engine.Frame();
            return result;
        }

        public static string Wait(float seconds)
        {
            Engine.Wait(seconds);
            return "ok";
        }

        // One command line; null when the line is not a player command (the start handles its own).
        public static string Run(string line)
        {
            line = (line ?? "").TrimEnd('\r', '\n');
            string[] words = line.Trim().Split(new[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return null;
            }
            string command = words[0].ToLowerInvariant();
            string path = words.Length > 1 ? words[1] : null;
            switch (command)
            {
                case "screen":
                    return Screen();
                case "click":
                    return path == null ? "usage: click PATH" : Click(path);
                case "type":
                    if (path == null)
                    {
                        return "usage: type PATH TEXT";
                    }
                    string rest = line.TrimStart();
                    rest = rest.Substring(rest.IndexOf(path, words[0].Length, StringComparison.Ordinal) + path.Length);
                    return Type(path, rest.TrimStart(' ', '\t'));
                case "toggle":
                    if (path == null || words.Length < 3 || (words[2].Trim() != "on" && words[2].Trim() != "off"))
                    {
                        return "usage: toggle PATH on|off";
                    }
                    return Toggle(path, words[2].Trim() == "on");
                case "key":
                    KeyCode key;
                    if (path == null || !Enum.TryParse(path, true, out key))
                    {
                        return "usage: key KEYCODE (Escape is the phone's Back button)";
                    }
                    Engine.PressKey(key);
                    Engine.Frame();
                    return "ok";
                case "wait":
                    float seconds;
                    if (path == null || !float.TryParse(path, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0f)
                    {
                        return "usage: wait SECONDS";
                    }
                    return Wait(seconds);
                default:
                    return null;
            }
        }

        // The object, when a finger could work it: shown, and its control enabled and interactable.
        private static GameObject Reach(string path, out string error)
        {
            GameObject go = Find(path, out error);
            if (go == null)
            {
                return null;
            }
            if (!go.activeInHierarchy)
            {
                error = "refused: " + PathOf(go) + " is not shown";
                return null;
            }
            // Only CanvasGroups are checked here. Nothing tests whether another object covers this
            // one or whether its graphic is a raycast target, as Unity's raycast would, and the
            // walk goes on to the root even past a group that ignores parent groups.
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && group.enabled && !group.blocksRaycasts)
                {
                    error = "refused: " + PathOf(go) + " takes no taps (the CanvasGroup on " + PathOf(t.gameObject) + " lets them through)";
                    return null;
                }
            }
            // The control that gets the tap: on the object, or on the parent that handles its taps (a button's label).
            GameObject target = HandlerOf<IPointerClickHandler>(go) ?? HandlerOf<IPointerDownHandler>(go) ?? go;
            Selectable control = go.GetComponent<Selectable>() ?? target.GetComponent<Selectable>();
            if (control != null && (!control.enabled || !control.IsInteractable()))
            {
                error = "refused: " + PathOf(go) + " is not interactable";
                return null;
            }
            return go;
        }

        // Enter, down, up, click and exit, each sent where Unity's event system sends it: enter and exit to the object
        // and its parents, down to the nearest one that handles it, click to the nearest clickable one when that is the
        // one pressed.
        private static string Tap(GameObject go)
        {
            EventSystem system = EventSystem.current;
            PointerEventData data = new PointerEventData(system);
            // The object's transform position is used as the pointer's screen point, whereas Unity
            // gives the pixel coordinates where the pointer is.
            data.position = new Vector2(go.transform.position.x, go.transform.position.y);
            data.pressPosition = data.position;
            data.pointerCurrentRaycast = new RaycastResult { gameObject = go, screenPosition = data.position };
            data.pointerPressRaycast = data.pointerCurrentRaycast;
            data.clickCount = 1;
            data.clickTime = Time.unscaledTime;
            data.eligibleForClick = true;
            data.pointerEnter = go;
            List<GameObject> under = new List<GameObject>();
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                under.Add(t.gameObject);
            }
            data.hovered.AddRange(under);

            List<string> failures = new List<string>();
            system.pointerOverGameObject = go;
            try
            {
                foreach (GameObject g in under)
                {
                    Send<IPointerEnterHandler>(g, h => h.OnPointerEnter(data), failures);
                }
                // No drag events are sent, unlike Unity's input module, which also sends
                // initialize-potential-drag on press.
                GameObject press = HandlerOf<IPointerDownHandler>(go);
                GameObject clickTarget = HandlerOf<IPointerClickHandler>(go);
                Send<IPointerDownHandler>(press, h => h.OnPointerDown(data), failures);
                data.pointerPress = press ?? clickTarget;
                data.rawPointerPress = go;
                Send<IPointerUpHandler>(data.pointerPress, h => h.OnPointerUp(data), failures);
                if (clickTarget != null && data.pointerPress == clickTarget)
                {
                    Send<IPointerClickHandler>(clickTarget, h => h.OnPointerClick(data), failures);
                }
                data.eligibleForClick = false;
                data.pointerPress = null;
                foreach (GameObject g in under)
                {
                    Send<IPointerExitHandler>(g, h => h.OnPointerExit(data), failures);
                }
                if (failures.Count > 0)
                {
                    return string.Join("; ", failures);
                }
                // a tap that loads another scene has destroyed them: they still took it
                return (object)press != null || (object)clickTarget != null ? "ok" : "nothing happens: " + PathOf(go) + " takes no taps";
            }
            finally
            {
                system.pointerOverGameObject = null;
            }
        }

        // The object itself or its nearest parent with a handler of that kind (Unity's ExecuteEvents.GetEventHandler).
        private static GameObject HandlerOf<T>(GameObject go) where T : class, IEventSystemHandler
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                if (Handlers<T>(t.gameObject).Count > 0)
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        private static List<T> Handlers<T>(GameObject go) where T : class, IEventSystemHandler
        {
            List<T> list = new List<T>();
            if (go == null || !go.activeInHierarchy)
            {
                return list;
            }
            foreach (T h in go.GetComponents<T>())
            {
                Behaviour b = h as Behaviour;
                if (b == null || b.isActiveAndEnabled)
                {
                    list.Add(h);
                }
            }
            return list;
        }

        // Calls every handler on the object; an exception is logged and reported, and the others still run (as in Unity).
        private static void Send<T>(GameObject go, Action<T> call, List<string> failures) where T : class, IEventSystemHandler
        {
            foreach (T h in Handlers<T>(go))
            {
                try
                {
                    call(h);
                }
                catch (Exception e)
                {
                    failures.Add(Failure(e));
                }
            }
        }

        private static string Failure(Exception e)
        {
            if (e is System.Reflection.TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            Engine.Report(e);
            return "error: " + e.GetType().Name + ": " + e.Message;
        }
    }
}
