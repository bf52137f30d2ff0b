using UnityEngine;

/// <summary>
/// The ship's script, with what the rocks and the turning power-up use: where the ship is, its
/// health, its hit and shield sounds and the power-up's flags.
/// </summary>
public class ShipTurn : MonoBehaviour
{
    public int Health = 100;

    public AudioSource HitSound;
    public AudioSource ShieldSound;

    public bool PowerActive;
    public bool QuickTurn;

    public Vector3 ShipPosition
    {
        get { return transform.position; }
    }

    public void PlayHitSounds()
    {
        HitSound.PlayOneShot(HitSound.clip);
    }

    public void PlayShieldSounds()
    {
        ShieldSound.PlayOneShot(ShieldSound.clip);
    }
}
