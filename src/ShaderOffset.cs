/*
 * Scrolls the renderer's main texture by setting its offset from total elapsed time times the
 * scroll speeds.
 */
using UnityEngine;

public class ShaderOffset : MonoBehaviour
{
    public float scrollSpeed_x;
    public float scrollSpeed_y;

    public Renderer rend;

    private void Update()
    {
        float offset_x = Time.time * scrollSpeed_x;
        float offset_y = Time.time * scrollSpeed_y;
        rend.material.SetTextureOffset("_MainTex", new Vector2(offset_x, offset_y));
    }
}
