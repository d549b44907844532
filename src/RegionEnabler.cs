/*
 * Each frame, every Selection object becomes active exactly when the polygon overlap test on the
 * current player's position equals EnableWhenOverlapped.
 */
using UnityEngine;

public class RegionEnabler : MonoBehaviour
{
	public PolygonCollider2D Collider;

	public GameObject[] Selection;

	public bool EnableWhenOverlapped = true;

	void Awake()
	{
		if (Collider == null)
		{
			Collider = gameObject.GetComponent<PolygonCollider2D>();
		}
	}

	void Update()
	{
		// For each gameobject in selection...
		foreach (var selected in Selection)
		{
			selected.SetActive(Collider.OverlapPoint(Player.Current.transform.position) == EnableWhenOverlapped);
		}
	}
}
