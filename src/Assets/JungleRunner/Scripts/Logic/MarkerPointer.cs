using UnityEngine;

/// <summary>
/// Marker of the level builder's position.
/// </summary>
public class MarkerPointer : MonoBehaviour
{
    public void SetPosition(Vector2 p)
    {
        gameObject.transform.localPosition = new Vector3(p.x, gameObject.transform.localPosition.y, p.y);
    }
}
