/*
 * Persistent object that switches the old-TV screen and tube effects on when ShowFuzzer is set, or
 * during the police chase in the "plains obelisks" scene.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RenderSettings : MonoBehaviour {
	public OLDTVScreen tvScreen;
	public OLDTVTube tvTube;

	public static bool ShowFuzzer;
	public static float FuzzerIntensity;
	
	void Awake () {
		DontDestroyOnLoad(gameObject);
	}
	
	bool ShouldDisplay { get { return ShowFuzzer || (SceneManager.GetActiveScene().name.ToLower() == "plains obelisks" && Flags.PoliceChase); } }
	

	private void Update()
	{
        tvScreen.enabled = tvTube.enabled = ShouldDisplay;
		// Effect strengths scale with FuzzerIntensity. For example, an intensity of 1 gives
		// aberration and noise of 0.1, static of 0.05 and radial distortion of -0.1.
		tvScreen.chromaticAberrationMagnetude = FuzzerIntensity * 0.1f;
        tvScreen.noiseMagnetude = FuzzerIntensity * 0.1f;
		tvScreen.staticMagnetude = FuzzerIntensity * 0.05f;
		tvTube.radialDistortion = -FuzzerIntensity * 0.1f;
	}
}
