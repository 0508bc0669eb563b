/*
 * Shrinks this bar's width each frame in proportion to the score manager's multiplier time over
 * its limit, so a full timer shows the bar at its starting width.
 */
using UnityEngine;

public class MultiplierBarBehavior : MonoBehaviour {

    private float initialXScale;

    void Start()
    {
        initialXScale = transform.localScale.x;
    }

    void Update()
    {
        transform.localScale = Scale();
    }

    private float MultiplierPercentage()
    {
        return (ScoreManager.Instance.MultiplierTime / ScoreManager.Instance.MultiplierTimeLimit);
    }

    private Vector3 Scale()
    {
        float x = initialXScale * MultiplierPercentage();
        float y = transform.localScale.y;
        float z = transform.localScale.z;

        return new Vector3(x, y, z);
    }
}
