using UnityEngine;
using System.Collections;

/// <summary>
/// Wiggles the object about every 4 s by a random 4 to 8 degrees.
/// </summary>
public class shake : MonoBehaviour {
	private float z_min = 4.0f;
	private float z_max = 8.0f;

	private bool shakable; //turn shake on or off
	private float nextShakeTime;

	// Use this for initialization
	void Start () {
		shakable = true;
		nextShakeTime = Time.time; // the schedule starts when the object does, not at game time 0
	}
	
	// Update is called once per frame
	void Update () {
		if (shakable) //start shaking if not shaking
            StartCoroutine(shaking ());

        // The next time is stepped from the previous schedule, not from the current time.
        if (Time.time >= nextShakeTime)
        { // go to next shake time
            shakable = true;
            nextShakeTime += 4.0f;
        }
    } 

	/// <summary>
	/// Each turn is undone by the next, so three back-and-forth turns 0.05 s apart end at the
	/// starting rotation.
	/// </summary>
	IEnumerator shaking() {
		shakable = false;
		float shakeAngle = Random.Range (z_min, z_max);
		gameObject.transform.Rotate(new Vector3 (0,0,shakeAngle));
		yield return new WaitForSeconds(0.05f);
		gameObject.transform.Rotate(new Vector3 (0,0,-shakeAngle));
		yield return new WaitForSeconds(0.05f);
		gameObject.transform.Rotate(new Vector3 (0,0,shakeAngle));
		yield return new WaitForSeconds(0.05f);
		gameObject.transform.Rotate(new Vector3 (0,0,-shakeAngle));
		yield return new WaitForSeconds(0.05f);
		gameObject.transform.Rotate(new Vector3 (0,0,shakeAngle));
		yield return new WaitForSeconds(0.05f);
		gameObject.transform.Rotate(new Vector3 (0,0,-shakeAngle));
		yield return new WaitForSeconds(0.05f);
		gameObject.transform.Rotate(new Vector3 (0,0,0));
	}
}
