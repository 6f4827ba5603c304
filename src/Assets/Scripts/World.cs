/*
 * Owns the three player characters, the camera rig and the coloured blocks, and routes mouse input
 * between them. Blocks register during their Start, after World's Awake has built the list. Each
 * frame a left click picks the active character, and a right or middle click snaps it to another
 * character or unsnaps it. The active character then reads its own movement keys. Switching
 * characters exits the old one, eases the camera to the new one's view and recolours every block.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Decides both which character is active and which axes it moves on.
/// </summary>
public enum CharacterType
{
    RED,
    GREEN,
    BLUE
}

public class World : MonoBehaviour
{
    static World instance;

    /// <summary>
    /// Filled by Block.Start and recoloured in full on every character switch.
    /// </summary>
    private List<Block> blocks;
    
	// Use this for initialization
	public void Awake ()
    {
		if (!instance)
        {
            instance = this;
        }

        blocks = new List<Block>();
	}

    public static World GetInstance()
    {
        return instance;
    }

    public void RegisterBlockInBlockList(Block b)
    {
        blocks.Add(b);
    }

    public void CalculateBlockColors()
    {
        foreach (Block block in blocks)
        {
            // One random value for all three channels gives a grey; Block divides it by 255, so
            // each channel lands between 0 and about 0.118, at half opacity.
            float random = Random.Range(0f, 30f);
            block.GiveColor(random, random, random, 0.5f);
        }
    }

    private Character active;

    public Character red;
    public Character green;
    public Character blue;

    public CameraController cameraController;

    // Use this for initialization
    public void Start()
    {
        SwitchToPlayerFromType(CharacterType.RED);
    }

    // Update is called once per frame
    public void Update()
    {
        SelectCharacterViaClick();
        SnapCharacters();

        if (active)
        {
            active.UpdateCharacter();
        }
    }

    public void SelectCharacterViaClick()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // The inverted mask makes the click ray hit every layer except layer 8.
            int mask = 1 << 8;
            mask = ~mask;
            if (Physics.Raycast(ray.origin, ray.direction, out hit, 100f, mask))
            {
                // Selection goes by the mesh object's name, not by the Character component.
                GameObject hitResult = hit.collider.gameObject;

                if (hitResult.name == "RedMesh")
                {
                    SwitchToPlayerFromType(CharacterType.RED);
                }

                if (hitResult.name == "GreenMesh")
                {
                    SwitchToPlayerFromType(CharacterType.GREEN);
                }

                if (hitResult.name == "BlueMesh")
                {
                    SwitchToPlayerFromType(CharacterType.BLUE);
                }
            }
        }
    }

    public void SnapCharacters()
    {
        if (Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(2))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            int mask = 1 << 8;
            mask = ~mask;

            if (Physics.Raycast(ray.origin, ray.direction, out hit, 100f, mask))
            {
                GameObject hitResult = hit.collider.gameObject;

                if (hitResult.name == "RedMesh" && active.type != CharacterType.RED)
                {
                    // The Character component is on the hit mesh's parent; clicking the active
                    // character's own mesh does nothing.
                    active.SnapUnsnap(hitResult.transform.parent.gameObject.GetComponent<Character>());
                }

                if (hitResult.name == "GreenMesh"  && active.type != CharacterType.GREEN)
                {
                    active.SnapUnsnap(hitResult.transform.parent.gameObject.GetComponent<Character>());
                }

                if (hitResult.name == "BlueMesh" && active.type != CharacterType.BLUE)
                {
                    active.SnapUnsnap(hitResult.transform.parent.gameObject.GetComponent<Character>());
                }
            }
        }
    }

    public void SwitchToPlayerFromType(CharacterType character)
    {
        Vector3 oldCameraPosition = new Vector3(0, 0, 0);
        Vector3 oldCameraRotation = new Vector3(0, 0, 0);

        // On the first call, from Start, nothing is active yet, so the camera eases in from the
        // origin with zero rotation.
        if (active)
        {
            active.ExitCharacter();
            
            if (cameraController)
            {
                oldCameraPosition = cameraController.transform.position;
                oldCameraRotation = cameraController.transform.rotation.eulerAngles;
            }
        }

        switch (character)
        {
            case CharacterType.RED:
                {
                    active = red;
                }
                break;
            case CharacterType.GREEN:
                {
                    active = green;
                }
                break;
            case CharacterType.BLUE:
                {
                    active = blue;
                }
                break;
        }

        Vector3 newPosition = active.GetCharacterPosition();
        Vector3 newCameraPosition = newPosition;

        Vector3 newCameraRotation = new Vector3(0, 0, 0);

        // RED keeps the default view, GREEN's camera is yawed 90 degrees, and BLUE's is pitched 90
        // degrees to look down, matching the axes each character moves on.
        switch (active.type)
        {
            case CharacterType.RED:
                newCameraRotation = new Vector3(0, 0, 0);
                break;
            case CharacterType.GREEN:
                newCameraRotation = new Vector3(0, 90, 0);
                break;
            case CharacterType.BLUE:
                newCameraRotation = new Vector3(90, 0, 0);
                break;
        }

        cameraController.EnableTransition(oldCameraPosition, oldCameraRotation, newCameraPosition, newCameraRotation);

        // StartCharacter runs after the transition is armed and reparents the camera rig to the
        // new character.
        active.StartCharacter();

        CalculateBlockColors();
    }
}
