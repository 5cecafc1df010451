/*
 * Hides each level lock whose saved flag is 1 and shows every other lock, on Start and on each
 * RefreshLocks call.
 */
using UnityEngine;

public class MNGlobal : MonoBehaviour
{
    //关卡的锁，第 i 个对应 "UnLock" + (i + 1)
    public GameObject[] LevelLocks;

    void Start()
    {
        RefreshLocks();
    }

    //按已解锁的关卡刷新锁
    public void RefreshLocks()
    {
        for (int i = 0; i < LevelLocks.Length; i++)
        {
            LevelLocks[i].SetActive(PlayerPrefs.GetInt("UnLock" + (i + 1)) != 1);
        }
    }
}
