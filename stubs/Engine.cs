// Stand-in for Unity's player loop: scenes, frames, messages, coroutines, plain 2D triggers and Instantiate.
// The host registers the scenes (code that builds their objects), loads one and steps the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every Step is one frame of exactly 0.02 seconds times timeScale, and FixedUpdate runs
        /// once in it; Unity measures real frame time and runs FixedUpdate on its own fixed clock,
        /// zero or more times per frame.
        /// </summary>
        public const float FrameStep = 0.02f;
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<(int index, string name, Action build)> scenes = new List<(int, string, Action)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(GameObject go, float at)> doomed = new List<(GameObject, float)>();
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static object pendingScene;
        static AsyncOperation pendingOperation;
        static bool loading;
        static int frame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float until;
            public int frame;
        }

        public static string SceneName { get; private set; }
        public static bool Quitting { get; internal set; }
        public static IEnumerable<GameObject> ActiveObjects => Objects.Where(go => go.activeInHierarchy);
        public static IEnumerable<T> ActiveComponents<T>() => ActiveObjects.SelectMany(go => go.GetComponents<T>());

        public static void AddScene(int index, string name, Action build)
        {
            scenes.Add((index, name, build));
        }

        public static void Reset()
        {
            Objects.ToList().ForEach(Kill);
            scenes.Clear();
            routines.Clear();
            doomed.Clear();
            touching.Clear();
            pendingScene = null;
            Time.timeScale = 1f;
            Time.time = 0f;
            Quitting = false;
            RenderSettings.skybox = null;
            // The fixed seed makes every run repeat the same random numbers; Unity seeds Random
            // differently on each start.
            Random.InitState(1);
        }

        // A prefab is kept outside the scene: not updated, not found, only cloned.
        public static GameObject MakePrefab(GameObject go)
        {
            Objects.Remove(go);
            go.transform.children.ForEach(child => MakePrefab(child.gameObject));
            return go;
        }

        public static void LoadScene(object key)
        {
            var scene = scenes.First(s => key is int index ? s.index == index : s.name == (string)key);
            Objects.Where(go => !go.Persistent).ToList().ForEach(Kill);
            SceneName = scene.name;
            int first = Objects.Count;
            loading = true;
            scene.build();
            loading = false;
            Objects.Skip(first).ToList().ForEach(AwakeOne);
        }

        internal static AsyncOperation LoadLater(object key)
        {
            pendingScene = key;
            return pendingOperation = new AsyncOperation();
        }

        public static void Step()
        {
            frame++;
            Time.deltaTime = FrameStep * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                Send(script, "Start");
            }
            if (Time.deltaTime > 0)
            {
                Broadcast("FixedUpdate");
                Physics();
            }
            Broadcast("Update");
            RunRoutines();
            foreach (var d in doomed.Where(d => d.at <= Time.time).ToList())
            {
                doomed.Remove(d);
                Kill(d.go);
            }
            if (pendingScene != null)
            {
                object key = pendingScene;
                pendingScene = null;
                LoadScene(key);
                // A scene asked for during a frame is loaded at the end of that frame, so its
                // AsyncOperation finishes within one step; Unity may take several frames.
                pendingOperation.isDone = true;
            }
        }

        internal static void AwakeTree(GameObject go)
        {
            AwakeOne(go);
            go.transform.children.ToList().ForEach(child => AwakeTree(child.gameObject));
        }

        static void AwakeOne(GameObject go)
        {
            if (loading || go.destroyed || !go.activeInHierarchy)
                return;
            foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>().Where(s => !s.awoken))
            {
                script.awoken = true;
                Send(script, "Awake");
            }
        }

        static IEnumerable<MonoBehaviour> Scripts()
        {
            foreach (GameObject go in Objects.ToList())
                foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
                    if (!go.destroyed && go.activeInHierarchy && script.awoken)
                        yield return script;
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour script in Scripts().Where(s => s.started))
                Send(script, message);
        }

        static void Send(MonoBehaviour script, string message, params object[] args)
        {
            Type type = script.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
                messages[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(script, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        /// <summary>
        /// Bodies only move by their velocity, with no gravity, mass or collisions, unlike Unity's
        /// Rigidbody2D, which falls under gravity by default.
        /// </summary>
        static void Physics()
        {
            foreach (Rigidbody2D body in ActiveComponents<Rigidbody2D>().ToList())
                body.transform.position += new Vector3(body.velocity.x, body.velocity.y, 0) * Time.deltaTime;
            // Any two active colliders that start to overlap get OnTriggerEnter2D both ways,
            // without Unity's need for a trigger collider and a Rigidbody2D; a pair that parts or
            // goes inactive is dropped with no OnTriggerExit2D.
            List<Collider2D> colliders = ActiveComponents<Collider2D>().ToList();
            touching.RemoveWhere(pair => !colliders.Contains(pair.Item1) || !colliders.Contains(pair.Item2));
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var pair = (colliders[i], colliders[j]);
                    if (!Overlap(pair.Item1.transform, pair.Item2.transform))
                        touching.Remove(pair);
                    else if (touching.Add(pair))
                    {
                        Trigger(pair.Item1, pair.Item2);
                        Trigger(pair.Item2, pair.Item1);
                    }
                }
        }

        /// <summary>
        /// Boxes are axis-aligned and sized by localScale alone, ignoring parent scale and
        /// rotation; Unity uses each collider's own shape and world bounds.
        /// </summary>
        static bool Overlap(Transform a, Transform b)
        {
            Vector3 p = a.position, q = b.position;
            return Math.Abs(p.x - q.x) * 2 < a.localScale.x + b.localScale.x && Math.Abs(p.y - q.y) * 2 < a.localScale.y + b.localScale.y;
        }

        static void Trigger(Collider2D self, Collider2D other)
        {
            if (self.gameObject.activeInHierarchy)
                foreach (MonoBehaviour script in self.gameObject.GetComponents<MonoBehaviour>())
                    Send(script, "OnTriggerEnter2D", other);
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Advance(routine);
        }

        static void Advance(Routine routine)
        {
            bool more = false;
            try
            {
                more = routine.body.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
            }
            routine.frame = frame;
            routine.until = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
            if (!more)
                routines.Remove(routine);
        }

        static void RunRoutines()
        {
            foreach (Routine routine in routines.ToList())
            {
                GameObject go = routine.owner.gameObject;
                if (go.destroyed || !go.activeInHierarchy)
                    routines.Remove(routine);
                else if (routine.frame < frame && Time.time >= routine.until)
                    Advance(routine);
            }
        }

        internal static void DestroyLater(GameObject go, float delay)
        {
            if (go != null && !go.destroyed)
                doomed.Add((go, Time.time + delay));
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed)
                return;
            go.transform.children.ToList().ForEach(child => Kill(child.gameObject));
            go.destroyed = true;
            foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>().Where(s => s.awoken))
                Send(script, "OnDestroy");
            go.transform.parent?.children.Remove(go.transform);
            Objects.Remove(go);
        }

        // Clones a hierarchy with its components' fields; references into the original point at the clone's own.
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject root = Copy(original, null, map);
            root.name = original.name + "(Clone)";
            foreach (Component component in map.Values.OfType<Component>().Where(c => !(c is Transform)))
                for (Type t = component.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        field.SetValue(component, Map(field.GetValue(component), map));
            return root;
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { activeSelfValue = source.activeSelfValue };
            go.transform.SetParent(parent, false);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.rotation = source.transform.rotation;
            go.transform.localScale = source.transform.localScale;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component component in source.components.Skip(1))
            {
                Component copy = component.Copy();
                if (copy is MonoBehaviour script)
                    script.awoken = script.started = false;
                go.Attach(copy);
                map[component] = copy;
            }
            source.transform.children.ForEach(child => Copy(child.gameObject, go.transform, map));
            return go;
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj)
                return map.GetValueOrDefault(obj, obj);
            if (!(value is Array array))
                return value;
            var copy = (Array)array.Clone();
            for (int i = 0; i < copy.Length; i++)
                copy.SetValue(Map(copy.GetValue(i), map), i);
            return copy;
        }
    }
}
