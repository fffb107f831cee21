/*
 * Scrolls this renderer's main texture sideways at a steady rate every frame.
 */
using UnityEngine;

public class NewBie : MonoBehaviour {
	private	float	offset;
	private	float	scrollSpeed	=	-0.1f;
	void	Update()
	{
		offset	=	Time.time * scrollSpeed;
		renderer.material.SetTextureOffset("_MainTex", new Vector2(offset,0));	
	}
}
