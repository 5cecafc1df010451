/// <summary>
/// 全局数值：记录槽位和手机端返回的开关值。
/// </summary>
public class GlobalValue
{
    // 记录槽位：0 首充，6 评论解锁第五个游戏
    public static int[] TheRecordNumber = new int[10];
    public static int CommentAppear;
    public static int VideoAppear;
    public static int GetNoTest_BL;
    public static int GetShowAdsLevel;
    // 界面类型：1 回到 GameStart1，2 回到 GameStart2
    public static int UITypeAppear = 1;
}
