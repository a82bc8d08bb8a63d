// Stand-in for the Unity engine's player loop. Not part of the engine's API: the host (play/ and
// the tests) calls Load once the scene is built, then Step once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public float wakeAt; }
        internal class Timer { public MonoBehaviour owner; public string method; public float at; }

        internal static List<GameObject> sObjects = new List<GameObject>();
        internal static List<Routine> sRoutines = new List<Routine>();
        internal static List<Timer> sInvokes = new List<Timer>();
        static HashSet<(Collider2D, Collider2D)> sContacts = new HashSet<(Collider2D, Collider2D)>();
        static Dictionary<(Type, string), MethodInfo> sMethods = new Dictionary<(Type, string), MethodInfo>();
        static bool sLoaded;

        /// <summary>
        /// The scene is built: wakes every active object.
        /// </summary>
        public static void Load()
        {
            sLoaded = true;
            foreach (GameObject go in sObjects.ToArray())
                if (go.transform.parent == null) AwakeTree(go);
        }

        /// <summary>
        /// Destroys the scene and resets the clock, ready for another scene.
        /// </summary>
        public static void Unload()
        {
            foreach (GameObject go in sObjects.ToArray()) DestroyTree(go);
            sRoutines.Clear();
            sInvokes.Clear();
            sContacts.Clear();
            sLoaded = false;
            Time.time = 0;
            Input.SetMouse(Vector3.zero, false);
            Input.EndFrame();
        }

        /// <summary>
        /// One frame: Start, Update, coroutines and Invoke timers, then physics.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> live = Behaviours();
            foreach (MonoBehaviour b in live)
                if (Runs(b) && !b.mStarted)
                {
                    b.mStarted = true;
                    Call(b, "Start");
                }
            foreach (MonoBehaviour b in live)
                if (Runs(b) && b.mStarted) Call(b, "Update");

            foreach (Routine r in sRoutines.ToArray())
            {
                if (!sRoutines.Contains(r)) continue;
                if (r.owner.mDestroyed || !r.owner.gameObject.activeInHierarchy) sRoutines.Remove(r);
                else if (Time.time >= r.wakeAt) Advance(r);
            }
            foreach (Timer t in sInvokes.ToArray())
                if (t.at <= Time.time && sInvokes.Remove(t) && !t.owner.mDestroyed) Call(t.owner, t.method);

            // Physics and trigger messages run here after Update, whereas Unity runs them before
            // Update. This loop also never calls FixedUpdate or LateUpdate, both of which Unity
            // calls every frame.
            Physics(deltaTime);
            Input.EndFrame();
        }

        static bool Runs(MonoBehaviour b) { return b.enabled && !b.mDestroyed && b.gameObject.activeInHierarchy; }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in sObjects.ToArray())
                foreach (Component c in go.mComponents)
                    if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
            return list;
        }

        static MethodInfo Find(Type type, string name)
        {
            MethodInfo found;
            if (sMethods.TryGetValue((type, name), out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
            sMethods[(type, name)] = found;
            return found;
        }

        static void Call(MonoBehaviour b, string name, object argument = null)
        {
            MethodInfo m = Find(b.GetType(), name);
            if (m == null) return;
            try
            {
                m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static void AwakeTree(GameObject root)
        {
            if (!sLoaded || !root.activeInHierarchy) return;
            foreach (Component c in root.mComponents.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && !b.mAwoken)
                {
                    b.mAwoken = true;
                    Call(b, "Awake");
                }
            }
            foreach (Transform child in root.transform.mChildren.ToArray()) AwakeTree(child.gameObject);
        }

        internal static void DestroyTree(GameObject go)
        {
            go.mDestroyed = true;
            foreach (Component c in go.mComponents) c.mDestroyed = true;
            sObjects.Remove(go);
            foreach (Transform child in go.transform.mChildren) DestroyTree(child.gameObject);
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            sRoutines.Add(routine);
            Advance(routine);
        }

        static void Advance(Routine r)
        {
            if (!r.body.MoveNext())
            {
                sRoutines.Remove(r);
                return;
            }
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            // Any yielded value other than WaitForSeconds, such as WaitUntil or a nested
            // coroutine, waits only one frame here, whereas Unity waits for its condition or for
            // the nested coroutine to finish.
            r.wakeAt = Time.time + (wait != null ? wait.seconds : 0.0001f);
        }

        // Public list and array fields of a new component start empty, as the serializer leaves them.
        internal static void FillEmptyLists(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (f.GetValue(c) == null && (f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
                    f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
        }

        /// <summary>
        /// Copies an object with its children and components; references into the original are
        /// re-pointed at the copy.
        /// </summary>
        internal static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = Copy(source, map);
            foreach (Object o in new List<Object>(map.Values))
                if (o is Component && !(o is Transform)) Repoint(o, map);
            return copy;
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, mActive = source.mActive };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.mComponents)
            {
                if (c is Transform) continue;
                Component clone = (Component)c.MemberwiseCopy();
                clone.gameObject = copy;
                MonoBehaviour b = clone as MonoBehaviour;
                if (b != null) b.mAwoken = b.mStarted = false;
                copy.mComponents.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.mChildren.ToArray())
                Copy(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static void Repoint(Object o, Dictionary<Object, Object> map)
        {
            for (Type t = o.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(o);
                    IList list = value as IList;
                    if (value is Object) f.SetValue(o, Mapped(value, map));
                    else if (list != null)
                    {
                        IList copy = value is Array ? (IList)((Array)value).Clone() : (IList)Activator.CreateInstance(value.GetType(), value);
                        for (int i = 0; i < copy.Count; i++) copy[i] = Mapped(copy[i], map);
                        f.SetValue(o, copy);
                    }
                }
        }

        static object Mapped(object value, Dictionary<Object, Object> map)
        {
            Object mapped;
            return value is Object && map.TryGetValue((Object)value, out mapped) ? mapped : value;
        }

        static int Depth(Transform t) { int d = 0; for (; t.parent != null; t = t.parent) d++; return d; }

        /// <summary>
        /// Plain physics: bodies move in world space by their velocity (a moving parent does not
        /// carry them), then triggers between circle colliders that start to overlap.
        /// </summary>
        static void Physics(float dt)
        {
            var moves = new List<(Transform, Vector3, int)>();
            var colliders = new List<Collider2D>();
            foreach (GameObject go in sObjects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.mComponents)
                {
                    Rigidbody2D body = c as Rigidbody2D;
                    if (body != null && body.simulated && body.bodyType != RigidbodyType2D.Static)
                    {
                        // Gravity and motion step by the frame's deltaTime here, not by the fixed
                        // timestep Unity's physics uses.
                        if (body.bodyType == RigidbodyType2D.Dynamic) body.velocity += Physics2D.gravity * body.gravityScale * dt;
                        if (body.velocity.magnitude > 0) moves.Add((go.transform, go.transform.position + (Vector3)(body.velocity * dt), Depth(go.transform)));
                    }
                    Collider2D col = c as Collider2D;
                    if (col != null && col.enabled) colliders.Add(col);
                }
            }
            moves.Sort((a, b) => a.Item3.CompareTo(b.Item3));
            foreach (var move in moves) move.Item1.position = move.Item2;

            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Pairs where neither collider is a trigger are skipped, so solid bodies pass
                    // through each other with no OnCollisionEnter2D, which Unity would send.
                    if (!a.isTrigger && !b.isTrigger || a.IsStatic() && b.IsStatic()) continue;
                    if (Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) continue;
                    touching.Add((a, b));
                    if (sContacts.Contains((a, b))) continue;
                    foreach (Component c in a.gameObject.mComponents.ToArray())
                        if (c is MonoBehaviour && a.gameObject.activeInHierarchy) Call((MonoBehaviour)c, "OnTriggerEnter2D", b);
                    foreach (Component c in b.gameObject.mComponents.ToArray())
                        if (c is MonoBehaviour && b.gameObject.activeInHierarchy) Call((MonoBehaviour)c, "OnTriggerEnter2D", a);
                }
            // Only OnTriggerEnter2D is sent: contacts that go on or end raise nothing here, where
            // Unity also sends OnTriggerStay2D and OnTriggerExit2D.
            sContacts = touching;
        }
    }
}
