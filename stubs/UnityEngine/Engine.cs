// Stands in for the Unity player's frame loop, which no registry serves; it is not the engine.
// The host calls Frame once a frame, and Clear for a fresh start.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void Frame()
        {
            List<MonoBehaviour> behaviours = Component.all.OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b && !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start", null);
            }

            foreach (MonoBehaviour behaviour in behaviours.Where(b => b))
            {
                behaviour.Call("Update", null);
            }

            foreach (Rigidbody body in Component.all.OfType<Rigidbody>())
            {
                // Bodies move here once per frame by their velocity; Unity moves them on its own
                // fixed physics step.
                body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
            }

            SendTriggers();
            EndInput();

            string level = Application.pendingLevel;
            if (level != null)
            {
                Application.pendingLevel = null;
                foreach (GameObject root in GameObject.all.Where(o => !o.transform.parent && !o.kept).ToList())
                {
                    Object.Destroy(root);
                }

                Application.loadedLevelName = level;
                Application.buildScene(level);
            }
        }

        public static void Clear()
        {
            foreach (GameObject gameObject in GameObject.all.ToList())
            {
                Object.Destroy(gameObject);
            }

            touching.Clear();
            Input.keys.Clear();
            EndInput();
            Input.mousePosition = new Vector3();
            Application.pendingLevel = null;
            Application.loadedLevelName = "";
            Application.hasQuit = false;
        }

        private static void SendTriggers()
        {
            List<Collider> colliders = Component.all.OfType<Collider>().ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>(
                from trigger in colliders where trigger.isTrigger
                from other in colliders where other != trigger && trigger.Overlaps(other)
                select (trigger, other));

            foreach ((Collider trigger, Collider other) in now.Except(touching))
            {
                // Unlike Unity, neither side needs a Rigidbody, and only the trigger's object gets
                // the message, while Unity also sends it to the other collider's object.
                trigger.gameObject.SendMessage("OnTriggerEnter", other);
            }

            foreach ((Collider trigger, Collider other) in touching.Except(now).Where(pair => pair.Item1 && pair.Item2))
            {
                trigger.gameObject.SendMessage("OnTriggerExit", other);
            }

            touching = now;
        }

        private static void EndInput()
        {
            Input.heldBefore = new HashSet<KeyCode>(Input.keys);
            Input.mouseButton = -1;
            Input.scroll = 0;
        }
    }
}
