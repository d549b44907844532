/*
 * Finds or creates the Skybox object, then loads its sky, clouds and silhouette sprites from
 * resource paths built from the Clock's time of day and a silhouette name. SetSilhouette runs the
 * two steps in that order because SetSkybox uses the renderers that CreateSkybox has just looked
 * up.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;


public class Skybox
{
  static GameObject skybox;
  static SpriteRenderer sky;
  static SpriteRenderer clouds;
  static SpriteRenderer silhouette;

  public static void SetSilhouette(string customSilhouette)
  {
    CreateSkybox();
    SetSkybox(customSilhouette);
  }

  static void CreateSkybox()
  {
    skybox = GameObject.Find("Skybox");

    if (skybox == null)
    {
      // A new skybox goes under Stage at z -100 and is named Skybox, so the next Find reuses it
      // instead of creating another.
      skybox = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/System/Skybox") as GameObject);
      skybox.transform.position = new Vector3(0, 0, -100);
      skybox.transform.name = "Skybox";
      skybox.transform.parent = GameObject.Find("Stage").transform;
    }

    sky = skybox.transform.Find("Sky").GetComponent<SpriteRenderer>();
    clouds = skybox.transform.Find("Clouds").GetComponent<SpriteRenderer>();
    silhouette = skybox.transform.Find("Silhouette").GetComponent<SpriteRenderer>();
  }

  static void SetSkybox(string customSilhouette)
  {
    var scene = SceneManager.GetActiveScene().name;

    // Example: at Dusk with forest, the silhouette path ends in sil-dusk-forest; an empty or null
    // name falls back to generic.
    var silhouetteSpecific = string.IsNullOrEmpty(customSilhouette) ? "generic" : customSilhouette;
    var timeOfDay =
      (Clock.CurrentTime == TimeOfDay.Dawn) ? "dawn" :
      (Clock.CurrentTime == TimeOfDay.Day) ? "day" :
      (Clock.CurrentTime == TimeOfDay.Dusk) ? "dusk" :
      "night";

    sky.sprite = Resources.Load<Sprite>("Graphics/Skybox/Sky/sky-" + timeOfDay);
    clouds.sprite = Resources.Load<Sprite>("Graphics/Skybox/Clouds/clouds-" + timeOfDay);
    silhouette.sprite = Resources.Load<Sprite>("Graphics/Skybox/Silhouette/sil-" + timeOfDay + "-" + silhouetteSpecific);

    if (silhouetteSpecific == "forest")
    {
      silhouette.GetComponent<Parallax>().multiplicator.x = 0.5f;
    }

    // This one scene also shifts the skybox left by 140 and halves the silhouette's parallax x.
    if (scene == "Beach Roadside Bar")
    {
      skybox.transform.position = new Vector3(-140, 0, -100);
      silhouette.GetComponent<Parallax>().multiplicator.x = 0.5f;
    }
  }
}
