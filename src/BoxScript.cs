/*
 * Handles a box's 2D collisions. A "Bomb" hit plays a sound and particles. Touching "BottomWall"
 * makes the box dead, plays its Idle animation and can hide it. Touching a dead "Target" box makes
 * this one dead too, so death passes along boxes in contact. A dead box ignores all further
 * collisions.
 */
using UnityEngine;

public class BoxScript : MonoBehaviour {
    #region public 
    public GameObject FatherParticles;
    /// <summary>
    /// When true, the box also turns itself off on reaching the bottom wall.
    /// </summary>
    public bool isHide;
    #endregion
    #region private
    private bool isDeath;
    #endregion
    #region SerializeField
    [SerializeField]
    Sprite[] boxFace;
    #endregion
    // Start is called before the first frame update
    void Start() {
        isDeath = false;
    }

    // Update is called once per frame
    void Update() {
        
    }
    
    void OnCollisionEnter2D(Collision2D c) {

        if (!isDeath)
        {
            if (c.gameObject.tag == "Bomb")
            {
                MusicController.instance.PlayBallImpactToTargetMusic();
                if (FatherParticles)
                {
                    GameObject goFather = Instantiate(FatherParticles, transform.position, FatherParticles.transform.rotation);
                    // Each particle copy removes itself once its start lifetime in seconds has
                    // passed.
                    Destroy(goFather, goFather.GetComponent<ParticleSystem>().startLifetime);
                }
            }
            else if (c.gameObject.tag == "BottomWall")
            {
                if (FatherParticles)
                {
                    GameObject goFather = Instantiate(FatherParticles, transform.position, FatherParticles.transform.rotation);
                    Destroy(goFather, goFather.GetComponent<ParticleSystem>().startLifetime);
                }
                isDeath = true;
                this.gameObject.GetComponent<Animator>().Play("Idle");

                if (isHide)
                {
                    this.gameObject.SetActive(false);
                }
            }
            else if (c.gameObject.tag == "Target")
            {
                // Boxes tagged "Target" are read as BoxScript so their dead state can be checked.
                BoxScript otherBox = c.gameObject.GetComponent(typeof(BoxScript)) as BoxScript;
                if (otherBox.IsDeathBox())
                {
                    isDeath = true;
                    this.gameObject.GetComponent<Animator>().Play("Idle");
                }
            }
        }
    }
    public bool IsDeathBox() {
        return isDeath;
    }
}
