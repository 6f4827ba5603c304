using UnityEngine;

public class InterfaceWin : MonoBehaviour
{
    // Update is called once per frame
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            // Return on the win screen goes back to the start screen.
            GameManager.GetInstance().LoadLevel("InterfaceStart");
        }
    }
}
