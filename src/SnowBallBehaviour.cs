using UnityEngine;
using DG.Tweening;

/// <summary>
/// Snowball: grows while carried and knows its carrier; once thrown it knocks a fighter it hits
/// back along ShotAngle, and goes away after a hit or a fall.
/// </summary>
public class SnowBallBehaviour : MonoBehaviour
{
    public Vector3 ShotAngle;
    public GameObject Carrier;

    void Awake()
    {
        // A copy is named "...(Clone)", but the carrier finds its ball by transform.Find("Sphere").
        gameObject.name = "Sphere";
        Carrier = transform.parent.gameObject;
        // The throw's DOKill stops the growth.
        transform.DOScale(1, 5);
    }

    void FixedUpdate()
    {
        // A carried ball collides with nothing.
        GetComponent<BoxCollider>().enabled = transform.parent == null;
    }

    void Update()
    {
        if (transform.parent == null && transform.position.y < -4)
        {
            Destroy(gameObject);
        }
    }

    void OnCollisionEnter(Collision col)
    {
        // The Arena and its own carrier do not count.
        GameObject hit = col.transform.root.gameObject;
        if (hit == Carrier || hit.tag == "Arena")
        {
            return;
        }
        OurPlayerMovement player = hit.GetComponent<OurPlayerMovement>();
        AIBehaviour ai = hit.GetComponent<AIBehaviour>();
        if (player)
        {
            player.StopMoving = true;
            player.WhoShootedMe = Carrier;
        }
        if (ai)
        {
            ai.StopMoving = true;
            ai.WhoShootedMe = Carrier;
        }
        if (player || ai)
        {
            // A bigger ball knocks farther; the fighter drifts until it lands on the Arena again.
            hit.GetComponent<Rigidbody>().velocity = (ShotAngle * 10 + Vector3.up * 5) * transform.localScale.z;
        }
        Destroy(gameObject);
    }
}
