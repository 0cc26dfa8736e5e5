/*
 * Drives a slingshot ball. A touch from the touch handler frees the ball from its spring, and
 * Update then drags it toward the pointer within maxStretch of the catapult. On release the spring
 * pulls the ball back, and Update cuts the spring once the ball starts slowing so it flies on
 * freely. A trail of points is spawned until the first real hit. That hit schedules a timed
 * handover that activates the next or extra ball, reports to GamePlayScript1, and destroys this
 * ball.
 */
using System.Collections;
using UnityEngine;

public class FreeProjectileDragging1 : MonoBehaviour
{

    public float maxStretch = 3.0f;
    public LineRenderer catapultLineFront;
    public LineRenderer catapultLineBack;
    SpringJoint2D spring;
    Transform catapult;
    Vector3 startPosition;
    Ray rayToMouse;
    Ray leftCatapultToProjectile;
    /// <summary>
    /// Squared limit, compared with sqrMagnitude so no square root is needed each frame.
    /// </summary>
    float maxStretchSqr;
    /// <summary>
    /// Added to the band length so the band wraps past the ball's centre.
    /// </summary>
    float circleRadius;
    public bool clickedOn;
    Vector2 prevVelocity;
    Rigidbody2D myRigidbody2D;
    public GameObject tempObj;

    /// <summary>
    /// Set in Start, so it points at the most recently started ball; the next ball takes it over
    /// when it is first activated.
    /// </summary>
    public static FreeProjectileDragging1 instance;

    public bool isDrag;
    public bool isDownPerform;
    [SerializeField]
    GameObject point;
    [SerializeField]
    GameObject nextBall;
    [SerializeField]
    GameObject ExtraBall;

    public bool isStopBallStrechMusic;
    /// <summary>
    /// True while the ball may be grabbed; cleared on release, set again when the handover
    /// coroutine starts.
    /// </summary>
    bool isBallDestroy;

    /// <summary>
    /// Velocity from the start of the frame, used for bouncing because by collision time the
    /// contact has already changed the body's velocity.
    /// </summary>
    Vector3 oldVel;
    bool isRunning;
    // Use this for initialization
    void Awake()
    {
        isBallDestroy = true;
        isStopBallStrechMusic = false;
    }

    void Start()
    {
        isDrag = false;
        instance = this;
        isDownPerform = false;
        spring = GetComponent<SpringJoint2D>();
        // Requires a SpringJoint2D with a connected body; that body is the anchor for stretching.
        catapult = spring.connectedBody.transform;
        myRigidbody2D = GetComponent<Rigidbody2D>();
        startPosition = transform.position;
        SetUpLine();
    }

    #region DraggingMethods
    public void SetUpLine()
    {
        LineRendererSetup();

        rayToMouse = new Ray(catapult.position, Vector3.zero);
        leftCatapultToProjectile = new Ray(catapultLineFront.transform.position, Vector3.zero);
        maxStretchSqr = maxStretch * maxStretch;

        //Get the Circle radius for calculation later
        CircleCollider2D circle = GetComponent<CircleCollider2D>();
        circleRadius = circle.radius;
    }

    public void TouchDown()
    {
        // A grab counts only with no dialog open, the ball not yet thrown, and the spring still
        // attached, which rules out a flying ball.
        if (GamePlayScript1.instance.isDialogOpen != true && isBallDestroy == true && spring != null)
        {
            isRunning = true;
            spring.enabled = false;
            clickedOn = true;
            isDownPerform = true;
        }
    }

    public void TouchUp()
    {
        if(GamePlayScript1.instance.isDialogOpen != true)
        {
            if (spring != null && isBallDestroy == true)
            {
                // Release acts only after an accepted TouchDown, so a stray touch-up does not
                // throw.
                if (isDownPerform)
                {
                    isBallDestroy = false;
                    MusicController.instance.PlayBallThowMusic();                 
                    if (!GamePlayScript1.instance.isExtraBallEnable)
                    {
                        // A normal throw uses up one throw; an extra ball only clears its flag.
                        GamePlayScript1.instance.totalThrow = GamePlayScript1.instance.totalThrow - 1;
                    }
                    else
                    {
                        GamePlayScript1.instance.isExtraBallEnable = false;
                    }
                    DestroyPathPoint();
                    isDrag = true;
                    // With the spring back on and the body dynamic, the spring pulls the ball
                    // toward the anchor, which launches it.
                    spring.enabled = true;
                    myRigidbody2D.isKinematic = false;
                    clickedOn = false;
                    isDownPerform = false;
                    DrawDottedLine();
                }
            }
        }      
    }
    #endregion

    void Update()
    {
        oldVel = myRigidbody2D.velocity;
        if (clickedOn)
            Dragging();

        //If Spring is attached and the projectile is flying in the air, the catapult
        //line will slowly retract back
        if (spring != null)
        {
            if (!myRigidbody2D.isKinematic)
            {
                // The ball slows once it has passed the anchor; the spring is destroyed there and
                // the faster previous velocity restored, so the band never drags the ball back.
                // After that the spring is null and the band updates stop.
                if (prevVelocity.sqrMagnitude > myRigidbody2D.velocity.sqrMagnitude)
                {
                    Destroy(spring);
                    myRigidbody2D.velocity = prevVelocity;
                }
            }

            // Not recorded while dragging, since the held ball's velocity means nothing.
            if (!clickedOn)
                prevVelocity = myRigidbody2D.velocity;

            //Always update Catapult Line during the time when it is attached
            LineRendererUpdate();
        }
    }

    #region CatapultLineMethods
    void LineRendererSetup()
    {
        // The front anchor is raised 0.3 units and the back 1.3; sort order 1 puts the back band
        // behind the front band at 3.
        Vector3 posFront = new Vector3(catapultLineFront.transform.position.x, catapultLineFront.transform.position.y + 0.3f, catapultLineFront.transform.position.z);
        Vector3 posBack = new Vector3(catapultLineBack.transform.position.x, catapultLineBack.transform.position.y + 1.3f, catapultLineBack.transform.position.z);
        catapultLineFront.SetPosition(0, posFront);
        catapultLineBack.SetPosition(0, posBack);
        catapultLineFront.sortingLayerName = "Foreground";
        catapultLineBack.sortingLayerName = "Foreground";
        catapultLineFront.sortingOrder = 3;
        catapultLineBack.sortingOrder = 1;
        catapultLineBack.enabled = true;
        catapultLineFront.enabled = true;
    }

    void Dragging()
    {
        Vector3 mouseWorldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        Vector2 catapultToMouse = mouseWorldPoint - catapult.position;
        // Example: with maxStretch 3 and the pointer 5 units away, 25 > 9, so the ball sits 3
        // units along the pointer direction.
        if (catapultToMouse.sqrMagnitude > maxStretchSqr)
        {
            rayToMouse.direction = catapultToMouse;
            mouseWorldPoint = rayToMouse.GetPoint(maxStretch);
        }

        mouseWorldPoint.z = 0f;
        transform.position = mouseWorldPoint;
    }

    void LineRendererUpdate()
    {
        Vector2 catapultToProjectile = transform.position - catapultLineFront.transform.position;
        leftCatapultToProjectile.direction = catapultToProjectile;
        // Example: ball 2 units from the front anchor with radius 0.5 puts the hold point 2.5
        // units out, behind the ball.
        Vector3 holdPoint = leftCatapultToProjectile.GetPoint(catapultToProjectile.magnitude + circleRadius);
        catapultLineFront.SetPosition(1, holdPoint);
        catapultLineBack.SetPosition(1, holdPoint);
    }
    #endregion

    void OnTriggerEnter2D(Collider2D target)
    {
    }

    void OnCollisionEnter2D(Collision2D c)
    {

        if (c.gameObject.tag == "TopWall" || c.gameObject.tag == "LeftWall")
        {
            // Hitting the top or left wall kills all motion.
            myRigidbody2D.velocity = new Vector2(0, 0);
        }
        else if (c.gameObject.tag == "Barrier" || c.gameObject.tag == "RotateBarrier")
        {
            // Barrier hits stop the trail but do not end the throw.
            CancelInvoke("GeneratePoint");
        }
        else if (c.gameObject.tag == "Bomb")
        {

        }
        else
        {
            CancelInvoke("GeneratePoint");
            // isRunning is true only from grab or throw until this first other hit, so the
            // handover starts once per ball.
            if (isRunning)
            {
                StartCoroutine(CallDestroySelf());

                if (c.gameObject.tag != "LeftWall" && c.gameObject.tag != "TopWall")
                {
                    // Mirrors the pre-contact velocity about the contact normal, then subtracts
                    // five times that normal.
                    myRigidbody2D.velocity = Vector3.Reflect(oldVel, c.contacts[0].normal * 1.1f);
                    myRigidbody2D.velocity -= c.contacts[0].normal * 5;
                }
            }
            else
            {
                // Later hits still bounce, except on a Target.
                if (c.gameObject.tag != "Target")
                {
                    myRigidbody2D.velocity = Vector3.Reflect(oldVel, c.contacts[0].normal * 1.1f);
                    myRigidbody2D.velocity -= c.contacts[0].normal * 5;
                }
            }
            isRunning = false;
        }
    }

    void DrawDottedLine()
    {
        isRunning = true;
        // One trail point every 0.05 s, 20 per second, until a collision cancels it.
        InvokeRepeating("GeneratePoint", 0.05f, 0.05f);
    }

    public void GeneratePoint()
    {
        // Moves the template first so each clone appears at the ball's current position.
        point.transform.position = transform.position;
        Instantiate(point);
    }

    public IEnumerator CallDestroySelf()
    {
        isBallDestroy = true;
        yield return CoroutineUtil.WaitForRealSecond(3.0f);
        // After 3 s the ball hands over. Normally it activates nextBall, whose name must parse as
        // an integer. With no next ball it waits 2 s more and reports the last throw. With an
        // extra ball pending, it activates that ball and passes it this ball's nextBall so the
        // chain continues.
        if (GamePlayScript1.instance.isExtraBall == false)
        {
            if (nextBall != null)
            {
                Debug.Log("Level Complete Check..If");
                nextBall.SetActive(true);
                GamePlayScript1.instance.CountThrowBall(int.Parse(nextBall.name));
            }
            else
            {
                yield return CoroutineUtil.WaitForRealSecond(2.0f);
                GamePlayScript1.instance.CLastBallThrow();
            }
        }
        else
        {
            Debug.Log("Level Complete Check..");
            GamePlayScript1.instance.isExtraBall = false;
            ExtraBall.SetActive(true);
            FreeProjectileDragging1 dGScript = ExtraBall.GetComponent(typeof(FreeProjectileDragging1)) as FreeProjectileDragging1;
            dGScript.nextBall = nextBall;
            GamePlayScript1.instance.CheckLevelCompletedForExtraBall(dGScript.nextBall);
        }

        // Destroyed last, so every step of the handover runs first.
        Destroy(gameObject);
    }

    public void DestroyPathPoint()
    {
        // Clears the previous throw's trail: every object tagged Point.
        GameObject[] pointArray = GameObject.FindGameObjectsWithTag("Point");
        foreach (GameObject pObj in pointArray)
        {
            Destroy(pObj);
        }
    }
}
