// The plain UI objects the scene setups build, as a scene file would hold them.
using System;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    internal static class Ui
    {
        // A child UI object (with a RectTransform) holding the given components.
        public static GameObject Child(GameObject parent, string name, params Type[] components)
        {
            var types = new Type[components.Length + 1];
            types[0] = typeof(RectTransform);
            components.CopyTo(types, 1);
            return EngineHost.NewChild(parent, name, types);
        }

        public static Button Button(GameObject parent, string name)
        {
            return Child(parent, name, typeof(Image), typeof(Button)).GetComponent<Button>();
        }

        // A button whose tap calls the script's method, as the inspector wires it.
        public static Button Button(GameObject parent, string name, Component script, string method)
        {
            Button b = Button(parent, name);
            b.onClick.AddPersistentListener(script, method);
            return b;
        }

        public static Text Text(GameObject parent, string name, string text = "")
        {
            Text t = Child(parent, name, typeof(Text)).GetComponent<Text>();
            t.text = text;
            return t;
        }

        // Fills its parent's area.
        public static void Stretch(GameObject go)
        {
            var rect = (RectTransform)go.transform;
            rect.anchorMin = Vector2.zero;
            rect.anchorMax = Vector2.one;
            rect.sizeDelta = Vector2.zero;
        }

        // Blank sprites named as the art they stand for.
        public static Sprite[] Sprites(params string[] names)
        {
            var sprites = new Sprite[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                sprites[i] = Sprite.Create(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f), new Vector2(0.5f, 0.5f));
                sprites[i].name = names[i];
            }
            return sprites;
        }

        // A child holding the script, its other references blank.
        public static Component Filled(GameObject parent, string name, Type script)
        {
            Component c = Child(parent, name).AddComponent(script);
            Scenes.Fill(c);
            return c;
        }

        public static T Filled<T>(GameObject parent, string name) where T : Component
        {
            return (T)Filled(parent, name, typeof(T));
        }

        // A scroller filling its parent's area.
        public static EnhancedScroller Scroller(GameObject parent, string name)
        {
            GameObject go = Child(parent, name, typeof(ScrollRect), typeof(EnhancedScroller));
            Stretch(go);
            return go.GetComponent<EnhancedScroller>();
        }
    }
}
