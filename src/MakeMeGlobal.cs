using UnityEngine;

/// <summary>
/// Places an object in the game hierarchy that will persist across scene changes
/// </summary>

[System.Obsolete("This class is no longer used.", true)]
public class MakeMeGlobal : MonoBehaviour
{
  void Start()
  {
    GameObject[] allObjects = Object.FindObjectsOfType<GameObject>();
    int i = 0;
    System.Collections.ArrayList theGlobals = new System.Collections.ArrayList();

    // Any other object with the same name means a copy already persists, so this one destroys
    // itself. Otherwise it is kept across scene loads.
    for (; i < allObjects.Length; i++)
    {
      if ((allObjects[i].transform.name == transform.name) && (transform != allObjects[i].transform))
      {
        theGlobals.Add(allObjects[i]);
      }
    }

    if (theGlobals.Count > 0)
    {
      Destroy(gameObject);
    }
    if (theGlobals.Count <= 0)
    {
      DontDestroyOnLoad(gameObject);
    }
  }

  // Update is called once per frame
  void Update()
  {

  }
}
