/*
 * Scrolls the credits upward at 32 units per second and drifts the ship right and down. Once the
 * credits pass y = 5400, it queues a fade out, a music fade and a game restart; the exit flag
 * ensures this is queued only once.
 */
using UnityEngine;

public class CutsceneCredits : MonoBehaviour
{

	Transform credits;
    Transform ship;
	bool exit;

	void Start()
	{
		credits = GameObject.Find("Credits").transform;
        ship = GameObject.Find("Ship").transform;
		Player.Dropsy.Enabled = false;
		exit = false;
	}
	
	void Update()
    {
		credits.transform.position = new Vector3(credits.transform.position.x, credits.transform.position.y + Time.deltaTime * 32f, 0f);

		if (credits.transform.position.y > 5400 && !exit)
		{
			exit = true;

			Director.Enqueue(
				ScreenFader.ScriptFadeOut (),
				9,
				ScriptEvent.Do(() => { MusicPlayer.FadeOut = true; }),
				3,
				ScriptEvent.Do(() => { OptionsWindow.RestartGame(); })
			);
		}

        ship.transform.position = new Vector3(ship.transform.position.x + (Time.deltaTime * 2), ship.transform.position.y - (Time.deltaTime * 1), 1 * Time.deltaTime);
    }
}
