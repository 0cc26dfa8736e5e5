/*
 * Moves a bomb object by touch drag and raises GamePlayScript1's isBombEnble flag while it is
 * held. Every handler does nothing while isTouchEnable is false.
 */
using UnityEngine;

public class BombTouchScript : MonoBehaviour
{
    public GameObject ExplosionObj;
    public float onTouchMoveSpeed = 0.5f;

	// Use this for initialization
	void Start () 
	{

    }
	// Update is called once per frame
	void Update () 
	{
	}

    public void OnTouched(RaycastHit hitSummary)
    {
        if(GamePlayScript1.instance.isTouchEnable)
        {
            GamePlayScript1.instance.isBombEnble = true;
            Debug.Log("On Touched");
        }
    }

    public void OnDraggingStopped()
    {
        
        if (GamePlayScript1.instance.isTouchEnable)
        {
            GamePlayScript1.instance.isBombEnble = false;
            Debug.Log("OnDraggingStopped");
        }
    }

    public void OnDrag(DragSummary dragSummary)
    {
        if (GamePlayScript1.instance.isTouchEnable)
        {
            Debug.Log("OnDrag");
            // Moves by the drag direction times the speed; e.g. a direction of (2, −1) at 0.5
            // moves (1, −0.5, 0), so z never changes.
            transform.position += onTouchMoveSpeed * new Vector3(dragSummary.direction.x, dragSummary.direction.y);
            // Keeps the explosion object on top of the dragged bomb.
            ExplosionObj.transform.position = transform.position;
        }
    }
}
