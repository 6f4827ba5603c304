/*
 * Any collider entering this trigger loads the InterfaceFail scene.
 */
using UnityEngine;

public class FailFloor : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        GameManager.GetInstance().LoadLevel("InterfaceFail");
    }
}
