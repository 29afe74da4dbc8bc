// Small helpers the scene builders use to make objects the way a scene file would hold them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class Build
    {
        // The buttons the scenes built and what each sends.
        static readonly List<(Button button, MonoBehaviour target, string method, string arg)> wired = new List<(Button, MonoBehaviour, string, string)>();

        // Makes go a button as a scene file wires one: a press sends target's method with the argument set on it (none when
        // arg is null).
        public static Button Wire(GameObject go, MonoBehaviour target, string method, string arg = null)
        {
            var b = go.GetComponent<Button>() ?? (go.GetComponent<Image>() ?? go.AddComponent<Image>()).gameObject.AddComponent<Button>();
            wired.Add((b, target, method, arg));
            b.onClick.AddListener(() => Commands.Call(target, method, arg));
            return b;
        }

        // The buttons of the loaded scenes that send Type.method with arg.
        public static Button[] Sending(string type, string method, string arg)
        {
            wired.RemoveAll(w => !w.button);
            return wired.Where(w => w.target.GetType().Name == type && w.method == method && w.arg == arg).Select(w => w.button).ToArray();
        }

        // A plain object under parent.
        public static GameObject Go(string name, Transform parent = null, Vector3? pos = null, string tag = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            if (pos.HasValue) go.transform.position = pos.Value;
            if (tag != null) go.tag = tag;
            go.SetActive(active);
            return go;
        }
        public static T Go<T>(string name, Transform parent = null, Vector3? pos = null, string tag = null) where T : Component =>
            Go(name, parent, pos, tag).AddComponent<T>();

        // A UI object (RectTransform) under parent.
        public static GameObject Ui(string name, Transform parent, bool active = true)
        {
            var go = new GameObject(name, typeof(RectTransform));
            if (parent != null) go.transform.SetParent(parent, false);
            go.SetActive(active);
            return go;
        }
        public static T Ui<T>(string name, Transform parent, bool active = true) where T : Component => Ui(name, parent, active).AddComponent<T>();
        public static Text Text(string name, Transform parent, string text = "")
        {
            var t = Ui<Text>(name, parent);
            t.text = text;
            return t;
        }

        // The SoundManager tagged "soundmanager": its audio sources with clips, the clips it plays and the one-shot
        // sound object it clones.
        public static SoundManager Sound()
        {
            var sm = Go<SoundManager>("SoundManager", null, null, "soundmanager");
            sm.audioSource = Prefabs.Sound;
            Fill(sm, sm.transform);
            foreach (var f in typeof(SoundManager).GetFields())
            {
                if (f.FieldType == typeof(AudioSource)) ((AudioSource)f.GetValue(sm)).clip = Clip(f.Name);
                else if (f.FieldType == typeof(AudioClip)) f.SetValue(sm, Clip(f.Name));
                else if (f.FieldType == typeof(AudioClip[])) f.SetValue(sm, new[] { Clip(f.Name + "1"), Clip(f.Name + "2") });
            }
            sm.BgMusic.loop = true;
            return sm;
        }
        public static AudioClip Clip(string name) => AudioClip.Create(name, 44100, 1, 44100, false);

        // A box collider of the given size; with a kinematic body when it has to meet other colliders.
        public static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false, bool body = false)
        {
            var box = go.AddComponent<BoxCollider>();
            box.size = size;
            box.isTrigger = trigger;
            if (body) { var rb = go.AddComponent<Rigidbody>(); rb.isKinematic = true; rb.useGravity = false; }
            return box;
        }

        // A child of parent at a local position.
        public static GameObject At(string name, Transform parent, Vector3 local, bool active = true)
        {
            var go = Go(name, parent, null, null, active);
            go.transform.localPosition = local;
            return go;
        }

        // Gives each named public field of c (a GameObject or an engine component) a new UI object under parent, named
        // after the field; returns the last one.
        public static GameObject Fields(Component c, Transform parent, params string[] names)
        {
            GameObject go = null;
            foreach (var n in names)
            {
                var f = c.GetType().GetField(n) ?? throw new ArgumentException(c.GetType().Name + " has no field " + n);
                go = Ui(n, parent);
                f.SetValue(c, f.FieldType == typeof(GameObject) ? go : (object)go.AddComponent(f.FieldType));
            }
            return go;
        }

        // The transform of what the named public field of c holds (a GameObject or a component).
        public static Transform Of(Component c, string name) => c.GetType().GetField(name).GetValue(c) switch
        {
            GameObject g => g.transform,
            Component k => k.transform,
            _ => null
        };

        // Gives every public GameObject or engine-component field of c that the scene left empty a blank UI object
        // under parent, named after the field, as a scene holds objects the scripts only switch on and off.
        public static void Fill(Component c, Transform parent, params string[] skip)
        {
            foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (Array.IndexOf(skip, f.Name) >= 0 || f.GetValue(c) is UnityEngine.Object o && o) continue;
                var t = f.FieldType;
                if (t == typeof(GameObject)) f.SetValue(c, Ui(f.Name, parent));
                else if (t.Assembly == typeof(GameObject).Assembly && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract
                         && !typeof(Transform).IsAssignableFrom(t) && !typeof(Collider).IsAssignableFrom(t) && t != typeof(Rigidbody))
                    f.SetValue(c, Ui(f.Name, parent).AddComponent(t));
            }
        }
    }
}
