/*
 * Scrolls a background left by the frame's share of Statics.TravelMoveSpeed, scaled by
 * LocalMoveSpeed, and wraps it once its first child slides back to the starting x.
 */
using UnityEngine;

public class MoveableBackground : MonoBehaviour {
    public float LocalMoveSpeed = 1;
    public float XOffset;
    private Vector3 startPosition;
    private Transform childBackground;

    // Use this for initialization
    void Start () {
        startPosition = transform.position;
        childBackground = transform.GetChild(0);
	}

    // Update is called once per frame
    void Update () {
        var distancePerFrame = Time.deltaTime * Statics.TravelMoveSpeed * LocalMoveSpeed;

        // A zero speed leaves the background exactly where it is.
        if(distancePerFrame > 0)
        {
            var newXPosition = transform.position.x - distancePerFrame;

            // Once the child has reached the start x, the parent jumps to the child's current x
            // instead of moving by the frame distance, which restarts the loop.
            if(childBackground.position.x <= startPosition.x)
            {
                newXPosition = childBackground.position.x;
            }
            transform.position = new Vector3(newXPosition, transform.position.y, transform.position.z);
        }
    }
}
