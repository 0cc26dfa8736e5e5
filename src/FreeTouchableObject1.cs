/*
 * Receives touch callbacks and forwards them to the current ball's TouchDown and TouchUp, but only
 * while touch is enabled and the bomb flag is off. The first drag under those conditions plays the
 * stretch sound.
 */
using UnityEngine;

public class FreeTouchableObject1 : MonoBehaviour
{
    public GameObject ExplosionObj;
    public float onTouchMoveSpeed = 0.5f;

    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
    }

    public void OnTouched(RaycastHit hitSummary)
    {
        Debug.Log("OnTouch :" + GamePlayScript1.instance.isTouchEnable);
        if (GamePlayScript1.instance.isTouchEnable == true && GamePlayScript1.instance.isBombEnble == false)
        {
            Debug.Log("On Touched Call");
            FreeProjectileDragging1.instance.TouchDown();

        }
    }

    public void OnDraggingStopped()
    {

        if (GamePlayScript1.instance.isTouchEnable == true && GamePlayScript1.instance.isBombEnble == false)
        {
            Debug.Log("On Touched UP");
            FreeProjectileDragging1.instance.TouchUp();
        }
    }

    public void OnDrag(DragSummary dragSummary)
    {
        if (GamePlayScript1.instance.isTouchEnable == true && GamePlayScript1.instance.isBombEnble == false && FreeProjectileDragging1.instance.isStopBallStrechMusic == false)
        {
            MusicController.instance.PlayBallDrawMusic();
            // The flag on the ball stops the sound repeating on every drag event; each ball starts
            // with it cleared in Awake, so it plays once per ball.
            FreeProjectileDragging1.instance.isStopBallStrechMusic = true;
        }
    }
}
