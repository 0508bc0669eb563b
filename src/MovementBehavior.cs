using UnityEngine;

public class MovementBehavior : MonoBehaviour {

    // The image we're using, assign in Inspector
    public GameObject image;

    // The rate at which the movement eases
    public float ease;

	// Initial magnitudes of the movement along the x and y axis
	private float xMagnitude;
	private float yMagnitude;

	// The period of the two sinusoidal wave functions defining the pattern
	public float xPeriod;
	public float yPeriod;

    // Use this for initialization
    void Start () {
		
	}


    // Update is called once per frame
    void Update () {

		// Calculate movement in x and y directions based on the time
		float x = Mathf.Sin(Time.time * xPeriod);
		float y = Mathf.Cos(Time.time * yPeriod);

		// Move the object
		Vector3 position = transform.position;
		transform.position = Vector3.Lerp(position, new Vector3(position.x + x, position.y + y, position.z), Time.deltaTime * ease);

	}

}
