/*
 * Draws an outline around UI Text by adding eight offset copies of its vertex stream in the effect
 * colour, four diagonal and four along the axes, and then rebuilding the mesh from the larger
 * stream.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

[AddComponentMenu("UI/ToJ Effects/Better Outline")]
[RequireComponent(typeof(Text))]

public class BetterOutline : UnityEngine.UI.Shadow
{
	protected BetterOutline() {}
	
	List<UIVertex> m_Verts = new List<UIVertex>();
		
	public override void ModifyMesh(VertexHelper vh)
	{
		if (!this.IsActive()) return;

		vh.GetUIVertexStream(m_Verts);
		
		var initialVertexCount = m_Verts.Count;
		
		int start = 0, end = 0;		
		
		for (int x = -1; x <= 1; x++)
			for (int y = -1; y <= 1; y++)
			{
				// Only the four corner combinations pass. The 0.707 factor, about one over the
				// square root of two, gives a diagonal as long as effectDistance when x and y
				// distances are equal.
				if (x != 0 && y != 0)
				{
					// start takes the previous end, so each pass works on the range the previous
					// pass left rather than on the whole list.
					start = end;
					end = m_Verts.Count;
					ApplyShadowZeroAlloc(m_Verts, effectColor, start, m_Verts.Count, effectDistance.x*x*0.707f, effectDistance.y*y*0.707f);
				}
			}
		
		// Left
		start = end;
		end = m_Verts.Count;
		ApplyShadowZeroAlloc(m_Verts, effectColor, start, m_Verts.Count, -effectDistance.x, 0);
				
		// Right
		start = end;
		end = m_Verts.Count;
		ApplyShadowZeroAlloc(m_Verts, effectColor, start, m_Verts.Count, effectDistance.x, 0);
		
		// Down
		start = end;
		end = m_Verts.Count;
		ApplyShadowZeroAlloc(m_Verts, effectColor, start, m_Verts.Count, 0, -effectDistance.y);
		
		// Up
		start = end;
		end = m_Verts.Count;
		ApplyShadowZeroAlloc(m_Verts, effectColor, start, m_Verts.Count, 0, effectDistance.y);

		// Because each pass applies its effect on each pass before, we need to reset the uv1 of the
		// added vertices to full opacity (= no blur) otherwise the blur accumulates.
		if ((GetComponent<Text>().material.shader == Shader.Find("Text Effects/Fancy Text")))
		{
			// Resets as many vertices as the passes added, counted from the front. With 6 initial
			// vertices and eight passes adding 6 each, the first 48 of 54 are reset.
			for (int v = 0; v < (m_Verts.Count - initialVertexCount); v++)
			{
				UIVertex vertex = m_Verts[v];
				vertex.uv1 = new Vector2 (0, 0);
				m_Verts[v] = vertex;
			}
		}
		
		vh.Clear();

		vh.AddUIVertexTriangleStream(m_Verts);
	}
}
