using UnityEngine;

/// <summary>
/// One step of a drag, sent with OnDrag: how far the pointer moved since the last frame, in world
/// units.
/// </summary>
public class DragSummary {
    public Vector2 direction;
}
