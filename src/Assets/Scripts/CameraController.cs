/*
 * Moves and rotates the camera rig from one pose to another over a set number of seconds, and
 * zooms an orthographic camera with the scroll wheel. EnableTransition stores the two poses and
 * resets progress. Update calls DoTransition and ZoomCamera every frame, and DoTransition moves
 * the rig only while a transition is active, stopping once progress reaches 1.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    private  Vector3 oldPos;
    private  Vector3 newPos;

    private  Vector3 oldRot;
    private  Vector3 newRot;

    private bool startTransition;

    public float timeForTransition = 5;
    private float time;

    public void EnableTransition(Vector3 oldPos, Vector3 oldRot, Vector3 newPos, Vector3 newRot)
    {
        this.oldPos = oldPos;
        this.oldRot = oldRot;
        this.newPos = newPos;
        this.newRot = newRot;
        startTransition = true;

        time = 0;
    }

    public void DoTransition()
    {
        if (startTransition)
        {
            // time runs from 0 to 1; with timeForTransition at 5, each second adds 0.2, so the
            // move takes five seconds.
            if (time < 1)
            {
                gameObject.transform.position = Vector3.Lerp(oldPos, newPos, time);
                // Euler angles are interpolated component by component and then turned into a
                // rotation.
                gameObject.transform.rotation = Quaternion.Euler(Vector3.Lerp(oldRot, newRot, time));
                time += Time.deltaTime * (1f / timeForTransition);
            }
            else
            {
                startTransition = false;
            }
        }
    }

    public void ZoomCamera()
    {
        Camera camera = GameObject.Find("Camera").GetComponent<Camera>();
        if (camera)
        {
            // Scrolling down shrinks the view size but never below 3; scrolling up grows it but
            // never above 20.
            if (Input.GetAxis("Mouse ScrollWheel") < 0)
            {
                camera.orthographicSize = Mathf.Max(camera.orthographicSize - 1f, 3.0f);
            }

            if (Input.GetAxis("Mouse ScrollWheel") > 0)
            {
                camera.orthographicSize = Mathf.Min(camera.orthographicSize + 1f, 20.0f);
            }
        }
    }

    // Use this for initialization
    public void Start()
    {
        startTransition = false;
        if (timeForTransition < 0)
        {
            timeForTransition = 5;
        }
        time = 0;
    }

    // Update is called once per frame
    public void Update()
    {
        DoTransition();
        ZoomCamera();
    }
}
