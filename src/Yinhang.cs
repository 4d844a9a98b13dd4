using UnityEngine;
using UnityEngine.UI;
public class Yinhang : MonoBehaviour
{
  public static Yinhang _instance;
  public Text qkmoneyTxt;
  public Text qkmoneyMaxTxt;
  public Text qkaddTxt;
  public Text xinyonLvTxt;
  public GameObject xinxi;
  public InputField infdTxt;
  public float infd;
  public float qkmoney;
  public float qkmoneyMax;
  public int yh_ex;
  public int yh_exmax;
  public int xinyonLv;
  public float qkadd;
  private void Awake()
  {
    _instance = this;
  }


  private void OnEnable()
  {
    qkmoneyTxt.text ="当前欠款: $"+qkmoney.ToString();
    qkmoneyMaxTxt.text = "目前最高可贷款 $" + qkmoneyMax.ToString();
    xinyonLvTxt.text ="信用等级:"+xinyonLv.ToString();
    qkaddTxt.text = "利息:"+(qkadd * 100)+"%(每月交付)";
  }
  public void Show()
  {
    try
    {
      // Bad input sets infd to 0, so nothing is lent.
      infd = int.Parse(infdTxt.text);
    }
    catch
    {
      infd = 0;
    }
    // The warning shows when the new loan would push debt past the limit. Btn checks the same rule
    // again.
    if (infd + qkmoney > qkmoneyMax)
    {
      xinxi.SetActive(true);
    }
    else
    {
      xinxi.SetActive(false);
    }
  }
  public void Btn()
  {
    if (infd + qkmoney <= qkmoneyMax)
    {
      qkmoney += infd;
      qkmoneyTxt.text = "当前欠款: $"+qkmoney.ToString();
      GameManager._instance.Moneychange(infd);
    }
  }
  public void Shouqian()
  {
    //每月初收钱
    if (GameManager._instance.Moneychange(-qkmoney * qkadd))
    {
      yh_ex += (int)qkmoney;
      if (yh_ex >= yh_exmax)
      {
        xinyonLv++;
        // On level-up the experience threshold is multiplied by the new level, and yh_ex is not
        // reset.
        yh_exmax *= xinyonLv;
      }
    }
    else
    {
      yh_ex -= (int)qkmoney;
      if (yh_ex <= -(yh_exmax/2) && xinyonLv > 0)
      {
        // Dropping a level divides by the current level first, which undoes the multiply done on
        // level-up. Level 0 is the lowest.
        yh_exmax /= xinyonLv;
        xinyonLv--;
      }
      Xinxi_ui._instance.TextShow("资金不足以还款,之后每日需付额外支付违约金$"+qkmoney*0.05f);
      // If even the 5% penalty cannot be paid, money is zeroed and the game pauses for bankruptcy.
      if (!GameManager._instance.Moneychange(-qkmoney*0.05f))
      {
        GameManager._instance.money = 0;
        Xinxi_ui._instance.TextShow("由于你无法偿还银行违约金，于"+UiManager._instance.years+"年"+ UiManager._instance.month+"月"+ UiManager._instance.day+"日,宣告破产");
        UiManager._instance.Jiesuan.SetActive(true);
        Time.timeScale = 0;//暂停
      }
    }
  }
  public void Huankuan()
  {
    if (!GameManager._instance.Moneychange(-qkmoney * qkadd))
    {
      Xinxi_ui._instance.TextShow("你的资金不足，请尽快凑钱还款");
    }
  }
}
