/*
 * Manages two PolyNav obstacles. Both are disabled while DisableBothFlag is set or ForceDisable is
 * on. Otherwise each side is disabled only while the current player's position lies inside that
 * side's collider, so a side the player stands in does not block them. Each side is then moved to
 * z -200 when enabled or z 200 when disabled.
 */
using UnityEngine;
using System;
using PolyNav;

public class ObstacleGate : MonoBehaviour
{
  public PolyNavObstacle SideA;
  public PolyNavObstacle SideB;
  public string DisableBothFlag;
  public bool ForceDisable = false;

  Collider2D colliderSideA;
  Collider2D colliderSideB;

  void Awake()
  {
    // Both SideA and SideB must be assigned, and each must carry a Collider2D.
    colliderSideA = SideA.gameObject.GetComponent<Collider2D>();
    colliderSideB = SideB.gameObject.GetComponent<Collider2D>();
  }

  void Update()
  {
    if (Flags.Get(DisableBothFlag) || ForceDisable)
    {
      SideA.enabled = SideB.enabled = false;
    }
    else
    {
      SideA.enabled = !colliderSideA.OverlapPoint(Player.Current.transform.position);
      SideB.enabled = !colliderSideB.OverlapPoint(Player.Current.transform.position);
    }

    // this is a workaround for now since the obstacles account for position which is weird
    SideA.transform.position = new Vector3(SideA.transform.position.x, SideA.transform.position.y, (SideA.enabled) ? -200 : 200);
    SideB.transform.position = new Vector3(SideB.transform.position.x, SideB.transform.position.y, (SideB.enabled) ? -200 : 200);
  }
}
