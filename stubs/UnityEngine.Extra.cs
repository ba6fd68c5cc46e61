// Plain stand-in for the engine's event system (UnityEngine.EventSystems, UnityEngine.Events),
// rendering enums (UnityEngine.Rendering) and scene management (UnityEngine.SceneManagement).
// Pointer events reach a handler only when the start program calls it; nothing renders.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void RemoveListener(UnityAction call) => calls.Remove(call);
		public void RemoveAllListeners() => calls.Clear();
		public void Invoke() { foreach (var c in calls.ToArray()) c(); }
	}
}

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
		protected virtual void OnDisable() { }
		protected virtual void OnDestroy() { }
		public virtual bool IsActive() => isActiveAndEnabled;
	}

	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
		public bool used { get; private set; }
		public void Use() => used = true;
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left, Right, Middle }
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public Vector2 position, delta, pressPosition, scrollDelta;
		public InputButton button;
		public int clickCount;
		public bool dragging;
		public List<GameObject> hovered = new List<GameObject>();
		public GameObject pointerEnter, pointerPress;
	}

	public class EventSystem : UIBehaviour
	{
		public static EventSystem current;
		public GameObject currentSelectedGameObject { get; private set; }
		/// <summary>
		/// Only stores the object; Unity also sends deselect and select events to the old and the
		/// new selection.
		/// </summary>
		public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
		/// <summary>
		/// Always false, whereas Unity answers whether the pointer is over a UI object.
		/// </summary>
		public bool IsPointerOverGameObject() => false;
		protected override void OnEnable() { if (current == null) current = this; }
		protected override void OnDisable() { if (current == this) current = null; }
	}

	public abstract class BaseRaycaster : UIBehaviour { public virtual Camera eventCamera => null; }
	public class PhysicsRaycaster : BaseRaycaster { public override Camera eventCamera => GetComponent<Camera>(); }
}

namespace UnityEngine.Rendering
{
	public enum IndexFormat { UInt16, UInt32 }
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get; internal set; }
		public bool IsValid() => name != null;
	}

	// One scene is open; loading one swaps its name and tells the listeners.
	public static class SceneManager
	{
		static Scene active = new Scene { name = "main" };
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static Scene GetActiveScene() => active;
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			// The scene swaps and sceneLoaded fires before LoadScene returns; Unity finishes the
			// load in the next frame.
			active = new Scene { name = sceneName };
			sceneLoaded?.Invoke(active, mode);
		}
	}
}
