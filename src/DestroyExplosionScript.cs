/*
 * When spawned, it plays the bomb sound and creates a particle effect that removes itself after
 * its start lifetime. It then destroys its own object after 0.1 real seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyExplosionScript : MonoBehaviour {
    public GameObject ExplosionParticles;
    // Start is called before the first frame update
    void Start() {
        Debug.Log("Explosion Script : " + ExplosionParticles);
        if (ExplosionParticles)
        {
            MusicController.instance.PlayBombSound();
            GameObject goFather = Instantiate(ExplosionParticles, this.gameObject.transform.position, ExplosionParticles.transform.rotation);
            Destroy(goFather, goFather.GetComponent<ParticleSystem>().startLifetime);
        }
        StartCoroutine(DestroyExplosion());
    }

    IEnumerator DestroyExplosion() {
        Debug.Log("Sestroy Explostion");
        // Yields the enumerator directly, which Unity runs as a nested wait.
        yield return CoroutineUtil.WaitForRealSecond(0.1f);
        Debug.Log("Sestroy Explostion True");
        Destroy(this.gameObject);
    }
    // Update is called once per frame
    void Update() {
        
    }
}
