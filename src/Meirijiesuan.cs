/*
 * Drives the end-of-day and challenge result panel. Show(0) totals and clears each per-type daily
 * tally in Mianban.ytlist, pushes the day's profit into Mianban's history, charges booth rent and
 * checks for bankruptcy. Show(1) and Show(2) report a won or a lost challenge. Show records which
 * case it handled in state, and the button handler Sleep reads that state to advance the day and
 * save, to restart after bankruptcy, or to reload the save and set the challenge level. GameCq
 * reloads scene 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class Meirijiesuan : MonoBehaviour
{
    public Text Titiletxt;
    public Text yinglitxt;
    public Text shouetxt;
    public Text pochantxt;
    public Text btntxt;
    public GameObject btn;
    public Animator anim;
    public Mianban mb;
    public BoothShichang bs;
    public BoothManager bm;

    /// <summary>
    /// yinli and shoue hold the day's summed profit and sales count.
    /// </summary>
    float yinli;
    int shoue;
    /// <summary>
    /// Set by Show and read by Sleep and GameCq: -1 bankrupt, 0 normal day end, 1 challenge won, 2
    /// challenge lost.
    /// </summary>
    int state;

    private void Awake()
    {
        // Unscaled time lets the panel animate while Time.timeScale is 0, which Sleep and GameCq
        // later set back to 1.
        anim.updateMode = AnimatorUpdateMode.UnscaledTime;
    }

    public void Show(int a = 0)
    {
        gameObject.SetActive(true);
        if (a == 0)//结算
        {
            btn.SetActive(false);
            yinli = 0;
            shoue = 0;
            state = 0;
            // Totals across all eight type slots, e.g. money 12.5 and 30 with num 3 and 5 give
            // yinli 42.5 and shoue 8.
            for (int i = 0; i < Mianban.ytlist.Count; i++)
            {
                yinli += Mianban.ytlist[i].money;
                shoue += Mianban.ytlist[i].num;
            }
            btntxt.text = "睡觉";
            Titiletxt.text = "今日结算";
            yinglitxt.text = "今日总盈利:$ " + yinli;
            shouetxt.text = "今日总销售数:" + shoue;
            anim.SetTrigger("Jihuo");
            anim.transform.localScale = new Vector3(0, 0, 1);
            // Tallies are cleared only after the totals above have been taken, so the next day
            // starts from zero.
            for (int i = 0; i < Mianban.ytlist.Count; i++)
            {
                Mianban.ytlist[i] = new Yltype { money = 0, num = 0 };
            }

            // Shifts the history one slot toward the end, dropping the last entry and freeing slot
            // 0; walking down from the end keeps each copy from reading a slot that was already
            // overwritten.
            for (int i = mb.yinlilist.Count - 1; i >= 1; i--)
            {
                mb.yinlilist[i] = new Tongji { money = mb.yinlilist[i - 1].money, time = mb.yinlilist[i - 1].time };
            }

            // Rent is charged only for booths in state 1, at the booth's zumoney entry for id-1
            // times beishu; it comes after yinli was totalled, so the shown profit excludes rent.
            for (int i = 0; i < bs.Myboothlist.Count; i++)
            {
                if (bs.Myboothlist[i].state == 1)
                {
                    GameManager._instance.Moneychange(-bs.bimlist[bs.Myboothlist[i].type].zumoney[bs.Myboothlist[i].id - 1] * GameManager._instance.beishu);
                }
            }

            // The time label joins month and day with no separator, e.g. month 3 day 12 gives
            // "312".
            mb.yinlilist[0] = new Tongji { money = yinli, time = UiManager._instance.month + "" + UiManager._instance.day };

            // Bankruptcy is judged after rent, so a day can show a profit and still end here.
            if (GameManager._instance.money <= 0)
            {
                state = -1;
                pochantxt.text = "破产！";
                btntxt.text = "确定";
            }
            bm.BoothCreat(0, 0);
            UiManager._instance.BtnShow(true);
            UiManager._instance.Storeshow(false);
        }
        else//挑战
        {
            btn.SetActive(true);
            Titiletxt.text = "";
            yinglitxt.text = "";
            shouetxt.text = "";
            // Any a other than 0, 1 or 2 leaves the texts blank and state unchanged from the last
            // call.
            if (a == 1)//挑战成功
            {
                Titiletxt.text = "挑战成功！";
                btntxt.text = "继续挑战";
                state = 1;
            }
            else if (a == 2)//挑战失败
            {
                Titiletxt.text = "挑战失败！";
                btntxt.text = "重新挑战";
                state = 2;
            }
        }
    }

    /// <summary>
    /// Restarts through scene 0; after a won challenge it first calls LoadGame(-1), moves
    /// tiaozhanstate one past Tiaozhan() and saves.
    /// </summary>
    public void GameCq()
    {
        Time.timeScale = 1;
        if (state == 1)
        {
            SaveGame._instance.LoadGame(-1);
            GameManager._instance.difficulty = 1;
            GameManager._instance.tiaozhanstate = SaveGame._instance.Tiaozhan() + 1;
            SaveGame._instance.SavesGame();
        }
        SceneManager.LoadScene(0);
    }

    public void Sleep()
    {
        Time.timeScale = 1;
        // Bankruptcy goes straight to GameCq, which in this state reloads scene 0 without saving.
        if (state == -1) GameCq();
        else if (state == 0)
        {
            // TimeShow runs with the clock forced to 23:60 and then to 8:60; the check below
            // relies on whatever these calls did to Time.timeScale.
            UiManager._instance.hours = 23;
            UiManager._instance.minutes = 60;
            UiManager._instance.TimeShow();
            UiManager._instance.hours = 8;
            UiManager._instance.minutes = 60;
            UiManager._instance.TimeShow();
            // A month change that went bankrupt (Yinhang.Shouqian paused the game) is not saved.
            if (Time.timeScale == 0) { state = -1; pochantxt.text = "破产！"; btntxt.text = "确定"; return; }
            SaveGame._instance.SavesGame();
            gameObject.SetActive(false);
        }
        else if (state == 1)
        {
            gameObject.SetActive(false);
            SaveGame._instance.LoadGame(-1);
            GameManager._instance.difficulty = 1;
            GameManager._instance.tiaozhanstate = SaveGame._instance.Tiaozhan() + 1;
            SaveGame._instance.SavesGame();
            UiManager._instance.TiaozhanShow(false);
        }
        else if (state == 2)
        {
            // A lost challenge reloads like a win but keeps tiaozhanstate at Tiaozhan() and does
            // not save, so the same level is played again.
            gameObject.SetActive(false);
            SaveGame._instance.LoadGame(-1);
            GameManager._instance.difficulty = 1;
            GameManager._instance.tiaozhanstate = SaveGame._instance.Tiaozhan();
            UiManager._instance.TiaozhanShow(false);
        }
    }
}
