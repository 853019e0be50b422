// Stand-in for Unity (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour and
// ScriptableObject, so that the game's scripts run here without the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unity overrides == so that a destroyed object compares equal to null. This stub does not, so
    /// a destroyed object here stays non-null.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; } = "";
        internal bool destroyed;

        // Like Unity, the object goes at the end of the frame
        public static void Destroy(Object obj)
        {
            Engine.destroyQueue.Add(obj);
        }

        /// <summary>
        /// Unity's ToString gives the name followed by the type in brackets; this stub gives only
        /// the name.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Unity calls Awake and OnEnable on a new ScriptableObject. This stub only creates it and
        /// fills its empty serialized fields.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T instance = Activator.CreateInstance<T>();
            Serializer.Init(instance);
            return instance;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            activeSelf = value;
            foreach (Behaviour b in GetComponentsInChildren<Behaviour>())
            {
                b.Refresh();
            }
        }

        public bool CompareTag(string t)
        {
            return tag == t;
        }

        public T AddComponent<T>() where T : Component
        {
            T component = Activator.CreateInstance<T>();
            component.gameObject = this;
            Serializer.Init(component);
            components.Add(component);
            if (component is Behaviour b)
            {
                Engine.Added(b);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>
        /// Unity's GetComponentInChildren and GetComponentsInChildren skip inactive objects unless
        /// told to include them; this stub searches inactive ones too.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        // Self first, then the children depth first, inactive ones included
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>(components.OfType<T>());
            foreach (Transform child in transform.children)
            {
                found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            }
            return found.ToArray();
        }

        // Active objects of the loaded scene
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // Unity throws for a tag not defined in the project's tags; this stub just returns an
            // empty array.
            return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public bool CompareTag(string t)
        {
            return gameObject.CompareTag(t);
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        internal bool awake, live, started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;
                    Refresh();
                }
            }
        }

        // Awake once the object is active, then OnEnable / OnDisable as it comes alive or stops
        internal void Refresh()
        {
            if (destroyed || Engine.building || !gameObject.activeInHierarchy && !live)
            {
                return;
            }
            if (!awake)
            {
                awake = true;
                SendMessage("Awake");
            }
            bool now = isEnabled && gameObject.activeInHierarchy;
            if (now != live)
            {
                live = now;
                SendMessage(now ? "OnEnable" : "OnDisable");
            }
        }

        // Calls a message by name, found through the class hierarchy, private ones included
        internal void SendMessage(string message, params object[] args)
        {
            MethodInfo method = Engine.FindMessage(GetType(), message);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(this, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                // As in Unity, an exception in a script is logged and the game goes on
                Debug.LogError(e.InnerException);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in Engine.coroutines.Where(c => c.routine == routine))
            {
                c.done = true;
            }
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.done = true;
            }
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, time = Time.time + time });
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    // Sets a new component's or asset's serialized arrays, lists and strings to empty, as Unity's serializer does
    internal static class Serializer
    {
        internal static void Init(object target)
        {
            for (Type t = target.GetType(); t != null && t.Assembly != typeof(Serializer).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetValue(target) != null)
                    {
                        continue;
                    }
                    if (f.FieldType.IsArray)
                    {
                        f.SetValue(target, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    }
                    else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        f.SetValue(target, Activator.CreateInstance(f.FieldType));
                    }
                    else if (f.FieldType == typeof(string))
                    {
                        f.SetValue(target, "");
                    }
                }
            }
        }
    }
}
