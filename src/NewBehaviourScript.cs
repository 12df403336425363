/*
 * Draws a square outline on every fifth post-render callback. It uses a static material, built on
 * first use, that blends by source alpha and does not write depth.
 */
using UnityEngine;
 
public class NewBehaviourScript : MonoBehaviour
{
    static  Material lineMaterial;
	int renderCount;
    
	static void CreateLineMaterial()
	{
		 // The material is built once and shared by all instances. Its hide flags keep it and its
		 // shader out of saved scenes and out of the hierarchy.
		 if (!lineMaterial) {
		        lineMaterial = new Material( "Shader \"Lines/Colored Blended\" {" +
		            "SubShader { Pass { " +
		            "    Blend SrcAlpha OneMinusSrcAlpha " +
		            "    ZWrite Off Cull Off Fog { Mode Off } " +
		            "    BindChannels {" +
		            "      Bind \"vertex\", vertex Bind \"color\", color }" +
		            "} } }" );
		        lineMaterial.hideFlags = HideFlags.HideAndDontSave;
		        lineMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
		    }
	}
		
    void  OnPostRender()
    {	
		renderCount++;
		// The counter goes up on every frame, so lines are drawn only on frames 5, 10, 15 and so
		// on.
		if(renderCount %5 != 0)
		{
			return;
		}
		CreateLineMaterial();
		// The pass must be set before GL.Begin so the lines use this blended material.
		lineMaterial.SetPass(0);

		GL.Begin(GL.LINES);
		// Draw stuff    
		GL.Color(new Color(1, 1, 1, 0.5f));
	    // The two half-transparent white lines run along y 0 and y 1, and the black pair below
	    // runs along x 0 and x 1.
	    GL.Vertex3(0, 0, 0);
	    GL.Vertex3( 1,0, 0 );

	    GL.Vertex3( 0, 1, 0);
	    GL.Vertex3( 1, 1, 0);

		GL.Color(new Color(0,0, 0, 0.5f));
		GL.Vertex3(0, 0, 0);
	    GL.Vertex3( 0, 1, 0);

	    // Vertical lines
	    GL.Vertex3( 1, 0, 0 );
	    GL.Vertex3( 1, 1, 0 );		
		GL.End();
	}
}
