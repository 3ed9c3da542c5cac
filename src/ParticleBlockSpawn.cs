/*
 * On start, spawns one particleBlock per frame at this position and flings it up with a random
 * sideways impulse until duration runs out.
 */
using UnityEngine;
using System.Collections;

public class ParticleBlockSpawn : MonoBehaviour {

    public GameObject particleBlock;
    public float duration;
	// Use this for initialization
	void Start () {
        StartCoroutine(Confetti());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    IEnumerator Confetti()
    {
        float t = 0;
        while (t < duration)
        {    
            GameObject particle = Instantiate(particleBlock, gameObject.transform.position + new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            particle.GetComponent<Rigidbody>().AddForce(Random.Range(-1f, 1f), 7, 0, ForceMode.Impulse);
            yield return null;
            // t advances at twice real time, so spawning lasts duration/2 seconds: duration 2
            // gives about 60 blocks at 60 fps.
            t += Time.deltaTime / 0.5f;
        }
    }
}
