// Plain stand-in for the engine's UI layer (namespace UnityEngine.UI, plus the UI vertex type that
// lives in UnityEngine): graphics keep their settings, a vertex helper really collects vertices and
// indices, nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine
{
	public struct UIVertex
	{
		public Vector3 position, normal;
		public Vector4 tangent, uv0, uv1;
		public Color32 color;
		public static UIVertex simpleVert = new UIVertex { color = new Color32(255, 255, 255, 255), normal = Vector3.back, tangent = new Vector4(1f, 0f, 0f, -1f) };
	}
}

namespace UnityEngine.UI
{
	// Holds the vertices and indices a graphic writes while it builds its mesh.
	public class VertexHelper : IDisposable
	{
		readonly List<UIVertex> verts = new List<UIVertex>();
		readonly List<int> indices = new List<int>();
		public int currentVertCount => verts.Count;
		public int currentIndexCount => indices.Count;
		public void Clear() { verts.Clear(); indices.Clear(); }
		public void AddVert(UIVertex v) => verts.Add(v);
		public void AddTriangle(int a, int b, int c) { indices.Add(a); indices.Add(b); indices.Add(c); }
		// Replaces what is held with the given vertices and indices.
		public void AddUIVertexStream(List<UIVertex> vertices, List<int> idx) { Clear(); verts.AddRange(vertices); indices.AddRange(idx); }
		public void AddUIVertexTriangleStream(List<UIVertex> vertices) { int s = verts.Count; verts.AddRange(vertices); for (int i = 0; i < vertices.Count; i++) indices.Add(s + i); }
		// Adds vertices only; triangles over them come from AddTriangle.
		public void AddUIVertexRange(IEnumerable<UIVertex> vertices) => verts.AddRange(vertices);
		public void PopulateUIVertex(ref UIVertex v, int i) => v = verts[i];
		public void GetUIVertexStream(List<UIVertex> stream) { stream.Clear(); foreach (var i in indices) stream.Add(verts[i]); }
		public void Dispose() => Clear();
	}

	[RequireComponent(typeof(RectTransform), typeof(CanvasRenderer))]
	public abstract class Graphic : UIBehaviour
	{
		protected Color m_Color = Color.white;
		public virtual Color color { get => m_Color; set => m_Color = value; }
		public virtual Material material { get; set; }
		public virtual Texture mainTexture => null;
		public bool raycastTarget = true;
		public RectTransform rectTransform => transform as RectTransform;
		public Canvas canvas => GetComponentInParent<Canvas>();
		public virtual void SetAllDirty() { SetVerticesDirty(); SetMaterialDirty(); }
		public virtual void SetVerticesDirty() { }
		public virtual void SetMaterialDirty() { }
		// Builds the mesh into the given helper, as the canvas would before drawing.
		public void PopulateMesh(VertexHelper vh) => OnPopulateMesh(vh);
		protected virtual void OnPopulateMesh(VertexHelper vh) => vh.Clear();
		public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { }
	}

	public abstract class MaskableGraphic : Graphic { public bool maskable = true; }

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
		public Sprite sprite, overrideSprite;
		public Type type;
		public FillMethod fillMethod = FillMethod.Radial360;
		public float fillAmount = 1f;
		public int fillOrigin;
		public bool fillClockwise = true, preserveAspect;
		public override Texture mainTexture => (overrideSprite ?? sprite)?.texture;
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
		public Graphic targetGraphic;
		public bool IsInteractable() => interactable && isActiveAndEnabled;
	}

	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public virtual void OnPointerClick(PointerEventData eventData) { if (IsInteractable()) onClick.Invoke(); }
	}

	public class ScrollRect : UIBehaviour, IScrollHandler
	{
		public RectTransform content, viewport;
		public bool horizontal = true, vertical = true;
		public float scrollSensitivity = 1f;
		public float verticalNormalizedPosition = 1f, horizontalNormalizedPosition;
		// The wheel moves the content by the delta times the sensitivity.
		public virtual void OnScroll(PointerEventData data)
		{
			if (content == null) return;
			var d = data.scrollDelta;
			content.anchoredPosition += new Vector2(horizontal ? d.x : 0f, vertical ? -d.y : 0f) * scrollSensitivity;
		}
	}

	public class GraphicRaycaster : BaseRaycaster { public bool ignoreReversedGraphics = true; }
}
