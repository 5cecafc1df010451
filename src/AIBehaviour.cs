using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Opponent (tagged "Target"): rolls its child ball at the nearest other fighter and throws it once
/// it has grown past 0.4. Knocked back, it drifts until it touches the Arena; below y -4 it is out.
/// </summary>
public class AIBehaviour : MonoBehaviour
{
    public int killnumber;
    public float Speed;
    public GameObject newball;
    public bool StopMoving;
    public GameObject WhoShootedMe;
    Rigidbody rb;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        GameObject target = Nearest();
        if (StopMoving || target == null)
        {
            return;
        }
        Vector3 to = target.transform.position - transform.position;
        to.y = 0;
        transform.rotation = Quaternion.LookRotation(to);
        // Rolls up to 5 away, then only aims.
        float speed = to.magnitude > 5 ? Speed : 0;
        rb.velocity = new Vector3(to.normalized.x * speed, rb.velocity.y, to.normalized.z * speed);
        Transform ball = transform.Find("Sphere");
        if (ball.localScale.z > 0.4f)
        {
            // Thrown as OurPlayerMovement throws on release.
            ball.DOKill();
            ball.parent = null;
            ball.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            ball.GetComponent<SnowBallBehaviour>().ShotAngle = transform.forward;
            ball.GetComponent<Rigidbody>().AddForce(transform.forward * 800);
            Instantiate(newball, transform);
        }
    }

    // The nearest of the other Targets and the player.
    GameObject Nearest()
    {
        List<GameObject> fighters = new List<GameObject>(GameObject.FindGameObjectsWithTag("Target"));
        OurPlayerMovement player = FindObjectOfType<OurPlayerMovement>();
        if (player)
        {
            fighters.Add(player.gameObject);
        }
        GameObject nearest = null;
        foreach (GameObject f in fighters)
        {
            if (f != gameObject && (nearest == null || Vector3.Distance(f.transform.position, transform.position) < Vector3.Distance(nearest.transform.position, transform.position)))
            {
                nearest = f;
            }
        }
        return nearest;
    }

    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Arena")
        {
            StopMoving = false;
        }
    }

    void Update()
    {
        // Out below y -4: counted, the last thrower credited, and hidden.
        if (transform.position.y < -4)
        {
            KGlobal.KillsNumber++;
            if (WhoShootedMe != null && WhoShootedMe.GetComponent<OurPlayerMovement>())
            {
                WhoShootedMe.GetComponent<OurPlayerMovement>().Scale();
            }
            else if (WhoShootedMe != null)
            {
                WhoShootedMe.GetComponent<AIBehaviour>().killnumber++;
            }
            gameObject.SetActive(false);
        }
    }
}
