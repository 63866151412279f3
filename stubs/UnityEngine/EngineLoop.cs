// Stand-in for the Unity engine's player loop: EngineLoop, the host's part (not Unity API) that runs
// frames and unloads the scene.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>The host's part: what the engine's player loop does, one call per frame.</summary>
    public static class EngineLoop
    {
        /// <summary>
        /// Start for every active and enabled behaviour not yet started (creation order), then
        /// Update, then LateUpdate on started, active and enabled behaviours. Behaviours made during
        /// the frame wait for the next one.
        /// </summary>
        public static void RunFrame()
        {
            foreach (MonoBehaviour behaviour in MonoBehaviour.s_live.ToArray())
            {
                if (behaviour && !behaviour._started && behaviour.isActiveAndEnabled)
                {
                    behaviour._started = true;
                    Messages.Send(behaviour, "Start");
                }
            }
            MonoBehaviour[] started = MonoBehaviour.s_live.FindAll(b => b._started).ToArray();
            Send(started, "Update");
            Send(started, "LateUpdate");
        }

        private static void Send(MonoBehaviour[] behaviours, string message)
        {
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour && behaviour.isActiveAndEnabled)
                {
                    Messages.Send(behaviour, message);
                }
            }
        }

        /// <summary>Destroys every live GameObject (assets such as meshes and materials stay).</summary>
        public static void UnloadScene()
        {
            // A few passes, for objects made by OnDisable/OnDestroy handlers.
            for (int pass = 0; pass < 4 && GameObject.s_live.Count > 0; pass++)
            {
                foreach (GameObject gameObject in new List<GameObject>(GameObject.s_live))
                {
                    if (gameObject && gameObject.transform.parent == null)
                    {
                        Object.Destroy(gameObject);
                    }
                }
            }
        }
    }
}
