/*
 * Ends a level once all three characters stand inside the ring. Each frame it looks them up by
 * object name. When every distance to the ring's centre is strictly under winRadius, it asks
 * GameManager for the next level.
 */
using UnityEngine;

public class Ring : MonoBehaviour
{
    public float winRadius = 2.0f;

    public void CheckIfAllCharactersFinished()
    {
        Character red = GameObject.Find("RedCharacter").GetComponent<Character>();
        Character green = GameObject.Find("GreenCharacter").GetComponent<Character>();
        Character blue = GameObject.Find("BlueCharacter").GetComponent<Character>();

        if (red && green && blue)
        {

            float distRed = Vector3.Distance(red.transform.position, transform.position);
            float distGreen = Vector3.Distance(green.transform.position, transform.position);
            float distBlue = Vector3.Distance(blue.transform.position, transform.position);

            // With winRadius at 2, a character exactly 2 units away does not count.
            if (distRed < winRadius && distGreen < winRadius && distBlue < winRadius)
            {
                GameManager.GetInstance().LoadNextLevel();
            }
        }
    }

    // Update is called once per frame
    public void Update()
    {
        CheckIfAllCharactersFinished();
    }
}
