/*
 * Spins a power-up slowly in place. When a bullet hits it, it sets the ship's PowerActive and
 * QuickTurn flags, plays the ding clip once and destroys itself.
 */
using UnityEngine;

public class TurningPowerUp : MonoBehaviour
{
    AudioSource Dings;

    public GameObject Thruster;

    void Start ()
    {
        Dings = GameObject.Find("DingSound").GetComponent<AudioSource>();
        Thruster = GameObject.Find("BigThrust");
    }
	
	void Update ()
    {
        // Turns at 45 degrees per second about the z axis.
        transform.Rotate(new Vector3(0, 0, 45) * Time.deltaTime);
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Bullet")
        {
            GameObject.Find("Ship").GetComponent<ShipTurn>().PowerActive = true;

            Dings.PlayOneShot(Dings.clip);

            // GetComponentInChildren also searches the Ship object itself, not only its children.
            GameObject.Find("Ship").GetComponentInChildren<ShipTurn>().QuickTurn = true;

            Destroy(gameObject);
        }
    }
}
