using UnityEngine;

public class InterfaceFail : MonoBehaviour
{
    // Update is called once per frame
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            // Return after failing goes back to the instructions screen, not straight into a
            // level.
            GameManager.GetInstance().LoadLevel("InterfaceInstructions");
        }
    }
}
