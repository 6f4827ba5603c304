/*
 * Raises the platform toward maxY while its linked switch is down and lowers it toward minY
 * otherwise, keeping x and z unchanged.
 */
using UnityEngine;

public class SwitchPlatform : MonoBehaviour
{
    public Switch platformSwitch;

    public float minY = 0.1f;
    public float maxY = 4.4f;
    private float y;

    // Use this for initialization
    public void Start()
    {
        y = minY;
    }

    // Update is called once per frame
    void Update()
    {
        if (platformSwitch)
        {
            if (platformSwitch.IsSwitchDown())
            {
                // y moves 10 units per second and the bound is checked before each step, so y can
                // pass the bound by one frame's step; going from 0.1 to 4.4 takes about 0.43
                // seconds.
                if (y < maxY)
                {
                    y += Time.deltaTime * 10f;
                }

                Vector3 newPosition = gameObject.transform.position;
                newPosition.y = y;
                gameObject.transform.position = newPosition;
            }
            else
            {
                if (y > minY)
                {
                    y -= Time.deltaTime * 10f;
                }

                Vector3 newPosition = gameObject.transform.position;
                newPosition.y = y;
                gameObject.transform.position = newPosition;
            }
        }
    }
}
