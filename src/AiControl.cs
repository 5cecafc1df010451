/*
 * Drives an AI snake whose head is child 0, which carries both the NavMeshAgent and the Rigidbody.
 * Once GWBGlobal.gameStart is set, Update picks a state each frame: wander while scanning for
 * objects tagged "Tail", chase the chosen target, or return to a base after three pickups. The
 * agent only plans the route. FixedUpdate moves the head's Rigidbody by the agent's velocity and
 * feeds the result back as nextPosition, then each entry in BodyParts trails the one before it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

public class AiControl : MonoBehaviour
{
    //蛇移动速度
    public float SpeedOfBigCube;
    //默认身体部位
    public int beginsize;
    //身体模型
    public GameObject ChildPrefabs;
    /// <summary>
    /// Ordered from head to tail: index 0 sets the height every other part is flattened to, and
    /// each later part follows the entry just before it.
    /// </summary>
    public List<Transform> BodyParts = new List<Transform>();
    /// <summary>
    /// Divisor in Move's follow factor, so it must stay nonzero; smaller values make parts catch up
    /// faster.
    /// </summary>
    public float minDistance = 0.25f;
    //蛇整体移动速度
    public float speed = 1;
    //旋转速度
    public float rotationspeed = 50;
    private float dis;
    private Transform CurBodyPart;
    private Transform PrevBodyPart;
    //返回基地
    public bool BackToBase = false;
    //旋转速度
    public float RotationSpeed;
    //游荡半径
    public float wanderRadius;
    public float wanderSpeed = 20;
    //随机游荡位置
    private Vector3 wanderPoint;
    //NavMeshAgent属性
    private NavMeshAgent agent;
    //刚体
    private Rigidbody rb;
    //是否追踪目标
    public bool tracking = false;
    //追踪目标位置
    public Vector3 trackedPoint;
    //指甲购买数量
    public int nailPurchased = 0;
    //目标
    public GameObject Target;
    //敌人计数器
    public int enemyCounter;
    //玩家所属基地（团队模式专属）
    public GameObject TeamBase;

    // Start is called before the first frame update
    void Start()
    {
        // Both components come from the first child, so the head must be child 0 and carry both of
        // them.
        agent = transform.GetChild(0).GetComponent<NavMeshAgent>();
        rb = transform.GetChild(0).GetComponent<Rigidbody>();
        //位置初始化
        wanderPoint = RandomWanderPoint();
        // With these updates off, the agent only plans; FixedUpdate applies its movement through
        // the Rigidbody.
        agent.updatePosition = false;
        agent.updateRotation = false;     
    }
    void FixedUpdate()
    {
        Move();
        // Steps the head by one fixed tick of the agent's velocity, then tells the agent where the
        // body really is so its next step starts from there.
        rb.MovePosition(agent.transform.position + agent.velocity * Time.fixedDeltaTime); // use fixed delta time
        agent.nextPosition = rb.position;

    }
    // Update is called once per frame
    void Update()
    {
        if (GWBGlobal.gameStart)
        {
            if (!BackToBase)
            {
                if (tracking)
                    GoToNail();
                else
                {
                    Wander();
                    agent.speed = wanderSpeed;
                    SearchTail();
                }
            
                // Also runs while chasing: whenever the agent is slower than 1 unit per second,
                // for example when stuck or just starting, a fresh wander point is drawn.
                if (agent.velocity.magnitude < 1f)
                {

                    wanderPoint = RandomWanderPoint();

                }
            }
            else if (BackToBase == true)
            {
                BackTheBase();
            }
        }
     
    }

    private void BackTheBase()
    {
        agent.speed = wanderSpeed;
        // Resyncs the agent's simulated position to the head before replanning, because the agent
        // never moves its own transform.
        agent.nextPosition = agent.transform.position;
        if (SceneManager.GetActiveScene().name == "SampleScene")
        {
            // In SampleScene the base is the second child; only the TEAM branch below clears
            // BackToBase and the pickup count.
            agent.SetDestination(transform.GetChild(1).position);
        }
        else if (SceneManager.GetActiveScene().name == "TEAM")
        {
            agent.SetDestination(TeamBase.transform.position);
            float distance = Vector3.Distance(agent.transform.position, TeamBase.transform.position);
            // Arriving within 2 units of the team base resets the trip, so wandering and counting
            // start again from zero.
            if(distance<2f)
            {            
                BackToBase = false;
                nailPurchased = 0;
            }
        }


    }

    //搜索目标
    public void SearchTail()
    {
        // Scans a 20-unit sphere around the head; every branch requires !tracking, so only the
        // first qualifying collider in the array is taken.
        Collider[] colliders = Physics.OverlapSphere(transform.GetChild(0).position, 20);
        for (int i = 0; i < colliders.Length; i++)
        {

            if (!tracking && colliders[i].tag == "Tail")
            {
                if (SceneManager.GetActiveScene().name == "SampleScene")
                {
                    // A tail counts if it is loose or parented to some other object; one already
                    // parented to this snake is ignored. In TEAM only loose tails count.
                    if (colliders[i].transform.parent == null)
                    {
                        Target = colliders[i].gameObject;
                        tracking = true;
                        nailPurchased++;

                    }
                    else if (colliders[i].transform.parent.gameObject != gameObject)
                    {
                        Target = colliders[i].gameObject;
                        tracking = true;
                        nailPurchased++;
                    }
                }
                else if (SceneManager.GetActiveScene().name == "TEAM")
                {
                    if (colliders[i].transform.parent == null)
                    {
                        Target = colliders[i].gameObject;
                        tracking = true;
                        nailPurchased++;

                    }
                    else
                    {

                    }
                }
            }
        }
    }

    //向指甲进发
    private void GoToNail()
    {
        if (SceneManager.GetActiveScene().name == "SampleScene")
        {
            agent.speed = wanderSpeed;
            // A destroyed target compares equal to null under Unity's object equality and drops
            // into the else branch.
            if (Target != null)
            {
                agent.nextPosition = agent.transform.position;
                agent.SetDestination(Target.transform.position);
                // A target now parented to this snake has been collected; nailPurchased already
                // rose when it was chosen, so the third pickup sends the snake home.
                if (Target.transform.parent != null)
                {
                    if (Target.transform.parent.gameObject == gameObject)
                    {
                        tracking = false;
                        if (nailPurchased >= 3)
                        {
                            BackToBase = true;
                        }
                    }
                }
            }
            else
            {
                tracking = false;//确认没追踪到指甲，重新开始
                if (nailPurchased >= 3)
                {
                    BackToBase = true;
                }
            }
        }
        else if (SceneManager.GetActiveScene().name == "TEAM")
        {
            agent.speed = wanderSpeed;
            if (Target != null)
            {
                agent.nextPosition = agent.transform.position;
                agent.SetDestination(Target.transform.position);
                // In TEAM any parent ends the chase, whether it is this snake or another.
                if (Target.transform.parent != null)
                {

                    tracking = false;
                    if (nailPurchased >= 3)
                    {
                        BackToBase = true;
                    }

                }
            }
            else
            {
                tracking = false;//确认没追踪到指甲，重新开始
                if (nailPurchased >= 3)
                {
                    BackToBase = true;
                }
            }
        }
    }
    //ai游荡
    public void Wander()
    {
        if (Vector3.Distance(transform.position, wanderPoint) < 3)
        {
            wanderPoint = RandomWanderPoint();
        }
        else
        {
            agent.SetDestination(wanderPoint);
        }
    }

    private void OnCollisionEnter(Collision col)
    {
        wanderPoint = RandomWanderPoint();
    }
    //随机游荡位置生成
    public Vector3 RandomWanderPoint()
    {
        // Takes a random point within wanderRadius of the root, snaps it to the nearest NavMesh
        // spot within that radius, and keeps the root's height.
        Vector3 pos = Random.insideUnitSphere * wanderRadius + transform.position;
        NavMesh.SamplePosition(pos, out var hit, wanderRadius, NavMesh.AllAreas);
        return new Vector3(hit.position.x, transform.position.y, hit.position.z);
    }
    //向前移动
    public void Move()
    {
        for (int i = 1; i < BodyParts.Count; i++)
        {
            CurBodyPart = BodyParts[i];
            PrevBodyPart = BodyParts[i - 1];

            dis = Vector3.Distance(PrevBodyPart.position, CurBodyPart.position);

            Vector3 newpos = PrevBodyPart.position;

            newpos.y = BodyParts[0].position.y;

            // Called from FixedUpdate, where Time.deltaTime is the fixed step. With a step of
            // 0.02, dis 0.5, minDistance 0.25 and speed 1, t = 0.04. A gap of 10 would give 0.8,
            // which is capped at 0.5.
            float t = Time.deltaTime * dis / minDistance * speed;

            if (t > 0.5f) t = 0.5f;

            CurBodyPart.position = Vector3.Slerp(CurBodyPart.position, newpos, t);
        }

    }
    //添加模型
    public void AddBodyPart(Transform newpart)
    {
        BodyParts.Add(newpart);
    }
}
