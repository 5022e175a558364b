/*
 * An Image that draws nothing and accepts raycasts only inside a PolygonCollider2D on the same
 * object, giving an invisible click area that is not rectangular.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPolygon : Image
{
    PolygonCollider2D _polygon;
    PolygonCollider2D polygon
    {
        get
        {
            if (_polygon == null)
            {
                // The collider is looked up once, on first use, and cached. It must be on the same
                // GameObject.
                _polygon = GetComponent<PolygonCollider2D>();
            }
            return _polygon;
        }
    }

    protected UIPolygon() : base()
    {
        useLegacyMeshGeneration = true;
    }

    protected override void OnPopulateMesh(VertexHelper vh)
    {
        // No vertices are generated, so nothing is drawn, but the graphic can still receive
        // raycasts.
        vh.Clear();
    }


    public override bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
    {
        // OverlapPoint takes a world-space point and the screen point is passed unconverted, so
        // the collider's points must line up with screen coordinates.
        return polygon.OverlapPoint(screenPoint);
    }
}
