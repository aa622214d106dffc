/*
 * Passes each rendered camera image through the assigned material, in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WaterColor : MonoBehaviour {

	public Material material;

    void OnRenderImage (RenderTexture source, RenderTexture destination)
    {
        Graphics.Blit(source, destination, material);
    }
}
