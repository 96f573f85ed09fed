// Stands in for Unity's UnityEngine components: 2D physics, animator, audio, renderer and GUI.
// Not Unity: contacts come from the host, and nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;

        internal override void Step()
        {
            var solid = Engine.contacts.Where(c => !c.a.isTrigger && !c.b.isTrigger && c.a.enabled && c.b.enabled
                && (c.a.gameObject == gameObject || c.b.gameObject == gameObject)).ToList();
            if (solid.Count == 0)
                velocity.y -= 9.81f * gravityScale * Time.deltaTime;
            else if (velocity.y > 0f)
                solid.ForEach(Engine.End);
            else
                velocity.y = 0f;
            Vector3 position = transform.position;
            transform.position = new Vector3(position.x + velocity.x * Time.deltaTime, position.y + velocity.y * Time.deltaTime, position.z);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        public bool IsTouchingLayers(int layerMask)
        {
            return enabled && Engine.Touching(this).Any(other => (layerMask & 1 << other.gameObject.layer) != 0);
        }
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class CapsuleCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public Collider2D collider;

        internal Collision2D(Collider2D collider)
        {
            this.collider = collider;
        }

        public GameObject gameObject => collider.gameObject;

        public Transform transform => collider.transform;
    }

    public class Renderer : Behaviour
    {
    }

    public struct AnimatorStateInfo
    {
    }

    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        readonly Dictionary<string, StateMachineBehaviour> states = new Dictionary<string, StateMachineBehaviour>();
        readonly Dictionary<string, (float time, string method)[]> clips = new Dictionary<string, (float time, string method)[]>();

        public IEnumerable<string> trueParameters => parameters.Where(p => p.Value).Select(p => p.Key);

        public void AddBehaviour(string state, StateMachineBehaviour behaviour)
        {
            states[state] = behaviour;
        }

        public void AddClipEvents(string trigger, params (float time, string method)[] events)
        {
            clips[trigger] = events;
        }

        public bool GetBool(string name)
        {
            return parameters.TryGetValue(name, out bool value) && value;
        }

        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            parameters[name] = value;
            if (was && !value && states.TryGetValue(name, out var behaviour))
                behaviour.OnStateExit(this, new AnimatorStateInfo(), 0);
        }

        public void SetTrigger(string name)
        {
            if (GetBool(name))
                return;
            parameters[name] = true;
            foreach (var (time, method) in clips.GetValueOrDefault(name, Array.Empty<(float, string)>()))
                Engine.After(time, () => gameObject.SendMessage(method));
        }

        internal override object Copy()
        {
            var copy = (Animator)base.Copy();
            copy.parameters = new Dictionary<string, bool>();
            return copy;
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        float time;
        bool playing, paused;

        public bool isPlaying => playing && !paused;

        public string state => isPlaying ? "playing" : playing ? "paused" : "stopped";

        public void Play()
        {
            time = 0f;
            playing = clip != null;
            paused = false;
        }

        public void Pause()
        {
            paused = true;
        }

        public void UnPause()
        {
            paused = false;
        }

        internal override void Step()
        {
            if (!isPlaying || (time += Engine.frameTime) < clip.length)
                return;
            if (loop)
                time -= clip.length;
            else
                playing = false;
        }
    }

    public class Texture : Object
    {
    }

    public static class GUI
    {
        public static Color color = new Color(1f, 1f, 1f, 1f);
        public static float drawnAlpha;

        public static void DrawTexture(Rect position, Texture image)
        {
            if (Event.current.type == EventType.Repaint)
                drawnAlpha = color.a;
        }
    }

    public enum EventType
    {
        Layout,
        Repaint
    }

    public class Event
    {
        public static Event current = new Event();
        public EventType type;
    }
}
