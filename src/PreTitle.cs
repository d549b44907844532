/*
 * Destroys the Music object, then loads Intro once Update has run eleven times.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class PreTitle : MonoBehaviour
{
	int timer = 0;

	void Awake()
	{
		Destroy(GameObject.Find("Music"));
	}

	void Update()
	{
		timer++;

		if (timer > 10)
		{
			SceneManager.LoadScene("Intro");
		}
	}
}
