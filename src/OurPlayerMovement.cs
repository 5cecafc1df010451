/*
 * Drives the player: FixedUpdate sets horizontal velocity from the joystick, and Update turns the
 * player toward its motion while the pointer is held. Releasing the pointer throws the child named
 * Sphere if it has grown enough, then spawns a new one. Scale counts a kill, grows the player and
 * raises the camera offsets in KCameraFollow. Falling below y = -4 spends a revive from KGlobal;
 * with none left, it hides the player, records the shooter's name and shows the lose screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class OurPlayerMovement : MonoBehaviour
{
    public GameObject sizeUp;
    public GameObject sizeUp1;
    public Joystick joystick;
    Rigidbody rb;
    public float Speed;
    Vector3 VelocityExceptY;
    public GameObject SnowBallChild;
    /// <summary>
    /// Prefab instantiated as a child of the player to replace a thrown ball.
    /// </summary>
    public GameObject newball;
    /// <summary>
    /// While true, FixedUpdate leaves velocity alone; touching an object tagged Arena clears it.
    /// </summary>
    public bool StopMoving;
    /// <summary>
    /// Read on the final fall; its first child's name becomes KGlobal.ByKillName.
    /// </summary>
    public GameObject WhoShootedMe;
    public GameObject lose;
    public int killnum;
    
    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "show_Inter_Video_Ad")]
    private static extern void show_Inter_Video_Ad(int str);

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "show_Cm_Dialog")]
    private static extern void show_Cm_Dialog(int index);

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "check_Budan_Now")]
    private static extern void check_Budan_Now(int str);

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "SDKPay")]
    private static extern void SDKPay(int index1, int index2);

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "in_Maps_Screen")]
    private static extern void in_Maps_Screen();

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "in_Game_Screen")]
    private static extern void in_Game_Screen();

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "get_Show_Video_Button")]
    private static extern void get_Show_Video_Button();

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "get_Show_Cm_Button")]
    private static extern void get_Show_Cm_Button();

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "show_Ex_Dialog")]
    private static extern void show_Ex_Dialog();

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "get_NoTest_BL")]
    private static extern void get_NoTest_BL();

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "check_Budan_Now")]
    private static extern void check_Budan_Now();

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "get_Show_Ad_Level")]
    private static extern void get_Show_Ad_Level();

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "show_Inter_Ad")]
    private static extern void show_Inter_Ad();

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "checkSendFlag_Again")]
    private static extern void checkSendFlag_Again();


    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "showToast")]
    private static extern void showToast(string str);

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "gameExit")]
    private static extern void gameExit();

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "JD_MoreGame")]
    private static extern void JD_MoreGame();

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "get_UI_Type")]
    private static extern void get_UI_Type();
    // Start is called before the first frame update
    void Start()
    {
        // Takes the first Joystick found in the scene; FixedUpdate needs one.
        joystick = FindObjectOfType<Joystick>();
        rb = GetComponent<Rigidbody>();
    }
    public void Scale()
    {
        KGlobal.addnum++;
        sizeUp.SetActive(true);
        KGlobal.PlayerKillsNumber++;
        // The first three growths scale by 1.5 and later ones by 1.1, so from scale 1 the player
        // goes to 1.5, 2.25, 3.375 and then about 3.71. Growth starts from localScale.x, so a call
        // during a running 0.4 s tween starts from the mid-tween size.
        if (KGlobal.addnum <= 3)
        {
            transform.DOScale(transform.localScale.x * 1.5f, 0.4f);
            KCameraFollow.newyoffset *= 1.1f;
            KCameraFollow.newzoffset *= 1.1f;
        }
        else
        {
            transform.DOScale(transform.localScale.x * 1.1f, 0.4f);
            KCameraFollow.newyoffset *= 1.1f;
            KCameraFollow.newzoffset *= 1.1f;
        }
            // Hides the marker after 2 s; a second Scale inside that window schedules another
            // hide.
            Invoke("HideSizeUp", 2);
        
    }

        void HideSizeUp()
    {
        sizeUp.SetActive(false);
    }
    void HideSizeUp1()
    {
        sizeUp1.SetActive(false);
    }
    // Update is called once per frame
    void FixedUpdate()
    {
        if (StopMoving == false)
        {
            // Keeps the vertical velocity so gravity still acts; horizontal speed is the joystick
            // axis times Speed.
            rb.velocity = new Vector3(joystick.Horizontal * Speed, rb.velocity.y, joystick.Vertical * Speed);

        }
    }
    public void createnewball()
    {
        Instantiate(newball, transform);
    }
    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Arena")
        {
            StopMoving = false;
        }
    }
    void CallshowAd()
    {
        AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo1 = jo.GetStatic<AndroidJavaObject>("currentActivity");
        jo1.Call("show_Inter_Ad");
    }
    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            // Drops Y before LookRotation so the player only turns around the vertical axis. A
            // zero vector is skipped because LookRotation cannot face it.
            VelocityExceptY = new Vector3(rb.velocity.x, 0, rb.velocity.z);
            if (VelocityExceptY != Vector3.zero)
                transform.rotation = Quaternion.LookRotation(VelocityExceptY);
        }
        if (Input.GetMouseButtonUp(0))
        {
            // Expects a direct child named Sphere; without one, reading gameObject from the null
            // result throws.
            SnowBallChild = transform.Find("Sphere").gameObject;
            // Only a ball whose z scale exceeds 0.4 is thrown; smaller ones stay attached.
            if (SnowBallChild.transform.localScale.z > 0.4f)
            {
                // Stops any DOTween still running on the ball, unparents it so it moves on its
                // own, frees its constraints, and pushes it with a force of 800 along the player's
                // facing.
                SnowBallChild.transform.DOKill();
                SnowBallChild.transform.parent = null;
                SnowBallChild.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                SnowBallChild.GetComponent<SnowBallBehaviour>().ShotAngle = transform.forward;
                SnowBallChild.GetComponent<Rigidbody>().AddForce(transform.forward * 800);
                // The thrown ball is no longer a child, so the next Find picks up this
                // replacement.
                Instantiate(newball, transform);
            }

        }
        if(transform.position.y < -4)
        {
            if(KGlobal.revivenum > 0)
            {
                KGlobal.revivenum--;
                // Respawns at (25, 0.55, 0) and shows sizeUp1 for 5 s.
                transform.position = Vector3.zero + Vector3.right * 25 + Vector3.up * 0.55f ;
                sizeUp1.SetActive(true);
                Invoke("HideSizeUp1", 5);
            }
            else
            {
                // Deactivating the object stops its Update, so this branch runs only once.
                gameObject.SetActive(false);
                if (WhoShootedMe != null)
                {
                    // Without a recorded shooter, the default name set in KGlobal.Start stays.
                    KGlobal.ByKillName = WhoShootedMe.transform.GetChild(0).name;
                }
                CallshowAd();
                lose.SetActive(true);
            }
            
        }
    }
}
