using UnityEngine;

/// <summary>
/// Anchors a game object to the edge of the screen using the GUI camera for which you supply the center position.
/// </summary>
public class ScreenEdgeSnap : MonoBehaviour
{
  public HorizontalAnchor horizontalAnchor;
  public VerticalAnchor verticalAnchor;

  /// <summary>
  /// The game object will remain at its initial x and y distance from the specified edges of the screen so long as the screen resizes equally.
  /// </summary>
  public enum HorizontalAnchor { Left, Center, Right, None }
  public enum VerticalAnchor { Top, Center, Bottom, None }

  private float x;
  private float y;

  /// <summary>
  /// Aperture is treated as half the screen size: left and bottom edges are negative, and centre is
  /// 0.
  /// </summary>
  float AnchorX
  {
    get
    {
      return
        horizontalAnchor == HorizontalAnchor.Left ? -CameraSystem.Aperture.x :
        horizontalAnchor == HorizontalAnchor.Right ? CameraSystem.Aperture.x :
        0f;
    }
  }

  float AnchorY
  {
    get
    {
      return
        verticalAnchor == VerticalAnchor.Top ? CameraSystem.Aperture.y :
        verticalAnchor == VerticalAnchor.Bottom ? -CameraSystem.Aperture.y :
        0f;
    }
  }

  void Start()
  {
    // Initial offsets are measured from a 320 by 180 reference, so the edges are at ±160 and ±90;
    // e.g. x 150 anchored Right keeps offset -10.
    int anchorX =
      horizontalAnchor == HorizontalAnchor.Left ? -160 :
      horizontalAnchor == HorizontalAnchor.Right ? 160 :
      0;

    int anchorY =
      verticalAnchor == VerticalAnchor.Top ? 90 :
      verticalAnchor == VerticalAnchor.Bottom ? -90 :
      0;

    x = transform.localPosition.x - anchorX;
    y = transform.localPosition.y - anchorY;
  }

  void Update()
  {
    transform.localPosition = new Vector3(
    horizontalAnchor == HorizontalAnchor.None ? transform.localPosition.x : AnchorX + x,
    verticalAnchor == VerticalAnchor.None ? transform.localPosition.y : AnchorY + y,
    transform.localPosition.z
    );
  }
}
