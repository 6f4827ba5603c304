/*
 * Counts colliders inside the trigger and reports the switch as down while at least
 * neededForPlatformExecution of them are inside.
 */
using UnityEngine;

public class Switch : MonoBehaviour
{
    public int neededForPlatformExecution = 1;

    private int numberOfCharactersOnSwitch;

    private bool isDown;

    public bool IsSwitchDown()
    {
        return isDown;
    }

    // Use this for initialization
    public void Start()
    {
        numberOfCharactersOnSwitch = 0;
        isDown = false;
    }

    public void OnTriggerEnter()
    {
        numberOfCharactersOnSwitch++;
        // With 2 needed, one entry gives a count of 1 and the switch stays up; a second entry
        // makes it down, and one leaving raises it again.
        if (numberOfCharactersOnSwitch >= neededForPlatformExecution)
        {
            isDown = true;
        }
    }

    public void OnTriggerExit()
    {
        numberOfCharactersOnSwitch--;

        if (numberOfCharactersOnSwitch < neededForPlatformExecution)
        {
            isDown = false;
        }
    }
}
