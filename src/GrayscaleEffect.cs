/*
 * Per rendered camera frame, passes textureRamp and rampOffset to the base class material as
 * _RampTex and _RampOffset, then blits the camera image through that material into the
 * destination.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu ("Image Effects/Color Adjustments/Grayscale")]
public class GrayscaleEffect : ImageEffectBase {
	public Texture textureRamp;
	public float rampOffset;

	// Called by camera to apply image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		material.SetTexture ("_RampTex", textureRamp);
		material.SetFloat ("_RampOffset", rampOffset);
		Graphics.Blit (source, destination, material);
	}	
}
