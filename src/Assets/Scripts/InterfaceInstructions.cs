using UnityEngine;

public class InterfaceInstructions : MonoBehaviour
{
    // Update is called once per frame
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            // Return on the instructions screen always starts from Level1.
            GameManager.GetInstance().LoadLevel("Level1");
        }
    }
}
