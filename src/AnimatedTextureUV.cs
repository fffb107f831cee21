/*
 * Animates a sprite-sheet texture: each frame it picks the current tile from elapsed time and sets
 * the main texture's offset and scale so only that tile shows.
 */
using UnityEngine;

public class AnimatedTextureUV : MonoBehaviour {

    public float uvAnimationTileX = 1f;
    public float uvAnimationTileY = 1f;
    public float framesPerSecond = 10f;
    private float index = 0;
    private Vector2 size;
    private float uIndex;
    private float vIndex;
    private Vector2 offset;

    void Update()
    {
        index = (int)(Time.time * framesPerSecond);
        // Repeat when exhausting all frames 
        index = index % (uvAnimationTileX * uvAnimationTileY);

        size = new Vector2(1 / uvAnimationTileX, 1 / uvAnimationTileY);

        // Example with 4×2 tiles and index 5: size is (0.25, 0.5), uIndex 1, vIndex 1, offset
        // (0.25, 0), which is the bottom row, second column.
        uIndex = index % uvAnimationTileX;
        vIndex = (int)(index / uvAnimationTileX);
        // Flip Y vIndex as UV coords start from bottom left  
        offset = new Vector2(uIndex * size.x, 1.0f - size.y - vIndex * size.y);

        renderer.material.SetTextureOffset("_MainTex", offset);
		renderer.material.SetTextureScale ("_MainTex", size);
    }
}
