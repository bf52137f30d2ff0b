/*
 * Tints the first material of the thruster mesh every frame from the saved 0-255 RGB values. Each
 * value is divided by 255 to reach Unity's 0-1 range, so 128 gives about 0.5.
 */
using UnityEngine;

public class ThrusterColourChanger : MonoBehaviour
{
    public MeshRenderer ThrustColour;

    public Material[] Colours;
    
    void Awake ()
    {
        // Replaces any Inspector value, and picks this object's own renderer if it has one.
        ThrustColour = GetComponentInChildren<MeshRenderer>();
    }

    void Update ()
    {
        ThrustColour.materials[0].color = new Color((SaveManager.Instance.state.ShipThrusterColourR / 255f), (SaveManager.Instance.state.ShipThrusterColourG / 255f), (SaveManager.Instance.state.ShipThrusterColourB / 255f), 255f);
    }
}
