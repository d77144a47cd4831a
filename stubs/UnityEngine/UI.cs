// Stand-in for the game engine's UI (UnityEngine.UI, UnityEngine.Events): graphics that keep their
// state, buttons, canvases, and the mesh pass: a graphic whose state changed rebuilds its quads at
// the frame's end and hands them to its mesh effects (BaseMeshEffect.ModifyMesh), as the UI does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => listeners.Add(call);

		// An exception thrown by a listener is logged, as the engine's input does, and the frame goes on.
		public void Invoke()
		{
			try
			{
				foreach (UnityAction a in listeners.ToArray()) a();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}
	}
}

namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceCamera }

	public class Canvas : Behaviour
	{
		public bool overrideSorting;
		public int sortingOrder;
		public RenderMode renderMode;
	}

	public class CanvasGroup : Behaviour
	{
		float _alpha = 1f;

		public float alpha
		{
			get { return _alpha; }
			set { _alpha = Mathf.Clamp01(value); }
		}
	}
}

namespace UnityEngine.UI
{
	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
		public Vector2 uv1;
	}

	public class VertexHelper
	{
		readonly List<UIVertex> verts = new List<UIVertex>();
		readonly List<int> indices = new List<int>();
		public int currentVertCount => verts.Count;

		public void AddVert(UIVertex v) => verts.Add(v);
		public void AddTriangle(int a, int b, int c) => indices.AddRange(new[] { a, b, c });
		public void PopulateUIVertex(ref UIVertex v, int i) => v = verts[i];
		public void SetUIVertex(UIVertex v, int i) => verts[i] = v;

		public void Clear()
		{
			verts.Clear();
			indices.Clear();
		}

		// The stream is one vertex per triangle corner.
		public void GetUIVertexStream(List<UIVertex> stream)
		{
			stream.Clear();
			stream.AddRange(indices.Select(i => verts[i]));
		}

		public void AddUIVertexTriangleStream(List<UIVertex> stream)
		{
			int n = verts.Count;
			verts.AddRange(stream);
			indices.AddRange(Enumerable.Range(n, stream.Count));
		}

		internal List<UIVertex> Stream()
		{
			List<UIVertex> s = new List<UIVertex>();
			GetUIVertexStream(s);
			return s;
		}
	}

	public class UIBehaviour : Behaviour
	{
		public virtual bool IsActive() => isActiveAndEnabled;
	}

	public abstract class BaseMeshEffect : UIBehaviour
	{
		void OnEnable()
		{
			Graphic g = GetComponent<Graphic>();
			if (g != null) g.dirty = true;
		}

		public abstract void ModifyMesh(VertexHelper vh);
	}

	public class Shadow : BaseMeshEffect
	{
		public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
		public Vector2 effectDistance = new Vector2(1f, -1f);
		public bool useGraphicAlpha = true;

		public override void ModifyMesh(VertexHelper vh)
		{
			if (!IsActive()) return;
			List<UIVertex> s = vh.Stream();
			ApplyShadowZeroAlloc(s, effectColor, 0, s.Count, effectDistance.x, effectDistance.y);
			vh.Clear();
			vh.AddUIVertexTriangleStream(s);
		}

		// The block [start, end) is copied to the stream's end unchanged; the block in place becomes the
		// shadow: moved by (x, y) and coloured, its alpha scaled by the vertex's own when useGraphicAlpha.
		protected void ApplyShadowZeroAlloc(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
		{
			for (int i = start; i < end; i++)
			{
				UIVertex v = verts[i];
				verts.Add(v);
				Color32 c = color;
				if (useGraphicAlpha) c.a = (byte)(c.a * v.color.a / 255);
				v.position += new Vector3(x, y, 0f);
				v.color = c;
				verts[i] = v;
			}
		}
	}

	public class Graphic : UIBehaviour
	{
		Color _color = Color.white;
		internal bool dirty = true;
		public Material material = new Material();

		public Color color
		{
			get { return _color; }
			set { _color = value; dirty = true; }
		}

		public RectTransform rectTransform => (RectTransform)transform;

		/// <summary>The vertex stream of the last mesh rebuild, after the mesh effects.</summary>
		public List<UIVertex> mesh { get; private set; } = new List<UIVertex>();

		protected virtual void OnPopulateMesh(VertexHelper vh) => Quad(vh, -rectTransform.sizeDelta.x / 2, rectTransform.sizeDelta.x, rectTransform.sizeDelta.y);

		protected void Quad(VertexHelper vh, float x, float w, float h)
		{
			int n = vh.currentVertCount;
			float y = -h / 2;
			foreach (Vector2 p in new[] { new Vector2(x, y), new Vector2(x, y + h), new Vector2(x + w, y + h), new Vector2(x + w, y) })
			{
				vh.AddVert(new UIVertex { position = p, color = _color });
			}
			vh.AddTriangle(n, n + 1, n + 2);
			vh.AddTriangle(n + 2, n + 3, n);
		}

		internal void Rebuild()
		{
			dirty = false;
			VertexHelper vh = new VertexHelper();
			OnPopulateMesh(vh);
			foreach (BaseMeshEffect e in GetComponents<BaseMeshEffect>()) e.ModifyMesh(vh);
			mesh = vh.Stream();
		}
	}

	public class Image : Graphic
	{
		Sprite _sprite;
		float _fill = 1f;

		public Sprite sprite
		{
			get { return _sprite; }
			set { _sprite = value; dirty = true; }
		}

		public float fillAmount
		{
			get { return _fill; }
			set { _fill = Mathf.Clamp01(value); dirty = true; }
		}
	}

	public class Text : Graphic
	{
		string _text = "";
		public int fontSize = 14;

		public string text
		{
			get { return _text; }
			set { _text = value ?? ""; dirty = true; }
		}

		// One quad a visible character, each 0.6 of the font size wide, centred on the pivot.
		protected override void OnPopulateMesh(VertexHelper vh)
		{
			float w = fontSize * 0.6f, x = -_text.Length * w / 2;
			foreach (char c in _text)
			{
				if (!char.IsWhiteSpace(c)) Quad(vh, x, w, fontSize);
				x += w;
			}
		}
	}

	public class Button : UIBehaviour
	{
		public class ButtonClickedEvent : UnityEvent { }

		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}
