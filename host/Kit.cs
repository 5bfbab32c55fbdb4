using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using DragonBones;
using privetia;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// What the scene builders share: objects built inactive and switched on together when the
    /// scene is done, blank placeholder art, colliders, UI, and the parts most scenes hold.
    /// </summary>
    public static class Kit
    {
        private static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly HashSet<GameObject> hidden = new HashSet<GameObject>();

        /// <summary>A new object; a root stays off until Finish, a child is placed under its parent.</summary>
        public static GameObject Obj(string name, float x = 0f, float y = 0f, GameObject parent = null, float z = 0f)
        {
            GameObject go = new GameObject(name);
            if (parent == null)
            {
                go.SetActive(false);
                roots.Add(go);
            }
            else
            {
                go.transform.SetParent(parent.transform, false);
            }
            go.transform.position = new Vector3(x, y, z);
            return go;
        }

        /// <summary>Leaves the object inactive when the scene starts.</summary>
        public static GameObject Hide(GameObject go)
        {
            if (roots.Contains(go)) hidden.Add(go);
            else go.SetActive(false);
            return go;
        }

        /// <summary>Switches on the scene's roots, so every Awake runs before any Start.</summary>
        public static void Finish()
        {
            GameObject[] built = roots.ToArray();
            roots.Clear();
            foreach (GameObject go in built)
                if (!hidden.Contains(go)) go.SetActive(true);
            hidden.Clear();
        }

        /// <summary>Adds a component with its lists, arrays and serializable fields filled, as a loaded scene has them.</summary>
        public static T Add<T>(GameObject go) where T : Component
        {
            T c = go.AddComponent<T>();
            Fill(c);
            return c;
        }

        private static void Fill(object target)
        {
            for (Type t = target.GetType(); t != null && t.Namespace == "privetia"; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.GetValue(target) != null || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
                    Type type = f.FieldType;
                    if (type.IsArray) f.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
                    else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(type));
                    else if (type == typeof(string)) f.SetValue(target, "");
                    else if (!typeof(UnityEngine.Object).IsAssignableFrom(type) && type.IsClass && (type.Attributes & TypeAttributes.Serializable) != 0 && type.GetConstructor(Type.EmptyTypes) != null)
                    {
                        object made = Activator.CreateInstance(type);
                        Fill(made);
                        f.SetValue(target, made);
                    }
                }
            }
        }

        /// <summary>A blank sound of the given length.</summary>
        public static AudioClip Clip(string name, float seconds = 1f)
        {
            return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);
        }

        public static Texture2D Texture(string name)
        {
            Texture2D texture = new Texture2D(1, 1);
            texture.name = name;
            return texture;
        }

        /// <summary>A blank sprite.</summary>
        public static Sprite Sprite(string name)
        {
            return UnityEngine.Sprite.Create(Texture(name), new Rect(0f, 0f, 1f, 1f), new Vector2(0.5f, 0.5f));
        }

        public static SpriteRenderer SpriteOn(GameObject go, string sprite)
        {
            SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
            renderer.sprite = Sprite(sprite);
            return renderer;
        }

        public static BoxCollider2D Box(GameObject go, float width = 1f, float height = 1f, bool trigger = false)
        {
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(width, height);
            box.isTrigger = trigger;
            return box;
        }

        /// <summary>An armature whose animations last the given seconds: ("stand", 1f, "talk", 2f).</summary>
        public static UnityArmatureComponent Armature(GameObject go, params object[] durations)
        {
            UnityArmatureComponent armature = go.AddComponent<UnityArmatureComponent>();
            for (int i = 0; i + 1 < durations.Length; i += 2)
            {
                string name = (string)durations[i];
                armature.animation.animations[name] = new AnimationData { name = name, duration = Convert.ToSingle(durations[i + 1]) };
            }
            return armature;
        }

        public static ParticleSystem Particles(string name, GameObject parent)
        {
            return Obj(name, parent.transform.position.x, parent.transform.position.y, parent).AddComponent<ParticleSystem>();
        }

        public static Camera Camera(float x = 0f, float y = 0f)
        {
            GameObject go = Obj("Main Camera", x, y, null, -10f);
            go.tag = "MainCamera";
            return go.AddComponent<Camera>();
        }

        /// <summary>A UI button whose click the scene wires to a handler.</summary>
        public static Button Button(string name, UnityAction onClick, GameObject parent = null, float x = 0f, float y = 0f)
        {
            GameObject go = Obj(name, x, y, parent);
            Image image = go.AddComponent<Image>();
            image.sprite = Sprite(name);
            Button button = go.AddComponent<Button>();
            if (onClick != null) UnityEventTools.AddPersistentListener(button.onClick, onClick);
            return button;
        }

        public static Text Text(string name, GameObject parent, float x = 0f, float y = 0f)
        {
            return Obj(name, x, y, parent).AddComponent<Text>();
        }

        public static Image Image(string name, GameObject parent, float x = 0f, float y = 0f)
        {
            return Obj(name, x, y, parent).AddComponent<Image>();
        }

        /// <summary>The hint hand: its movers on its own object, the hand and effects as children.</summary>
        public static TipHand TipHand()
        {
            GameObject go = Obj("TipHand", 0f, 0f, null, -5f);
            IParabolicTo parabolicTo = Add<IParabolicTo>(go);
            IMoveTo moveTo = Add<IMoveTo>(go);
            TipHand tip = Add<TipHand>(go);
            tip.parabolicTo = parabolicTo;
            tip.moveTo = moveTo;
            tip.hand = Hide(Obj("Hand", 0f, 0f, go));
            SpriteOn(tip.hand, "hand");
            tip.handAnimator = tip.hand.AddComponent<Animator>();
            tip.effectClick = Particles("EffectClick", go);
            tip.effectTrail = Particles("EffectTrail", go);
            tip.emitColor = Color.white;
            return tip;
        }

        /// <summary>The word card: three images, the close and replay buttons.</summary>
        public static WordPanel WordPanel(string name = "WordPanel", float x = 0f, float y = 0f)
        {
            GameObject go = Obj(name, x, y);
            WordPanel panel = Add<WordPanel>(go);
            panel.animator = go.AddComponent<Animator>();
            panel.imageWordFirst = Image("WordFirst", go, x - 1f, y);
            panel.imageWordSecond = Image("WordSecond", go, x + 1f, y);
            panel.imagePinyin = Image("Pinyin", go, x, y + 1f);
            panel.audioShow = Clip("word-show", 0.5f);
            panel.audioClose = Clip("word-close", 0.5f);
            Button(name == "WordPanel" ? "WordClose" : name + "Close", panel.OnCloseButtonDown, go, x + 3f, y + 2f);
            Button(name == "WordPanel" ? "WordReplay" : name + "Replay", panel.ReplayWordAudio, go, x - 3f, y + 2f);
            return panel;
        }

        /// <summary>A pair of words with their pinyin and reading.</summary>
        public static WordPanel.Words Words(string first, string second, float seconds = 1.5f)
        {
            return new WordPanel.Words
            {
                wordFirst = Word(first),
                wordSecond = Word(second),
                spritePinyin = Sprite(first + second + "-pinyin"),
                audioWords = Clip(first + second, seconds)
            };
        }

        public static Word Word(string name)
        {
            Word word = ScriptableObject.CreateInstance<Word>();
            word.name = name;
            word.word = name;
            word.sprite = Sprite(name);
            word.audioWord = Clip(name, 1f);
            return word;
        }

        /// <summary>The back button of every scene but Menu: to Menu on a click or Escape.</summary>
        public static CanvasUI BackButton()
        {
            GameObject go = Obj("Canvas");
            CanvasUI canvas = Add<CanvasUI>(go);
            canvas.buttonBack = Button("Back", () => canvas.OnButtonBack("Menu"), go, -8f, 4.5f);
            return canvas;
        }

        /// <summary>The Door that a tap takes to the next scene, where the dog's hint points.</summary>
        public static Door Door(string sprite, float x, float y, float width, float height, string nextSceneName)
        {
            GameObject go = Obj("Door", x, y);
            SpriteOn(go, sprite);
            Box(go, width, height);
            Door door = Add<Door>(go);
            door.nextSceneName = nextSceneName;
            return door;
        }

        /// <summary>A dog that talks: its armature with the stand and talk animations, and a collider.</summary>
        public static GameObject Dog(string name, float x, float y, params object[] durations)
        {
            GameObject go = Obj(name, x, y);
            Box(go, 2f, 3f);
            Armature(go, durations);
            return go;
        }
    }
}
