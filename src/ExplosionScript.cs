/*
 * A trigger zone that records DisableBomb's starting position. When a "Bomb" collider enters, it
 * clears the bomb flag, spawns Explosion here, moves DisableBomb back, and turns off both objects.
 */
using UnityEngine;

public class ExplosionScript : MonoBehaviour {
    
    [SerializeField]
    GameObject Explosion , DisableBomb;
    Vector3 OrignalPosition;
    // Start is called before the first frame update
    void Start() {
        // Must run before any trigger, otherwise the reset position would be the zero vector.
        OrignalPosition = DisableBomb.GetComponent<Transform>().position;
        Debug.Log("Position : " + OrignalPosition.x);

    }

    // Update is called once per frame
    void Update() {
        
    }

    private void OnTriggerExit2D(Collider2D target)
    {

    }

    private void OnTriggerEnter2D(Collider2D target)
    {
        if (target.tag == "Bomb")
        {
            GamePlayScript1.instance.isBombEnble = false;
            Instantiate(Explosion, this.gameObject.transform.position, Quaternion.identity);
            Debug.Log("Position 1: " + OrignalPosition.x);
            // The position is reset before deactivation, so a bomb turned on again starts from
            // where it began.
            DisableBomb.transform.position = OrignalPosition;
            DisableBomb.SetActive(false);
            this.gameObject.SetActive(false);
        }
       
    }
}
