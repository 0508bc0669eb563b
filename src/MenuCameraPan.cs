using UnityEngine;

public class MenuCameraPan : MonoBehaviour {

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

    // The height and width of the image
    private float iWidth;
    private float iHeight;

    // The height and width of the camera
    private float cHeight;
    private float cWidth;

    // The renderer of the image
    private SpriteRenderer bg;

    // Timer
    private float time;


    // Use this for initialization
    void Start () {

        // Saves the renderer
        bg = image.GetComponent<SpriteRenderer>();

        // Get the size for the image and the camera
        iWidth = bg.bounds.size.x;
        iHeight = bg.bounds.size.y;
        // orthographicSize is half the visible height, so it is doubled to get the full height.
        cHeight = 2f * GetComponent<Camera>().orthographicSize;
        cWidth = cHeight * GetComponent<Camera>().aspect;

        // Place the camera at the left edge of the image, vertically centred
        transform.position = new Vector3((cWidth - iWidth) / 2f, 0f, transform.position.z);
        
        // Initialize the timer
        time = 0f;
        
	}


    // Update is called once per frame
    void Update () {

        // Calculate the total area you can move
        iWidth = bg.bounds.size.x;
        iHeight = bg.bounds.size.y;
        // Room left between the camera's right edge and the image's right edge. It shrinks as the
        // camera moves right, so the swing narrows near the edge. E.g. image 20 wide, camera 10
        // wide, camera x -5: ax = 10 - 0 = 10.
        float ax = (iWidth / 2f) - (transform.position.x + cWidth / 2f);
        float ay = (iHeight / 2f) - (transform.position.y + cHeight / 2f);

        // Calculate movement in x and y directions based on the time and the traveling magnitudes
        float x = (ax/5f) * Mathf.Sin(time * xPeriod);
        float y = (ay/5f) * Mathf.Cos(time * yPeriod);

		// Move the camera
		Vector3 position = transform.position;
		// Lerp clamps t to 1, so a large ease or a long frame jumps straight to the target offset.
		transform.position = Vector3.Lerp(position, new Vector3(position.x + x, position.y + y, position.z), Time.deltaTime * ease);

        // Update the timer
        time += Time.deltaTime;

    }
}
