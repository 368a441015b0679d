// Stand-in for the engine's player loop. This class is the stand-in's own surface, not Unity's:
// the host (the start program, a test) lays out scenes and prefabs, sets the input, the screen and
// the network, and runs frames through it. Everything else here serves the engine's classes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineHost
    {
        static readonly List<GameObject> world = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Tuple<Object, float>> destroyQueue = new List<Tuple<Object, float>>();
        static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        static readonly List<string> sceneOrder = new List<string>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static bool buildingAsset;
        static bool buildingScene;
        static string pendingScene;
        static float fixedTimeLeft;

        /// <summary>Exceptions that scripts threw during frames; the engine logs them and goes on.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        class InvokeCall
        {
            public MonoBehaviour target;
            public string method;
            public float due;
            public float repeat;
        }

        /// <summary>
        /// Host entry: quits as the engine does (every object goes, with OnDisable and OnDestroy),
        /// then clears the time, the input and every registration.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject root in world.Where(g => g.transform.parent == null).ToList())
                DestroyGameObject(root);
            world.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            sceneOrder.Clear();
            sceneBuilders.Clear();
            resources.Clear();
            Exceptions.Clear();
            pendingScene = null;
            fixedTimeLeft = 0f;
            Time.Reset();
            Input.Reset();
            GUI.pressed.Clear();
            Screen.width = 1280;
            Screen.height = 720;
            Application.Reset();
            LayerMask.Reset();
        }

        /// <summary>Host entry: registers a scene's builder; scenes are numbered in the order registered.</summary>
        public static void RegisterScene(string name, Action builder)
        {
            if (!sceneOrder.Contains(name))
                sceneOrder.Add(name);
            sceneBuilders[name] = builder;
        }

        /// <summary>Host entry: registers an object that Resources.Load finds under the path.</summary>
        public static void RegisterResource(string path, Object asset)
        {
            resources[path] = asset;
        }

        /// <summary>
        /// Host entry: builds a prefab, an object outside the world that only Instantiate copies,
        /// and registers it under the path. Its root is named after the path's last part.
        /// </summary>
        public static GameObject RegisterPrefab(string path, Action<GameObject> build)
        {
            bool wasBuilding = buildingAsset;
            buildingAsset = true;
            try
            {
                GameObject root = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
                if (build != null)
                    build(root);
                RegisterResource(path, root);
                return root;
            }
            finally
            {
                buildingAsset = wasBuilding;
            }
        }

        /// <summary>Host entry: opens the first scene at once, as the engine does at start-up.</summary>
        public static void OpenScene(string name)
        {
            SwitchScene(name, false);
        }

        /// <summary>Host entry: runs frames of the given length until the condition holds; false if it never did.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 3000, float deltaTime = 1f / 60f)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition())
                    return true;
                RunFrame(deltaTime);
            }
            return condition();
        }

        /// <summary>Host entry: runs frames covering the given seconds of real time.</summary>
        public static void RunFor(float seconds, float deltaTime = 1f / 60f)
        {
            for (float t = 0f; t < seconds; t += deltaTime)
                RunFrame(deltaTime);
        }

        /// <summary>
        /// Host entry: one frame of the player loop. Start for new scripts, fixed steps, Update,
        /// Invoke, coroutines, LateUpdate, OnGUI, end-of-frame coroutines, destruction, then a
        /// scene switch when one was asked for.
        /// </summary>
        public static void RunFrame(float deltaTime = 1f / 60f)
        {
            Input.BeginFrame();
            Time.BeginFrame(deltaTime);

            foreach (Behaviour b in Running(false))
            {
                if (!b.started && b.isActiveAndEnabled && !b.destroyed)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            }

            fixedTimeLeft += Time.deltaTime;
            float frameDelta = Time.deltaTime;
            while (Time.fixedDeltaTime > 0f && fixedTimeLeft >= Time.fixedDeltaTime)
            {
                fixedTimeLeft -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (Behaviour b in Running(true))
                    Call(b, "FixedUpdate", null);
            }
            Time.deltaTime = frameDelta;

            foreach (Behaviour b in Running(true))
                Call(b, "Update", null);
            RunInvokes();
            ResumeCoroutines(y => y == null || !(y is YieldInstruction) || y is WaitForSeconds || y is Coroutine);
            foreach (Behaviour b in Running(true))
                Call(b, "LateUpdate", null);
            // OnGUI is called once per frame here, with no event to tell the calls apart; Unity
            // calls it at least twice per frame, once for layout and again for each event such as
            // repaint.
            foreach (Behaviour b in Running(true))
                Call(b, "OnGUI", null);
            GUI.pressed.Clear();
            ResumeCoroutines(y => y is WaitForEndOfFrame);

            DestroyDue();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                SwitchScene(scene, true);
            }
            Input.EndFrame();
        }

        /// <summary>Sends a message of the engine (such as OnApplicationPause) to every running script.</summary>
        public static void Broadcast(string message, object value)
        {
            foreach (Behaviour b in Running(false))
            {
                if (b.isActiveAndEnabled)
                    Call(b, message, value);
            }
        }

        internal static void Register(GameObject gameObject)
        {
            if (!gameObject.isAsset)
                world.Add(gameObject);
        }

        internal static List<GameObject> LiveObjects()
        {
            return world.Where(g => !g.destroyed).ToList();
        }

        static List<Behaviour> Running(bool startedOnly)
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject gameObject in world.ToList())
            {
                if (gameObject.destroyed || !gameObject.activeInHierarchy)
                    continue;
                foreach (Component c in gameObject.components.ToList())
                {
                    Behaviour b = c as Behaviour;
                    if (b != null && b.enabled && !b.destroyed && (!startedOnly || b.started))
                        list.Add(b);
                }
            }
            return list;
        }

        static void Call(Behaviour behaviour, string message, object value)
        {
            MonoBehaviour script = behaviour as MonoBehaviour;
            if (script == null || behaviour.destroyed)
                return;
            try
            {
                Messages.Send(script, message, value);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static void LogException(Exception e)
        {
            Exceptions.Add(e);
        }

        #region Awake, enable, disable, destroy
        internal static void Wake(GameObject gameObject)
        {
            if (buildingScene || gameObject.isAsset || !gameObject.activeInHierarchy)
                return;
            foreach (Component c in gameObject.components.ToList())
            {
                if (!gameObject.activeInHierarchy || gameObject.destroyed)
                    return;
                WakeComponent(c);
            }
            foreach (Transform child in gameObject.transform.children.ToList())
                Wake(child.gameObject);
        }

        internal static void WakeComponent(Component component)
        {
            Behaviour b = component as Behaviour;
            if (b == null || buildingScene || component.gameObject.isAsset || b.destroyed)
                return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake", null);
            }
            if (b.enabled && !b.onEnableCalled && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.onEnableCalled = true;
                Call(b, "OnEnable", null);
            }
        }

        internal static void EnableBehaviour(Behaviour b)
        {
            WakeComponent(b);
        }

        internal static void DisableBehaviour(Behaviour b)
        {
            if (b.onEnableCalled)
            {
                b.onEnableCalled = false;
                Call(b, "OnDisable", null);
            }
        }

        internal static void Deactivate(GameObject gameObject)
        {
            foreach (Component c in gameObject.components.ToList())
            {
                Behaviour b = c as Behaviour;
                if (b != null)
                {
                    DisableBehaviour(b);
                    coroutines.RemoveAll(co => co.owner == b);
                }
            }
            foreach (Transform child in gameObject.transform.children.ToList())
                Deactivate(child.gameObject);
        }

        /// <summary>
        /// Every script of the hierarchy gets OnDisable and OnDestroy while all of its objects are
        /// still whole; then the hierarchy goes.
        /// </summary>
        internal static void DestroyGameObject(GameObject gameObject)
        {
            if (gameObject.destroyed)
                return;
            List<GameObject> hierarchy = new List<GameObject>();
            Collect(gameObject, hierarchy);
            foreach (GameObject g in hierarchy)
            {
                foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
                    SendDestroy(b);
            }
            Transform parent = gameObject.transform.parent;
            if (parent != null)
                parent.children.Remove(gameObject.transform);
            foreach (GameObject g in hierarchy)
            {
                foreach (Component c in g.components)
                    Forget(c);
                g.destroyed = true;
                world.Remove(g);
            }
        }

        static void Collect(GameObject gameObject, List<GameObject> hierarchy)
        {
            hierarchy.Add(gameObject);
            foreach (Transform child in gameObject.transform.children)
                Collect(child.gameObject, hierarchy);
        }

        internal static void DestroyComponent(Component component)
        {
            if (component.destroyed)
                return;
            Behaviour b = component as Behaviour;
            if (b != null)
                SendDestroy(b);
            Forget(component);
            component.gameObject.components.Remove(component);
        }

        static void SendDestroy(Behaviour b)
        {
            DisableBehaviour(b);
            if (b.awoken && !b.destroyed)
                Call(b, "OnDestroy", null);
        }

        static void Forget(Component component)
        {
            component.destroyed = true;
            coroutines.RemoveAll(co => co.owner == component);
            invokes.RemoveAll(i => i.target == component);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            destroyQueue.Add(Tuple.Create(obj, Time.time + delay));
        }

        static void DestroyDue()
        {
            List<Tuple<Object, float>> due = destroyQueue.Where(d => d.Item2 <= Time.time).ToList();
            foreach (Tuple<Object, float> d in due)
            {
                destroyQueue.Remove(d);
                if (d.Item1)
                    d.Item1.DestroyNow();
            }
        }
        #endregion

        #region Scenes
        internal static void RequestScene(string name)
        {
            pendingScene = name;
        }

        internal static string SceneName(int index)
        {
            return sceneOrder[index];
        }

        static void SwitchScene(string name, bool announce)
        {
            // A name with no builder still destroys the loaded scene and sets loadedLevel to -1
            // before the error is logged; Unity only logs the error and keeps the current scene.
            foreach (GameObject root in world.Where(g => g.transform.parent == null && !g.keptOnLoad).ToList())
                DestroyGameObject(root);
            Application.loadedLevelName = name;
            Application.loadedLevel = sceneOrder.IndexOf(name);
            Action builder;
            if (sceneBuilders.TryGetValue(name, out builder))
            {
                buildingScene = true;
                try
                {
                    builder();
                }
                finally
                {
                    buildingScene = false;
                }
            }
            else
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            }
            foreach (GameObject root in world.Where(g => g.transform.parent == null).ToList())
                Wake(root);
            if (announce)
                Broadcast("OnLevelWasLoaded", Application.loadedLevel);
        }
        #endregion

        #region Invoke and coroutines
        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat)
        {
            invokes.Add(new InvokeCall { target = target, method = method, due = Time.time + delay, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(i => i.target == (Object)target && i.method == method);
        }

        static void RunInvokes()
        {
            foreach (InvokeCall call in invokes.Where(i => i.due <= Time.time).ToList())
            {
                if (!invokes.Contains(call))
                    continue;
                if (call.repeat > 0f)
                    call.due += call.repeat;
                else
                    invokes.Remove(call);
                if (call.target)
                {
                    if (Messages.Find(call.target.GetType(), call.method) == null)
                        Debug.LogError("Trying to Invoke method: " + call.target.GetType().Name + "." + call.method + " couldn't be called.");
                    else
                        Call(call.target, call.method, null);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(owner, routine);
            coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Coroutine only)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == owner && (only == null || c == only)).ToList())
            {
                co.done = true;
                coroutines.Remove(co);
            }
        }

        static void Advance(Coroutine co)
        {
            co.lastFrame = Time.frameCount;
            while (true)
            {
                if (co.stack.Count == 0)
                {
                    co.done = true;
                    coroutines.Remove(co);
                    return;
                }
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.done = true;
                    coroutines.Remove(co);
                    return;
                }
                if (!more)
                {
                    co.stack.Pop();
                    continue;
                }
                object yielded = top.Current;
                IEnumerator nested = yielded as IEnumerator;
                if (nested != null)
                {
                    co.stack.Push(nested);
                    continue;
                }
                WaitForSeconds wait = yielded as WaitForSeconds;
                if (wait != null)
                    co.resumeAt = Time.time + wait.seconds;
                co.waitingFor = yielded;
                return;
            }
        }

        static void ResumeCoroutines(Func<object, bool> phase)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done || !coroutines.Contains(co))
                    continue;
                if (!co.owner || !co.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(co);
                    continue;
                }
                object y = co.waitingFor;
                if (!phase(y))
                    continue;
                bool endOfFrame = y is WaitForEndOfFrame;
                if (!endOfFrame && co.lastFrame == Time.frameCount)
                    continue;
                if (y is WaitForSeconds && Time.time < co.resumeAt)
                    continue;
                Coroutine other = y as Coroutine;
                if (other != null && !other.done)
                    continue;
                Advance(co);
            }
        }
        #endregion
    }
}
