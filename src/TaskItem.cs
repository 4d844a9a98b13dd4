using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One daily task row: sell num goods of itemtype for a money reward, paid once.
/// </summary>
public class TaskItem : MonoBehaviour
{
    public int itemtype;        //商品类型1~7
    public int num;             //需出售数量
    public int jindu;           //已出售数量
    public float money;         //奖励金币
    public bool lingqu;         //是否已领取
    public Text txt;

    private static string[] leixing = { "", "日常用品", "蔬菜", "家电", "奢侈品", "书籍", "玩具", "古玩" };

    private void OnEnable()
    {
        Show();
    }

    //刷新任务文字
    public void Show()
    {
        txt.text = "出售" + num + "件" + leixing[itemtype] + " (" + jindu + "/" + num + ")  奖励$" + money + (lingqu ? "  已领取" : "");
    }

    //领取奖励：任务完成且未领取时才发放
    public void Choss()
    {
        if (lingqu || jindu < num)
            return;
        lingqu = true;
        GameManager._instance.Moneychange(money);
        Show();
    }

    //看广告领取奖励
    public void BtnDown()
    {
        SoundManager._in.Play("点击");
        UnityAdsHelper._instance.ShowRewardedVideo(1, this);
    }
}
