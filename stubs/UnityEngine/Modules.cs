// Stands in for Unity's UI, EventSystems, Events, SceneManagement, Tilemaps and Input System
// modules, with only what the game's scripts and the example host call. Not Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        event UnityAction calls;

        public void AddListener(UnityAction call)
        {
            calls += call;
        }

        public void Invoke()
        {
            calls?.Invoke();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1f;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        public GameObject firstSelectedGameObject;

        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected)
        {
            currentSelectedGameObject = selected;
        }

        void OnEnable()
        {
            current = this;
            SetSelectedGameObject(firstSelectedGameObject);
        }
    }

    public class PointerEventData
    {
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.LoadAtEndOfFrame(sceneBuildIndex);
        }
    }
}

namespace UnityEngine.Tilemaps
{
    public class TileBase : Object
    {
    }

    public class Tilemap : Component
    {
        readonly Dictionary<Vector3Int, TileBase> tiles = new Dictionary<Vector3Int, TileBase>();

        public int tileCount => tiles.Count;

        /// <summary>
        /// Cells here are unit squares on the world origin, found by flooring x and y with z
        /// dropped; the tilemap's transform and grid cell size play no part, unlike Unity, where
        /// both do.
        /// </summary>
        public Vector3Int WorldToCell(Vector3 worldPosition)
        {
            return new Vector3Int((int)MathF.Floor(worldPosition.x), (int)MathF.Floor(worldPosition.y), 0);
        }

        public void SetTile(Vector3Int position, TileBase tile)
        {
            if (tile == null)
                tiles.Remove(position);
            else
                tiles[position] = tile;
        }

        public TileBase GetTile(Vector3Int position)
        {
            return tiles.GetValueOrDefault(position);
        }
    }
}

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        static readonly List<InputAction> enabledActions = new List<InputAction>();
        public readonly string name;
        readonly Dictionary<string, float> bindings = new Dictionary<string, float>();
        readonly HashSet<string> held = new HashSet<string>();

        public event Action<CallbackContext> started, performed, canceled;

        public InputAction(string name, params string[] keys)
        {
            this.name = name;
            foreach (string key in keys)
                bindings[key] = 1f;
        }

        public InputAction With(string part, string key)
        {
            bindings[key] = part == "Left" ? -1f : 1f;
            return this;
        }

        public bool enabled => enabledActions.Contains(this);

        public void Enable()
        {
            if (!enabled)
                enabledActions.Add(this);
        }

        /// <summary>
        /// Disable here only forgets the held keys and raises no canceled event, while Unity
        /// cancels an action that is in progress when it is disabled.
        /// </summary>
        public void Disable()
        {
            enabledActions.Remove(this);
            held.Clear();
        }

        public static void Press(string key)
        {
            foreach (var action in enabledActions.ToList())
                Engine.Run(() => action.Set(key, true));
        }

        public static void Release(string key)
        {
            foreach (var action in enabledActions.ToList())
                Engine.Run(() => action.Set(key, false));
        }

        void Set(string key, bool down)
        {
            if (!bindings.ContainsKey(key))
                return;
            float before = held.Sum(k => bindings[k]);
            if (down)
                held.Add(key);
            else
                held.Remove(key);
            float after = held.Sum(k => bindings[k]);
            if (after == before)
                return;
            var context = new CallbackContext(new Vector2(after, 0f));
            if (before == 0f)
                started?.Invoke(context);
            if (after != 0f)
                performed?.Invoke(context);
            else
                canceled?.Invoke(context);
        }

        public struct CallbackContext
        {
            readonly Vector2 value;

            internal CallbackContext(Vector2 value)
            {
                this.value = value;
            }

            public T ReadValue<T>() where T : struct
            {
                return (T)(object)value;
            }
        }
    }
}
