using System.Collections;
using UnityEngine;
using UnityEngine.AI;
using DG.Tweening;

/// <summary>
/// Opponent of the grab match: walks at the nearest other fighter, grabs and throws by the player's
/// rules, walks again once it lands on the arena, and is out below y -4.
/// </summary>
public class EnemyBehaviour : MonoBehaviour
{
    public bool HaveSomethingInTheHand;
    public bool Walk = true;
    // Thrown and not yet back on the arena.
    public bool isjump;
    public GameObject WhoShootedMe;
    public bool IsInHand;
    GameObject carried;
    NavMeshAgent agent;
    Animator MyAnim;

    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        MyAnim = transform.Find("Chr_v001").GetComponent<Animator>();
    }

    public void PickedUpAnimationTrigger()
    {
        StartCoroutine("PickedUpAnim");
    }

    // State 8 for one real-time second, then 9, as the player's.
    IEnumerator PickedUpAnim()
    {
        MyAnim.SetInteger("CurrentStat", 8);
        yield return new WaitForSecondsRealtime(1);
        MyAnim.SetInteger("CurrentStat", 9);
    }

    // Walk and hand of the player or of an enemy; a fighter that does not walk is carried or flying.
    static (bool walk, bool hand) State(GameObject go)
    {
        EnemyBehaviour enemy = go.GetComponent<EnemyBehaviour>();
        PDPlayerMovement player = go.GetComponent<PDPlayerMovement>();
        return enemy != null ? (enemy.Walk, enemy.HaveSomethingInTheHand) : (player.Walk, player.HaveSomethingInTheHand);
    }

    GameObject Nearest()
    {
        GameObject nearest = null;
        float best = float.MaxValue;
        foreach (string tag in new[] { "Target", "Player" })
        {
            foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag))
            {
                float d = Vector3.Distance(go.transform.position, transform.position);
                if (go != gameObject && State(go).walk && d < best)
                {
                    best = d;
                    nearest = go;
                }
            }
        }
        return nearest;
    }

    void OnCollisionEnter(Collision col)
    {
        // 1 to 3 on every touch; a grab needs more than 1.
        int roll = Random.Range(1, 4);
        GameObject other = col.gameObject;
        if (other.tag == "Arena" && isjump)
        {
            // Landed: the arena stops its slide, and it walks again.
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            isjump = false;
            IsInHand = false;
            Walk = true;
            agent.enabled = true;
        }
        else
        if ((other.tag == "Target" || other.tag == "Player") && Walk && roll > 1 && !HaveSomethingInTheHand && !State(other).hand)
        {
            Grab(other);
        }
    }

    void Grab(GameObject other)
    {
        // The grabbed one stops walking; its physics and collider stay off until it is thrown.
        EnemyBehaviour enemy = other.GetComponent<EnemyBehaviour>();
        if (enemy != null)
        {
            enemy.Walk = false;
            enemy.isjump = true;
            enemy.IsInHand = true;
            enemy.WhoShootedMe = gameObject;
            other.GetComponent<NavMeshAgent>().enabled = false;
            enemy.PickedUpAnimationTrigger();
        }
        else
        {
            other.GetComponent<PDPlayerMovement>().Walk = false;
            other.GetComponent<PDPlayerMovement>().PickedUpAnimationTrigger();
        }
        other.GetComponent<Rigidbody>().isKinematic = true;
        other.GetComponent<BoxCollider>().enabled = false;
        other.transform.parent = transform;
        other.transform.DOLocalMove(new Vector3(0.015f, 2.2f, 0), 0.8f);
        other.transform.DOLocalRotate(new Vector3(0, 180, 0), 0.5f);
        carried = other;
        HaveSomethingInTheHand = true;
        StartCoroutine("CarryAndThrow");
    }

    // Lifts for a second, carries for a second, then throws where it walks, with the player's forces.
    IEnumerator CarryAndThrow()
    {
        MyAnim.SetInteger("CurrentStat", 5);
        yield return new WaitForSecondsRealtime(1);
        MyAnim.SetInteger("CurrentStat", 6);
        yield return new WaitForSecondsRealtime(1);
        MyAnim.SetInteger("CurrentStat", 7);
        carried.transform.DOKill();
        carried.transform.parent = null;
        Rigidbody body = carried.GetComponent<Rigidbody>();
        body.isKinematic = false;
        body.AddForce(transform.forward * 250 + Vector3.up * 350);
        yield return new WaitForSecondsRealtime(0.2f);
        carried.GetComponent<BoxCollider>().enabled = true;
        yield return new WaitForSecondsRealtime(1f);
        HaveSomethingInTheHand = false;
    }

    void Update()
    {
        if (Walk)
        {
            GameObject target = Nearest();
            if (target != null)
            {
                agent.SetDestination(target.transform.position);
            }
            if (!HaveSomethingInTheHand)
            {
                MyAnim.SetInteger("CurrentStat", agent.velocity.magnitude < 0.2f ? 1 : 2);
            }
        }

        // Out: counted once, as it is hidden; the player grows when it threw this one.
        if (transform.position.y < -4)
        {
            PDGlobal.KillsNumber++;
            if (WhoShootedMe != null && WhoShootedMe.GetComponent<PDPlayerMovement>() != null)
            {
                WhoShootedMe.GetComponent<PDPlayerMovement>().Scale();
            }
            gameObject.SetActive(false);
        }
    }
}
