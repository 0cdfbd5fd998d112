/*
 * Frames two players with an orthographic camera. Each frame it sizes the view from their
 * separation, eases toward their horizontal midpoint, then clamps the view to the game manager's
 * bounds.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    public Transform Player1;
    public Transform Player2;

    public float speed = 1.0F;
    private float startTime;
    private float journeyLength;
    private Vector3 newCameraPosition;
    private Camera cam;

    public GM gameManager;

    public float mincutoff;
    public float maxcutoff;
    public float sizeOffset;
    public float maxSize;

    void Start()
    {
        startTime = Time.time;
        cam = GetComponent<Camera>();
    }

    void Update()
    {
        float distance = Vector3.Distance(Player1.position, Player2.position);
        float xCenter = (Player1.position.x + Player2.position.x) / 2;

        // The size follows distance only inside the cutoff range; outside it the previous size
        // stays. For example, distance 10 with sizeOffset 0.5 gives size 5.
        if (distance >= mincutoff && distance <= maxcutoff)
        {
            cam.orthographicSize = distance * sizeOffset;
        }

        if(cam.orthographicSize > maxSize)
        {
            cam.orthographicSize = maxSize;
        }

        // Orthographic size is half the view height, so width comes from height times aspect.
        float height = 2f * cam.orthographicSize;
        float width = height * cam.aspect;

        // Calculations to move the camera around
        newCameraPosition = new Vector3(xCenter, transform.position.y, transform.position.z);

        // Each frame the camera covers a fraction of the remaining gap, so it eases in rather than
        // snapping.
        transform.position = Vector3.Lerp(transform.position, newCameraPosition, speed * Time.deltaTime);

        // Calculations to keep camera within bounds
        float left = cam.ViewportToWorldPoint(new Vector3(0,0,0)).x;
        float right = cam.ViewportToWorldPoint(new Vector3(1,0,0)).x;
        float boundarybuffer = 1;

        // If an edge passes its bound by more than the one-unit buffer, the camera is recentred so
        // that edge sits exactly on the buffered bound.
        if (left <= gameManager.leftBounds - boundarybuffer)
        {
            xCenter = (gameManager.leftBounds - boundarybuffer) + (width / 2);
            transform.position = new Vector3(xCenter, transform.position.y, transform.position.z);
        }

        if(right >= gameManager.rightBounds + boundarybuffer)
        {
            xCenter = (gameManager.rightBounds + boundarybuffer) - (width / 2);
            transform.position = new Vector3(xCenter, transform.position.y, transform.position.z);
        }

        // The bottom of the view is pinned to bottomBounds whatever the players do.
        transform.position = new Vector3(transform.position.x, gameManager.bottomBounds + (height / 2), transform.position.z);
    }
}
