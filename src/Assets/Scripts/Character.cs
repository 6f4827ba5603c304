/*
 * Drives one of three coloured player bodies with forces, and lets it be tied to the other
 * characters with spring joints. World calls StartCharacter when this character becomes active,
 * UpdateCharacter every frame while it stays active, and ExitCharacter when another character is
 * chosen. Each character type moves on different axes. Each snapped partner doubles the push
 * force, and unsnapping or leaving halves it again.
 */
using System.Collections.Generic;
using UnityEngine;

public class Character : MonoBehaviour
{
    private Rigidbody rigidbody;

    /// <summary>
    /// Characters currently joined to this one by a spring joint on this object, with one entry per
    /// joint added in SnapUnsnap.
    /// </summary>
    private List<Character> snappedTo;

    public CharacterType type = CharacterType.RED;

    public float forceMultiplier = 20.0f;
    public float jumpMultiplier = 30.0f;

    void Awake()
    {
        rigidbody = GetComponent<Rigidbody>();
        snappedTo = new List<Character>();
    }
   
    /// <summary>
    /// Force is added only while speed on that axis is under 3, which caps how far held input keeps
    /// accelerating the body. RED moves on x only and BLUE moves on x and z. GREEN turns left and
    /// right into +z and -z. Up and down move only BLUE.
    /// </summary>
    public void Move()
    {
        if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W))
        {
            if (type == CharacterType.BLUE)
            {
                if (Mathf.Abs(rigidbody.velocity.z) < 3)
                {
                    rigidbody.AddForce(new Vector3(0, 0, 1) * forceMultiplier);
                }
            }
        }

        if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S))
        {
            if (type == CharacterType.BLUE)
            {
                if (Mathf.Abs(rigidbody.velocity.z) < 3)
                {
                    rigidbody.AddForce(new Vector3(0, 0, -1) * forceMultiplier);
                }
            }
        }

        if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
        {
            if (type == CharacterType.RED || type == CharacterType.BLUE)
            {
                if (Mathf.Abs(rigidbody.velocity.x) < 3)
                {
                    rigidbody.AddForce(new Vector3(-1, 0, 0) * forceMultiplier);
                }
            }

            // This matches the 90-degree yaw that World gives GREEN's camera.
            if (type == CharacterType.GREEN)
            {
                if (Mathf.Abs(rigidbody.velocity.z) < 3)
                {
                    rigidbody.AddForce(new Vector3(0, 0, 1) * forceMultiplier);
                }
            }
        }

        if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
        {
            if (type == CharacterType.RED || type == CharacterType.BLUE)
            {
                if (Mathf.Abs(rigidbody.velocity.x) < 3)
                {
                    rigidbody.AddForce(new Vector3(1, 0, 0) * forceMultiplier);
                }
            }

            if (type == CharacterType.GREEN)
            {
                if (Mathf.Abs(rigidbody.velocity.z) < 3)
                {
                    rigidbody.AddForce(new Vector3(0, 0, -1) * forceMultiplier);
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            // The ray starts 0.1 above the pivot and reaches 0.2 down, so a jump needs ground
            // within 0.1 below the pivot; with the default values the upward force is 20 × 30 =
            // 600.
            Vector3 pos = rigidbody.transform.position;
            pos.y = pos.y + 0.1f;
            if (Physics.Raycast(pos, Vector3.down, 0.2f))
            {
                rigidbody.AddForce(new Vector3(0, 1, 0) * forceMultiplier * jumpMultiplier);
            }
        }
    }

    public void StartCharacter()
    {
        GameObject cameraController = GameObject.Find("CameraController");
        if (cameraController)
        {
            // Parenting the camera rig to this character makes the rig move with the character
            // from then on.
            cameraController.gameObject.transform.parent = gameObject.transform;
        }

        GameObject sign = GameObject.Find("Sign");
        if (sign)
        {
            // The shared sign is moved onto the active character's mesh, at a height that differs
            // for each type.
            switch (type)
            {
                case CharacterType.RED:
                    GameObject meshRed = GameObject.Find("RedMesh");
                    if (meshRed)
                    {
                        sign.gameObject.transform.parent = meshRed.transform;
                        sign.gameObject.transform.localPosition = new Vector3(0f, 3f, 0f);
                    }
                    break;

                case CharacterType.GREEN:
                    GameObject meshGreen = GameObject.Find("GreenMesh");
                    if (meshGreen)
                    {
                        sign.gameObject.transform.parent = meshGreen.transform;
                        sign.gameObject.transform.localPosition = new Vector3(0f, 4f, 0f);
                    }
                    break;

                case CharacterType.BLUE:
                    GameObject meshBlue = GameObject.Find("BlueMesh");
                    if (meshBlue)
                    {
                        sign.gameObject.transform.parent = meshBlue.transform;
                        sign.gameObject.transform.localPosition = new Vector3(0f, 2f, 0f);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Removes every spring joint on this object and halves the force once per snapped partner,
    /// undoing the doubling done by SnapUnsnap; for example, 80 with two partners returns to 20.
    /// </summary>
    public void ExitCharacter()
    {
        SpringJoint[] springJoints = gameObject.GetComponents<SpringJoint>();

        foreach (SpringJoint springJoint in springJoints)
        {
            Destroy(springJoint);
        }

        foreach (Character character in snappedTo)
        {
            forceMultiplier /= 2f;
        }
        snappedTo.Clear();
    }

    public void UpdateCharacter()
    {
        Move();
    }

    public Vector3 GetCharacterPosition()
    {
        return gameObject.transform.position;
    }

    public Quaternion GetCharacterRotation()
    {
        return gameObject.transform.rotation;
    }

    public float GetForceMultiplier()
    {
        return forceMultiplier;
    }

    public void SetForceMultiplier(float forceMultiplier)
    {
        this.forceMultiplier = forceMultiplier;
    }

    /// <summary>
    /// Toggles a link to another character, matched by object name. An existing link is removed;
    /// otherwise a new link is made only if the other character is closer than 2 units. A null or
    /// destroyed argument does nothing.
    /// </summary>
    public void SnapUnsnap(Character characterToSnapOrUnsnap)
    {
        if (characterToSnapOrUnsnap)
        {
            foreach (Character character in snappedTo)
            {
                if (character.name == characterToSnapOrUnsnap.name)
                {
                    snappedTo.Remove(character);
                    forceMultiplier /= 2f;
                    SpringJoint[] springJoints = gameObject.GetComponents<SpringJoint>();

                    foreach (SpringJoint springJoint in springJoints)
                    {
                        // Only the first joint whose connected body has that name is destroyed.
                        if (springJoint.connectedBody.name == characterToSnapOrUnsnap.name)
                        {
                            Destroy(springJoint);
                            break;
                        }
                    }

                    // Returning straight after Remove ends the enumeration, so the modified list
                    // is never iterated again.
                    return;
                }
            }

            if (Vector3.Distance(transform.position, characterToSnapOrUnsnap.transform.position) < 2)
            {
                snappedTo.Add(characterToSnapOrUnsnap);
                SpringJoint securityrope = gameObject.AddComponent<SpringJoint>();
                securityrope.connectedBody = characterToSnapOrUnsnap.gameObject.GetComponent<Rigidbody>();
                // The joint holds the pair 0.1 to 0.2 apart with spring strength 10, and the force
                // doubles, for example from 20 to 40 for one partner.
                securityrope.minDistance = 0.1f;
                securityrope.maxDistance = 0.2f;
                securityrope.spring = 10.0f;
                forceMultiplier *= 2f;
            }
        }

    }
}
