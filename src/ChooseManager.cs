/*
 * A yes/no dialog. Show stores the text, an action code and a target, then opens the panel.
 * Choose(true) runs the stored action: 0 unlocks a vehicle for money, 1 rides it for one ticket,
 * and 2 starts selling and sets up the challenge display for the difficulty. Choose(false) only
 * closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChooseManager : MonoBehaviour
{
    public static ChooseManager _instance;
    public Text title;
    public Text content;
    /// <summary>
    /// target must be a VehicleItem for states 0 and 1.
    /// </summary>
    public int state;//0解锁载具1乘坐载具2开始摆摊
    private object target;

    private void Awake()
    {
        _instance = this;
        this.gameObject.SetActive(false);
    }

    public void Show(string _content,int _state,object _target=null,string _title="信息")
    {
        this.gameObject.SetActive(true);
        title.text = _title;
        content.text = _content;
        state = _state;
        target = _target;
    }

    public void Choose(bool cho)
    {
        if (cho)
        {
            if (state == 0)
            {
                VehicleItem vi = (VehicleItem)target;
                // If money runs short the dialog stays open and a message is shown.
                if (GameManager._instance.Moneychange(-vi.money))
                {
                    GameManager._instance.vehicle[vi.id] = true;
                    vi.Loc();
                    this.gameObject.SetActive(false);
                }
                else
                    Xinxi_ui._instance.TextShow("金币不足，无法解锁");
            }
            else if (state == 1)
            {
                VehicleItem vi = (VehicleItem)target;
                GameManager._instance.chepiao--;
                vi.Choose1();
                vi.time = 1f;
                this.gameObject.SetActive(false);
            }
            else if (state == 2)
            {
                // Starts the UI timer first, then BoothManager.Star, which starts the selling
                // timer, draws the booth and hides the booth panel.
                UiManager._instance.Star(true);
                BoothManager._in.Star();
                this.gameObject.SetActive(false);
                // Difficulty 1 stores the result of SaveGame.Tiaozhan in tiaozhanstate before
                // showing the challenge, and 2 only shows it. Any other value hides the panel that
                // holds tiaozhantxt.
                if (GameManager._instance.difficulty == 1)
                {
                    GameManager._instance.tiaozhanstate = SaveGame._instance.Tiaozhan();
                    UiManager._instance.TiaozhanShow(false);
                }
                else if (GameManager._instance.difficulty == 2)
                {
                    UiManager._instance.TiaozhanShow(false);
                }
                else
                {
                    UiManager._instance.tiaozhantxt.transform.parent.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }
}
