/*
 * Registers each block with the World singleton when it starts, and gives the block a new
 * transparent material whose colour World supplies.
 */
using UnityEngine;

public class Block : MonoBehaviour
{
    private Color color;

    // Use this for initialization
    public void Start()
    {
        World.GetInstance().RegisterBlockInBlockList(this);
    }

    public void GiveColor(float r, float g, float b, float alpha)
    {
        MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
        if (meshRenderer)
        {
            Material newMaterial = new Material(Shader.Find("Transparent/Diffuse"));
            // r, g and b arrive on a 0–255 scale and are divided down, while alpha is used as
            // given, so a channel value of 30 becomes about 0.118.
            newMaterial.color = new Color(r / 255.0f, g / 255.0f, b / 255.0f, alpha);
            meshRenderer.material = newMaterial;
        }
    }
}
