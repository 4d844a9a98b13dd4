/*
 * Shows one character card for index id in MaijiaManager's lists: an experience bar and level from
 * rdlist and, while rwgllist[id].num is 0, a lock with an unlock price. The price follows a fixed
 * order (ads first, then stars, then money), and BtnDown_Money or Ads unlock the card by setting
 * num to 10. Choose marks this card as selected and opens its details in the shared Renwuxinxi.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RenwuDate : MonoBehaviour
{
    public int id;

    public Image img_jinyan;
    public Image img_money;
    public Text txt_dengji;
    public Text txt_money;
    public GameObject suo;
    public GameObject chooseimg;

    public List<Sprite> splist;


    public MaijiaManager mm;

    private void OnEnable()
    {
        Show();
    }

    void Show()
    {
        img_jinyan.fillAmount = mm.rdlist[id].ex / mm.rdlist[id].ex_max;
        txt_dengji.text = "Lv." + mm.rdlist[id].lv;
        // num 0 means locked; the first nonzero value of ads_num and stars_num sets the price, and
        // otherwise money does.
        if (mm.rwgllist[id].num == 0)
        {
            suo.SetActive(true);
            if (mm.rdlist[id].ads_num > 0)
            {
                txt_money.text = mm.rdlist[id].ads_num + "次解锁";
                img_money.sprite = splist[0];
            }
            else if (mm.rdlist[id].stars_num > 0)
            {
                txt_money.text = mm.rdlist[id].stars_num + "";
                img_money.sprite = splist[1];
            }
            else
            {
                txt_money.text = mm.rdlist[id].money + "";
                img_money.sprite = splist[2];
            }
        }
        else
        {
            suo.SetActive(false);
        }
    }

    private void Update()
    {
        // Refreshes the bar every frame; the rest of Show runs only on enable or after Ads.
        img_jinyan.fillAmount = mm.rdlist[id].ex / mm.rdlist[id].ex_max;
    }

    public void BtnDown_Money()
    {
        SoundManager._in.Play("点击");
        // The ad is only shown here; the unlock for this route happens in Ads, not in this method.
        if (mm.rdlist[id].ads_num > 0)
        {
            UnityAdsHelper._instance.ShowRewardedVideo(0, this);
        }
        else if (mm.rdlist[id].stars_num > 0)
        {
            // The card unlocks only when Starschange returns true; otherwise a shortage message
            // appears.
            if (GameManager._instance.Starschange(-mm.rdlist[id].stars_num))
            {
                // The value is copied out, changed and stored back, which is required if Gailv is
                // a struct, since the list indexer then returns a copy.
                Gailv gl = mm.rwgllist[id];
                gl.num = 10;
                mm.rwgllist[id] = gl;
                suo.SetActive(false);
            }
            else
            {
                Xinxi_ui._instance.TextShow("蓝星不足！！");
            }
        }
        else
        {
            if (GameManager._instance.Moneychange(-mm.rdlist[id].money))
            {
                Gailv gl = mm.rwgllist[id];
                gl.num = 10;
                mm.rwgllist[id] = gl;
                suo.SetActive(false);
            }
            else
            {
                Xinxi_ui._instance.TextShow("金币不足！！");
            }
        }
    }

    public void Ads()
    {
        // Counts one watched ad: with ads_num 2 the card stays locked and shows "1次解锁"; the next
        // call takes it to 0 and unlocks it.
        renwuData rd = mm.rdlist[id];
        rd.ads_num -= 1;
        mm.rdlist[id] = rd;
        if (rd.ads_num <= 0)
        {
            Gailv gl = mm.rwgllist[id];
            gl.num = 10;
            mm.rwgllist[id] = gl;
            suo.SetActive(false);
        }
        Show();
    }

    public void Choose()
    {
        SoundManager._in.Play("点击");
        // Clears the mark on every sibling first, so each sibling must carry a RenwuDate.
        for (int i = 0; i < transform.parent.childCount; i++)
        {
            transform.parent.GetChild(i).GetComponent<RenwuDate>().chooseimg.SetActive(false);
        }
        mm.rx.Show(this);
        chooseimg.SetActive(true);
    }
}
