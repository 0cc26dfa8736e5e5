/*
 * Moves the object at speed units per second between YMinPoint and YMaxPoint at x = XPoint,
 * turning around at each end. Setting isNotRunning freezes it.
 */
using UnityEngine;

public class MoveBetweenTwoPoint : MonoBehaviour {
	public float speed;
	public bool isMoveBack;
	public float XPoint;
	public float YMinPoint,YMaxPoint;
	public bool isNotRunning;

	void Start () {
		
	}

	// Update is called once per frame
	void Update () {

		if (!isNotRunning) {
			
			float step = speed * Time.deltaTime;
			if (!isMoveBack) {
				transform.position = Vector3.MoveTowards(transform.position, new Vector3(XPoint,YMaxPoint,0), step);
			} else {
				transform.position = Vector3.MoveTowards(transform.position, new Vector3(XPoint,YMinPoint,0), step);
			}
			// The equality tests work because MoveTowards returns the target exactly once it is
			// within one step.
			if(transform.position.y == YMaxPoint){
				isMoveBack = true;
			}else if (transform.position.y == YMinPoint) {
				isMoveBack = false;
			}
		}
		
	}
}
