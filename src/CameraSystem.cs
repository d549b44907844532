/*
 * Moves the game camera each frame toward a target and keeps its view inside the bounds of the
 * CameraBinder object's collider. Update picks a transform to follow, MoveCamera eases the shared
 * static pos toward panTo, and ClampAndSetPosition clamps pos so the Aperture stays inside the
 * binder and writes it to the transform. The static Follow, Unfollow, PanTo and SnapTo calls
 * change that shared target from anywhere, and Instant makes LateUpdate jump straight to panTo.
 * ScreenshotClamp and ScreenshotUnclamp go as a pair, the second restoring the position the first
 * saved.
 */
using System;
using UnityEngine;

public class CameraSystem : MonoBehaviour
{
	public static Camera gameCamera;

	public static Camera uiCamera;

	public static Camera compositeCamera;

	public static bool ActiveInCutscene = false;

	public static bool Instant = false;

	public static float panSpeed = DefaultPanSpeed;

	/// <summary>
	/// Treated by the clamp as half the view's width and height; Update sets x to 90 times the
	/// aspect ratio, rounded and capped at 160, so 16:9 gives 160 and 4:3 gives 120.
	/// </summary>
	public static Vector2 Aperture = new Vector2(160f, 90f);

	private static Transform follow;

	private static Vector3 panTo;

	private static Vector3 shotspot = Vector3.zero;

	public const float DefaultPanSpeed = 3f;

	public static Vector2 pos;

	private Collider2D binder;

	private Vector3 DropsyOffset = new Vector3(0f, 48f, 0f);

	private Vector2 MovementOffset = new Vector2(40f, 24f);

	/// <summary>
	/// Looks the camera up by object name on each use and gives null if no "Game Camera" exists.
	/// </summary>
	private static CameraSystem Instance
	{
		get
		{
			GameObject gameObject = GameObject.Find("Game Camera");
			if (!(gameObject == null))
			{
				return gameObject.GetComponent<CameraSystem>();
			}
			return null;
		}
	}

	private void Start()
	{
		uiCamera = GameObject.Find("UI Camera").GetComponent<Camera>();
		gameCamera = GameObject.Find("Game Camera").GetComponent<Camera>();
		compositeCamera = GameObject.Find("Composite Camera").GetComponent<Camera>();
		UnityEngine.Object.DontDestroyOnLoad(this);
	}

	private void Update()
	{
		binder = GameObject.Find("CameraBinder").GetComponent<Collider2D>();
		Aperture = new Vector2(Math.Min(160, (int)Math.Round(90f * ((float)Screen.width / (float)Screen.height), MidpointRounding.AwayFromZero)), 90f);
		if (follow != null && !follow.gameObject.activeInHierarchy)
		{
			follow = null;
		}
		// Because the player is picked up again whenever follow is null and the Director is not
		// blocking, PanTo and SnapTo targets only hold while a Director sequence blocks control.
		if (follow == null && Player.Current != null && !Director.BlockControl)
		{
			follow = Player.Current.transform;
		}
		MoveCamera();
		ClampAndSetPosition();
	}

	private void LateUpdate()
	{
		if (Instant)
		{
			pos.x = panTo.x;
			pos.y = panTo.y;
			ClampAndSetPosition();
		}
	}

	private void ClampAndSetPosition()
	{
		float minX = binder.bounds.min.x + Aperture.x;
		float maxX = binder.bounds.max.x - Aperture.x;
		float minY = binder.bounds.min.y + Aperture.y;
		float maxY = binder.bounds.max.y - Aperture.y;
		// When the binder is narrower than twice Aperture.x the range is empty and x is pinned to
		// 0; e.g. bounds 0 to 300 with 160 give min 160 and max 140.
		if (minX >= maxX)
		{
			pos.x = 0f;
		}
		else
		{
			pos.x = Mathf.Clamp(pos.x, minX, maxX);
		}
		pos.y = Mathf.Clamp(pos.y, minY, maxY);
		base.transform.position = new Vector3((int)pos.x, (int)pos.y, -500f);
	}

	public static void ScreenshotClamp()
	{
		shotspot = pos;
		Collider2D binderCollider = GameObject.Find("CameraBinder").GetComponent<Collider2D>();
		pos.x = Mathf.Clamp(pos.x, binderCollider.bounds.min.x + 160f, binderCollider.bounds.max.x - 160f);
		pos.y = Mathf.Clamp(pos.y, binderCollider.bounds.min.y + 90f, binderCollider.bounds.max.y - 90f);
		Instance.transform.position = new Vector3((int)pos.x, (int)pos.y, -500f);
	}

	public static void ScreenshotUnclamp()
	{
		pos = shotspot;
		Instance.transform.position = new Vector3((int)pos.x, (int)pos.y, -500f);
	}

	private void MoveCamera()
	{
		panTo = FollowedOffset();
		panTo.x = (int)panTo.x;
		panTo.y = (int)panTo.y;
		if (!Director.BlockControl || ActiveInCutscene)
		{
			// Each frame covers deltaTime × panSpeed of the remaining gap, about 0.05 at 60 fps
			// with the default 3, so the camera eases in; while the Director blocks control it
			// only moves if ActiveInCutscene is set.
			float t = Time.deltaTime * panSpeed;
			pos.x = Mathf.Lerp(pos.x, panTo.x, t);
			pos.y = Mathf.Lerp(pos.y, panTo.y, t);
		}
	}

	private Vector2 FollowedOffset()
	{
		if (follow == null)
		{
			// With no target the current panTo is kept, so the camera goes on toward the last pan
			// point.
			return panTo;
		}
		Vector3 result = follow.position + ((Player.Current == Player.Dropsy) ? DropsyOffset : Vector3.zero);
		Walker walker = follow.GetComponent<Walker>();
		if (walker != null)
		{
			// Leads the view 40 units toward the walker's horizontal facing and 24 toward its
			// vertical facing, e.g. UpRight adds (40, 24).
			result.x += ((walker.direction == Directions.UpRight || walker.direction == Directions.Right || walker.direction == Directions.DownRight) ? MovementOffset.x : ((walker.direction == Directions.UpLeft || walker.direction == Directions.Left || walker.direction == Directions.DownLeft) ? (0f - MovementOffset.x) : 0f));
			result.y += ((walker.direction == Directions.UpLeft || walker.direction == Directions.Up || walker.direction == Directions.UpRight) ? MovementOffset.y : ((walker.direction == Directions.DownLeft || walker.direction == Directions.Down || walker.direction == Directions.DownRight) ? (0f - MovementOffset.y) : 0f));
		}
		return result;
	}

	public static void Unfollow()
	{
		follow = null;
	}

	public static void Follow(Transform transform, bool instantSnap = false)
	{
		follow = transform;
		if (instantSnap)
		{
			// Sets both position and target so the camera jumps with no easing.
			pos = (panTo = Instance.FollowedOffset());
		}
	}

	public static void PanTo(string name)
	{
		PanTo(GameObject.Find(name).transform.position);
	}

	public static void PanTo(Vector3 position)
	{
		follow = null;
		panTo = position;
	}

	public static void SnapTo(GameObject go)
	{
		SnapTo(go.transform.position);
	}

	public static void SnapTo(Vector3 position)
	{
		SnapTo(position.x, position.y);
	}

	public static void SnapTo(float x, float y)
	{
		follow = null;
		pos.x = (panTo.x = x);
		pos.y = (panTo.y = y);
	}
}
