/*
 * Detail panel that lists a character's speed, money bonus, extra money and star rate, each with
 * its growth value.
 */
using UnityEngine;
using UnityEngine.UI;

public class Renwuxinxi : MonoBehaviour
{
    public Text txt_speed;
    public Text txt_speedup;
    public Text txt_multiple;
    public Text txt_multipleup;
    public Text txt_add;
    public Text txt_addup;
    public Text txt_stars;
    public Text txt_starsup;

    private RenwuDate rd;
    private int state = 0;
    /// <summary>
    /// Keeps the card, opens the panel through UiManager and fills all eight texts from mm.rdlist
    /// at the card's id.
    /// </summary>
    public void Show(RenwuDate _rd)
    {
        rd = _rd;
        UiManager._instance.RenwuXinxiShow(true);
        txt_speed.text = "移动速度:" + rd.mm.rdlist[rd.id].speed;
        txt_speedup.text = "移速成长:" + rd.mm.rdlist[rd.id].speed_up;
        txt_multiple.text = "出售时金币加成:" + rd.mm.rdlist[rd.id].money_multiple;
        txt_multipleup.text = "金币加成成长:" + rd.mm.rdlist[rd.id].money_multiple_up;
        txt_add.text = "出售时额外金币:" + rd.mm.rdlist[rd.id].money_add;
        txt_addup.text = "额外金币成长:" + rd.mm.rdlist[rd.id].money_add_up;
        txt_stars.text = "蓝星爆率:" + rd.mm.rdlist[rd.id].stars_gl;
        txt_starsup.text = "蓝星爆率成长:" + rd.mm.rdlist[rd.id].stars_gl_up;
    }
}
