/*
 * Destroys its GameObject two seconds after Start, using Invoke by method name.
 */
using UnityEngine;

public class ParticleAutoDestroy : MonoBehaviour {
    // Use this for initialization
    void Start () {
        Invoke ("DestroyMe", 2);
    }

    void DestroyMe () {
        Destroy(this.gameObject);    
    }
}
