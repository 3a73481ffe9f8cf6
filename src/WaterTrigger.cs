/*
 * Plays the water wave and sets isInWater while this trigger touches a collider tagged "Water".
 */
using UnityEngine;

public class WaterTrigger : MonoBehaviour
{
    public ParticleSystem waterWave;
    public bool isInWater = false;
	void Start () {
		
	}

    private void OnTriggerEnter(Collider collider)
    {
        // The tag must match exactly. Other colliders are ignored.
        if (collider.gameObject.tag == "Water")
        {
            waterWave.Play();
            isInWater = true;
        }
    }
    private void OnTriggerExit(Collider collider)
    {
        if (collider.gameObject.tag == "Water")
        { 
            StopWater();
        }
    }

    public void StopWater()
    {
        waterWave.Stop(); 
        isInWater = false;
    }
}
