// Stand-in for the Unity engine's built-in components: animation, physics, audio, camera, UI and navigation.
// Nothing is drawn or heard: each keeps the state that the game sets and reads.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        Dictionary<string, bool> values = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => values[name] = value;
        public void SetTrigger(string name) => values[name] = true;
        public bool GetBool(string name) => values.TryGetValue(name, out var v) && v;
        /// <summary>Every parameter set so far, for the start's show command.</summary>
        public string parameters => string.Join(" ", values.Select(p => p.Key + "=" + p.Value));
        internal override void Cloned() => values = new Dictionary<string, bool>(values);
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0, 1); }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks its object straight toward the destination at its speed; there is no mesh to path over.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3? destination;
        bool stopped;

        public void SetDestination(Vector3 target) => destination = target;
        public void Stop() => stopped = true;

        internal override void Tick()
        {
            if (!enabled || stopped || destination == null) return;
            Vector3 toTarget = destination.Value - transform.position;
            float step = Math.Min(speed * Time.deltaTime, toTarget.magnitude);
            transform.position = transform.position + toTarget.normalized * step;
        }
    }
}
