// Stand-in for the Unity engine's objects, components and transforms: only the members the game,
// the start and the tests call. The frame loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string mName;
        internal bool mDestroyed;

        public virtual string name { get { return mName; } set { mName = value; } }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.mDestroyed, bNull = ReferenceEquals(b, null) || b.mDestroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        internal object MemberwiseCopy() { return MemberwiseClone(); }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Engine.CloneTree(source, map);
            Engine.AwakeTree(copy);
            return (T)map[original];
        }

        /// <summary>
        /// Destruction takes effect at once here: a GameObject is detached and destroyed, or a
        /// component is removed from its object's list and flagged. Unity waits until after the
        /// current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                go.transform.SetParent(null);
                Engine.DestroyTree(go);
            }
            else if (obj is Component)
            {
                ((Component)obj).gameObject.mComponents.Remove((Component)obj);
                obj.mDestroyed = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.sObjects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                T found = go.GetComponent<T>();
                if (found != null) return found;
            }
            return null;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal List<Component> mComponents = new List<Component>();
        internal bool mActive = true;
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.sObjects.Add(this);
        }

        public bool activeSelf { get { return mActive; } }
        public bool activeInHierarchy { get { return mActive && !mDestroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            mActive = value;
            if (value) Engine.AwakeTree(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            Engine.FillEmptyLists(component);
            mComponents.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in mComponents)
                if (c is T) return (T)(object)c;
            return default(T);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool mAwoken, mStarted;

        public void StartCoroutine(IEnumerator routine) { Engine.StartRoutine(this, routine); }
        public void StopAllCoroutines() { Engine.sRoutines.RemoveAll(r => r.owner == this); }
        public void Invoke(string methodName, float time) { Engine.sInvokes.Add(new Engine.Timer { owner = this, method = methodName, at = Time.time + time }); }
        public void CancelInvoke() { Engine.sInvokes.RemoveAll(t => t.owner == this); }
    }

    public class Transform : Component
    {
        Transform mParent;
        Quaternion mLocalRotation = Quaternion.identity;
        internal List<Transform> mChildren = new List<Transform>();
        public Vector3 localPosition;

        public Quaternion localRotation { get { return mLocalRotation; } set { mLocalRotation = value.normalized; } }
        public Transform parent { get { return mParent; } set { SetParent(value); } }
        public int childCount { get { return mChildren.Count; } }
        public Transform GetChild(int index) { return mChildren[index]; }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (mParent != null) mParent.mChildren.Remove(this);
            mParent = newParent;
            if (mParent != null) mParent.mChildren.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
        }

        public Vector3 position
        {
            // This stub has no scale, so positions use only the parents' position and rotation;
            // Unity also applies the parents' scale.
            get { return mParent == null ? localPosition : mParent.position + mParent.rotation * localPosition; }
            set { localPosition = mParent == null ? value : mParent.rotation.inverse * (value - mParent.position); }
        }
        public Quaternion rotation
        {
            get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
            set { localRotation = mParent == null ? value : mParent.rotation.inverse * value.normalized; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public void Translate(Vector3 translation) { position = position + rotation * translation; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 here; in Unity these report the real screen or window size.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    /// <summary>
    /// Mouse state; the host sets it before a frame.
    /// </summary>
    public static class Input
    {
        static bool sHeld, sWasHeld;
        public static Vector3 mousePosition;

        public static void SetMouse(Vector3 position, bool held) { mousePosition = position; sHeld = held; }
        /// <summary>
        /// Only button 0 is tracked here; Unity also reports the right and middle buttons for 1 and
        /// 2. Down and Up compare the held state with the one EndFrame kept.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && sHeld && !sWasHeld; }
        public static bool GetMouseButton(int button) { return button == 0 && sHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !sHeld && sWasHeld; }
        internal static void EndFrame() { sWasHeld = sHeld; }
    }

    /// <summary>
    /// Orthographic camera; the main one is the camera tagged MainCamera.
    /// </summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.sObjects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy) return go.GetComponent<Camera>();
                return null;
            }
        }

        /// <summary>
        /// Both conversions here ignore the camera's rotation and viewport, which Unity applies.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float aspect = (float)Screen.width / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * orthographicSize * aspect,
                c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float aspect = (float)Screen.width / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(((p.x - c.x) / (orthographicSize * aspect) + 1) / 2 * Screen.width,
                ((p.y - c.y) / orthographicSize + 1) / 2 * Screen.height, p.z - c.z);
        }
    }

    /// <summary>
    /// Saved settings, kept in a file in the working directory so a later start sees them.
    /// </summary>
    public static class PlayerPrefs
    {
        const string FileName = "player.prefs";
        static Dictionary<string, int> sValues;

        static Dictionary<string, int> Values
        {
            get
            {
                if (sValues == null)
                {
                    sValues = new Dictionary<string, int>();
                    if (System.IO.File.Exists(FileName))
                        foreach (string line in System.IO.File.ReadAllLines(FileName))
                        {
                            int split = line.LastIndexOf('=');
                            if (split > 0) sValues[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
                        }
                }
                return sValues;
            }
        }

        public static int GetInt(string key) { int value; return Values.TryGetValue(key, out value) ? value : 0; }
        // The file is written only when a value changes: every arrow shot sets its count again.
        public static void SetInt(string key, int value)
        {
            int old;
            if (Values.TryGetValue(key, out old) && old == value) return;
            Values[key] = value;
            Save();
        }
        public static void DeleteAll() { Values.Clear(); Save(); }
        static void Save()
        {
            var lines = new List<string>();
            foreach (var pair in Values) lines.Add(pair.Key + "=" + pair.Value);
            System.IO.File.WriteAllLines(FileName, lines);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }
}
