/*
 * Tints a UI graphic with a vertical two-color gradient each time Unity rebuilds its mesh.
 * ModifyMesh first reads the triangle vertex stream to find the lowest and highest y, then
 * recolors each vertex by where its y falls in that span.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
 
[AddComponentMenu("UI/Effects/Gradient")]

public class Gradient : BaseMeshEffect
{
	public Color32 topColor = Color.white;
	public Color32 bottomColor = Color.black;
	
	public override void ModifyMesh (VertexHelper helper)
	{
		if(!IsActive() || helper.currentVertCount == 0) return;
		
		List<UIVertex> vertices = new List<UIVertex>();
		helper.GetUIVertexStream(vertices);
		
		float bottomY = vertices[0].position.y;
		float topY = vertices[0].position.y;
		
		for(int i =1; i < vertices.Count; i++){
			float y = vertices[i].position.y;
			if(y > topY){
				topY = y;
			}
			else if(y < bottomY){
				bottomY = y;
			}
		}
		
		float uiElementHeight = topY - bottomY;
		
		UIVertex uiVertex = new UIVertex();
		
		for(int i = 0; i < helper.currentVertCount; i++)
		{
			helper.PopulateUIVertex(ref uiVertex, i);

		    // A vertex at y 0 in a span from -50 to 50 gets t = 0.5, so its color is halfway
		    // between bottomColor and topColor.
		    uiVertex.color = Color32.Lerp(bottomColor, topColor, (uiVertex.position.y - bottomY) / uiElementHeight);

            helper.SetUIVertex(uiVertex, i);

        }
	} 
}
