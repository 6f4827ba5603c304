using UnityEngine;

public class InterfaceStart : MonoBehaviour
{
    // Update is called once per frame
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            // Return on the start screen opens the instructions screen.
            GameManager.GetInstance().LoadLevel("InterfaceInstructions");
        }
    }
}
