/*
 * Clears the shared gameStart flag whenever this component awakes, and holds a lock label.
 */
using UnityEngine;
using UnityEngine.UI;

public class GWBGlobal : MonoBehaviour
{
    //游戏开始（第一次点击后）
    public static bool gameStart;
    //当前角色的锁
    public Text LockText;

    void Awake()
    {
        gameStart = false;
    }
}
