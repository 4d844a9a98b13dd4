using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Settings panel: game speed. gsmax is the highest speed; a rewarded video raises it by 0.5.
/// </summary>
public class Shezhi : MonoBehaviour
{
    public float gsmax;         //最高游戏速度
    public Text gstxt;          //速度文字

    //加速：每次加0.5，不超过gsmax
    public void GsUp()
    {
        Time.timeScale = Mathf.Min(Time.timeScale + 0.5f, gsmax);
        gstxt.text = "游戏速度 x" + Time.timeScale;
    }

    //看广告提高速度上限
    public void BtnDown()
    {
        SoundManager._in.Play("点击");
        UnityAdsHelper._instance.ShowRewardedVideo(2, this);
    }
}
