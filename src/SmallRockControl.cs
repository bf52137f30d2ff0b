/*
 * Moves a rock toward the ship's tracked position while spinning it, then handles its trigger
 * hits. Striking the player costs 30 health and plays hit sounds. Striking the shield uses up the
 * barrier. Striking a bullet leaves a two-second explosion. In each of these cases the rock is
 * destroyed.
 */
using UnityEngine;

public class SmallRockControl : MonoBehaviour
{
    public Rigidbody Debris;
    public GameObject Explode;
    public GameObject ShipExplode;
    public int SpawnPowerUpChance;
    public GameObject TurnPowerUp;
    public float Speed = 10f;

    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the rock closes Speed
        // units per second (10 by default) and MoveTowards never overshoots the target.
        transform.position = Vector3.MoveTowards(transform.position, GameObject.Find("Ship").GetComponent<ShipTurn>().ShipPosition, Speed * Time.deltaTime);
        // Spins at 100 degrees per second about each axis.
        transform.Rotate(new Vector3(1,1,1) * Time.deltaTime * 100);
    }

    void Start ()
    {
        // These scene lookups replace anything set in the Inspector; both objects serve as
        // templates for Instantiate.
        Explode = GameObject.Find("SmallExplosion");
        ShipExplode = GameObject.Find("ShipHit");
    }
    
    void OnTriggerEnter (Collider col)
    {
        if(col.gameObject.tag == "Player")
        {
            // The ship-hit effect always appears at this fixed point, not at the rock.
            Instantiate(ShipExplode, new Vector3(640, 400, -592), transform.rotation);
            // Destroy takes effect at the end of the frame, so the sound and health lines below
            // still run.
            Destroy(gameObject);

            GameObject.Find("Ship").GetComponent<ShipTurn>().PlayHitSounds();
            GameObject.Find("Ship").GetComponent<ShipTurn>().Health -= 30;
        }

        // These are separate if blocks rather than else-if, so each tag is tested independently.
        if (col.gameObject.tag == "Shield")
        {
            GameObject.Find("Ship").GetComponent<ShipTurn>().PlayShieldSounds();
            // Switching off the barrier's collider and renderer means the shield absorbs only this
            // one hit.
            GameObject.Find("Barrier").GetComponent<SphereCollider>().enabled = false;
            GameObject.Find("Barrier").GetComponent<MeshRenderer>().enabled = false;
            Destroy(gameObject);
        }

        if (col.gameObject.tag == "Bullet")
        {
            // Integer Random.Range excludes its upper bound, so x and y are offset by 0 to 6, and
            // z is fixed at -592.
            GameObject KaBoom = (GameObject)Instantiate(Explode, new Vector3(transform.position.x + Random.Range(0, 7), transform.position.y + Random.Range(0, 7), -592), transform.rotation);
            Destroy(KaBoom, 2f);
            Destroy(gameObject);
        }
    }
}
