/*
 * Extra-ball pickup: when a collider tagged "Bomb" enters its 2D trigger, it plays the bonus
 * sound, spawns a star effect, sets GamePlayScript1's two extra-ball flags and deactivates itself.
 */
using UnityEngine;

public class LifeScript : MonoBehaviour {

	public static LifeScript instance;
	public GameObject StarParticles;

	void Start () {
		if (instance == null) {
			instance = this;
		}
	}
	
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D target){
		if (target.tag == "Bomb") {
			MusicController.instance.PlayBonusSound ();
			if (StarParticles) {
				GameObject Particles = Instantiate(StarParticles, transform.position,StarParticles.transform.rotation);
				// The particle copy is destroyed after its start lifetime in seconds.
				Destroy (Particles,Particles.GetComponent<ParticleSystem>().startLifetime);
			}
			Debug.Log ("Extra Ball");
			GamePlayScript1.instance.isExtraBallEnable = true;
			GamePlayScript1.instance.isExtraBall = true;
			gameObject.SetActive (false);
		}
	}

}
