using UnityEngine;

/// <summary>
/// Sends the touch messages to the object under the pointer: OnTouched with the raycast hit on
/// press, OnDrag with the world-space movement since the last frame while held, and
/// OnDraggingStopped on release.
/// </summary>
public class TouchController : MonoBehaviour {

    GameObject touchedObject;
    Vector3 lastPoint;

    void Update() {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
            {
                touchedObject = hit.collider.gameObject;
                lastPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                touchedObject.SendMessage("OnTouched", hit);
            }
        }
        else if (touchedObject != null && Input.GetMouseButton(0))
        {
            Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            touchedObject.SendMessage("OnDrag", new DragSummary { direction = point - lastPoint });
            lastPoint = point;
        }
        else if (touchedObject != null && Input.GetMouseButtonUp(0))
        {
            touchedObject.SendMessage("OnDraggingStopped");
            touchedObject = null;
        }
    }
}
