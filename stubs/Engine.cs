// Stand-in for the Unity player's loop (messages, frames, coroutines, destroys): not Unity.
// Messages are found by reflection, private or inherited, and sent in the order Unity sends them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        static readonly List<GameObject> _objects = new List<GameObject>();
        static readonly List<Component> _components = new List<Component>();
        static readonly Dictionary<Type, List<Component>> _byType = new Dictionary<Type, List<Component>>();
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly List<Object> _toDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
        static long _seq;

        internal static bool Loading;
        internal static int Version;
        internal static int FrameCount;
        internal static readonly List<string> Errors = new List<string>();

        internal static void Register(GameObject go) { _objects.Add(go); }

        internal static void Added(Component component)
        {
            component._seq = ++_seq;
            Version++;
            _components.Add(component);
            foreach (var list in _byType) if (list.Key.IsInstanceOfType(component)) list.Value.Add(component);
        }

        // The components of one type, kept in the order they were added.
        static List<Component> OfType(Type type)
        {
            if (!_byType.TryGetValue(type, out var list))
                _byType[type] = list = _components.Where(type.IsInstanceOfType).ToList();
            return list;
        }

        internal static IEnumerable<GameObject> Objects() { return _objects.Where(o => !o._destroyed).ToList(); }

        internal static IEnumerable<T> All<T>() where T : Component
        {
            return OfType(typeof(T)).Where(c => !c._destroyed).Cast<T>().ToList();
        }

        internal static List<Component> ActiveComponents(Type type)
        {
            return OfType(type).Where(c => !c._destroyed && c.gameObject.activeInHierarchy).ToList();
        }

        static MethodInfo Method(Type type, string message)
        {
            if (_methods.TryGetValue((type, message), out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == message);
                if (found != null) break;
            }
            return _methods[(type, message)] = found;
        }

        internal static bool Handles(MonoBehaviour behaviour, string message) { return Method(behaviour.GetType(), message) != null; }

        // Sends a message to one script; an exception is reported and the game goes on, as in Unity.
        internal static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            var method = Method(behaviour.GetType(), message);
            if (method == null || behaviour._destroyed) return;
            try
            {
                var result = method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : args);
                if (result is IEnumerator routine) behaviour.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e);
            }
        }

        static void Report(Exception e)
        {
            string error = e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Errors.Add(error);
            Console.Error.WriteLine(error);
        }

        internal static void Wake(MonoBehaviour behaviour)
        {
            if (Loading) return;
            if (!behaviour._awoken)
            {
                behaviour._awoken = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.enabled && behaviour.gameObject.activeInHierarchy) Send(behaviour, "OnEnable");
        }

        // Awake and OnEnable for the scene's scripts, in the order they were added, as the scene loads.
        internal static void Load()
        {
            Loading = false;
            foreach (var behaviour in All<MonoBehaviour>())
                if (!behaviour._awoken && behaviour.gameObject.activeInHierarchy) Wake(behaviour);
        }

        static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (var child in root.transform._children.ToList())
                foreach (var go in Tree(child.gameObject)) yield return go;
        }

        internal static void ActivationChanged(GameObject root, bool active)
        {
            if (Loading) return;
            foreach (var go in Tree(root))
            {
                if (go.activeInHierarchy != active) continue;
                foreach (var component in go._components.ToList())
                {
                    if (component is MonoBehaviour behaviour)
                    {
                        if (active) Wake(behaviour);
                        else
                        {
                            if (behaviour.enabled && behaviour._awoken) Send(behaviour, "OnDisable");
                            _coroutines.RemoveAll(c => c._owner == behaviour);
                        }
                    }
                    else if (component is Rigidbody2D body && !active) body.velocity = Vector2.zero;
                }
            }
        }

        internal static void StartCoroutine(Coroutine coroutine)
        {
            coroutine._startFrame = FrameCount;
            _coroutines.Add(coroutine);
            Step(coroutine);
        }

        // Runs a coroutine up to its next yield: null waits a frame, WaitForSeconds a span of game time,
        // a nested IEnumerator runs inside it and a Coroutine is waited for.
        static void Step(Coroutine coroutine)
        {
            if (coroutine._resumeAt > Time.time) return;
            while (coroutine._stack.Count > 0)
            {
                var top = coroutine._stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Report(e);
                    coroutine._stack.Clear();
                    break;
                }
                if (!moved)
                {
                    coroutine._stack.Pop();
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested:
                        coroutine._stack.Push(nested);
                        continue;
                    case WaitForSeconds wait:
                        coroutine._resumeAt = Time.time + wait._seconds;
                        return;
                    case Coroutine other when !other._done:
                        coroutine._stack.Push(WaitFor(other));
                        return;
                    // Any other yielded value, such as WaitForFixedUpdate or WaitForEndOfFrame,
                    // just waits one frame here, whereas in Unity the first resumes after the next
                    // physics step and the second at the end of the current frame.
                    default:
                        return;
                }
            }
            coroutine._done = true;
            _coroutines.Remove(coroutine);
        }

        static IEnumerator WaitFor(Coroutine other)
        {
            while (!other._done) yield return null;
        }

        static void RunStarts()
        {
            foreach (var behaviour in All<MonoBehaviour>())
            {
                if (behaviour._started || !behaviour._awoken || !behaviour.isActiveAndEnabled) continue;
                behaviour._started = true;
                Send(behaviour, "Start");
            }
        }

        static void Broadcast(string message)
        {
            foreach (var behaviour in All<MonoBehaviour>())
                if (behaviour._started && behaviour.isActiveAndEnabled) Send(behaviour, message);
        }

        internal static void Broadcast(string message, object arg)
        {
            foreach (var behaviour in All<MonoBehaviour>())
                if (behaviour._awoken && behaviour.isActiveAndEnabled) Send(behaviour, message, arg);
        }

        internal static void Frame()
        {
            FrameCount++;
            Input.BeginFrame();
            Social.Frame();
            RunStarts();
            // FixedUpdate and the physics step run exactly once per frame here whenever timeScale
            // is above zero, unlike Unity, which runs them as often as scaled time has passed
            // fixedDeltaTime, so at a timeScale of 0.5 Unity runs them about half as often.
            if (Time.timeScale > 0f)
            {
                Broadcast("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
            }
            RunStarts();
            // Only Update is broadcast after the physics step; LateUpdate is never sent in this
            // stub, unlike Unity, which calls it on each started, active and enabled script after
            // every Update pass.
            Broadcast("Update");
            foreach (var coroutine in _coroutines.ToList())
                if (coroutine._startFrame < FrameCount && _coroutines.Contains(coroutine)) Step(coroutine);
            DestroyQueued();
            Time.Advance();
            Input.EndFrame();
        }

        internal static void QueueDestroy(Object obj)
        {
            if (obj != null) _toDestroy.Add(obj);
        }

        static void DestroyQueued()
        {
            while (_toDestroy.Count > 0)
            {
                var obj = _toDestroy[0];
                _toDestroy.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj._destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var each in Tree(go).ToList())
                {
                    foreach (var component in each._components.ToList()) DestroyNow(component);
                    each._destroyed = true;
                }
                if (go.transform._parent != null) go.transform._parent._children.Remove(go.transform);
                _objects.RemoveAll(o => o._destroyed);
            }
            else if (obj is Component component)
            {
                if (component is MonoBehaviour behaviour)
                {
                    // Only OnDestroy is sent here, while Unity first sends OnDisable to a script
                    // that is enabled on an active object and then OnDestroy.
                    if (behaviour._awoken) Send(behaviour, "OnDestroy");
                    _coroutines.RemoveAll(c => c._owner == behaviour);
                }
                component._destroyed = true;
                Version++;
                component.gameObject._components.Remove(component);
                _components.Remove(component);
                foreach (var list in _byType.Values) list.Remove(component);
            }
            else obj._destroyed = true;
        }

        internal static void Clear()
        {
            foreach (var go in _objects.Where(o => o.transform._parent == null).ToList()) DestroyNow(go);
            _objects.Clear();
            _components.Clear();
            _byType.Clear();
            _coroutines.Clear();
            _toDestroy.Clear();
            Errors.Clear();
            FrameCount = 0;
            Loading = false;
        }

        // Instantiate: copies the object with its children and components, pointing references inside the copy at the copy.
        internal static Object Clone(Object original)
        {
            var root = original is GameObject g ? g : ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copy = CopyTree(root, map);
            copy.name = root.name + "(Clone)";
            foreach (var component in map.Values.OfType<Component>()) Remap(component, map);
            copy.transform.position = root.transform.position;
            copy.transform.rotation = root.transform.rotation;
            copy.transform.localScale = root.transform.lossyScale;
            if (copy.activeSelf) ActivationChanged(copy, true);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source);
            map[source] = copy;
            foreach (var component in source._components)
            {
                var cloned = component is Transform t ? t.CopyValues() : (Component)component.ShallowCopy();
                if (cloned is MonoBehaviour behaviour)
                {
                    behaviour._awoken = false;
                    behaviour._started = false;
                }
                copy.Attach(cloned);
                map[component] = cloned;
            }
            foreach (var child in source.transform._children)
            {
                var childCopy = CopyTree(child.gameObject, map);
                childCopy.transform._parent = copy.transform;
                copy.transform._children.Add(childCopy.transform);
            }
            return copy;
        }

        static void Remap(Component component, Dictionary<Object, Object> map)
        {
            for (var type = component.GetType(); type != null && type.Assembly != typeof(Engine).Assembly; type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = field.GetValue(component);
                    if (value is Object o && map.TryGetValue(o, out var mapped)) field.SetValue(component, mapped);
                    else if (value is Array array)
                    {
                        var copy = (Array)array.Clone();
                        if (copy.Rank == 1)
                            for (int i = 0; i < copy.Length; i++)
                                if (copy.GetValue(i) is Object item && map.TryGetValue(item, out var mappedItem)) copy.SetValue(mappedItem, i);
                        field.SetValue(component, copy);
                    }
                    else if (value is IList list && value.GetType().IsGenericType)
                    {
                        var copy = (IList)Activator.CreateInstance(value.GetType());
                        foreach (var item in list) copy.Add(item is Object io && map.TryGetValue(io, out var mappedItem) ? mappedItem : item);
                        field.SetValue(component, copy);
                    }
                }
            }
        }
    }

    // The one class here that is not Unity's: the host (and the tests) load the scene, run frames, set the input and clear all.
    public static class Runtime
    {
        public const float FrameTime = 0.02f;

        public static IReadOnlyList<string> Errors { get { return Engine.Errors; } }

        // Objects made between BeginScene and EndScene are the scene: their Awake and OnEnable come at EndScene, in the order added.
        public static void BeginScene(string dataPath)
        {
            Clear();
            Application.persistentDataPath = dataPath;
            Engine.Loading = true;
        }

        public static void EndScene() { Engine.Load(); }

        public static void Frame() { Engine.Frame(); }

        public static void Run(float seconds)
        {
            for (int i = 0; i < FramesFor(seconds); i++) Engine.Frame();
        }

        public static void Touch(Vector2 position, float seconds) { Input.Hold(position, null, FramesFor(seconds)); }

        public static void Key(KeyCode key, float seconds) { Input.Hold(null, key, FramesFor(seconds)); }

        public static int FramesFor(float seconds) { return Math.Max(1, (int)Math.Round(seconds / FrameTime)); }

        public static void ApplicationPause(bool paused) { Engine.Broadcast("OnApplicationPause", paused); }

        public static bool QuitRequested { get { return Application._quit; } }

        public static IEnumerable<T> All<T>() where T : Component { return Engine.All<T>(); }

        public static void Clear()
        {
            Engine.Clear();
            Time.Reset();
            Input.Reset();
            Social.Reset();
            PlayerPrefs.Reset();
            Application._quit = false;
        }
    }
}
