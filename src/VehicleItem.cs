/*
 * One transport choice on the map. Show turns a distance into trip minutes and, for id 1, a fare.
 * Loc shows the lock icon. Choose asks to unlock the vehicle or to use a plane ticket. Choose1
 * pays and hands itself to UiManager.vi with move set, and UiManager.Chuxing then completes the
 * trip.
 */
using UnityEngine;
using UnityEngine.UI;
public class VehicleItem : MonoBehaviour
{
  public int id;//交通工具id
  public bool unlock;
  public float speed;//速度
  public float time;//时间
  public float money;//车费
  public int type;
  public Text timetxt;
  public Text moneytxt;
  public GameObject suo;
  public BoothManager bm;
  UiManager um;
  public bool move;
  public void Show(float pos, int ty)
  {
    // Minutes are distance divided by speed times 60, truncated. For example, pos 3 at speed 4
    // gives 45.
    time = (int)((pos / speed) * 60);
    timetxt.text = time.ToString() + "分";
    if (id == 1)
    {
      // Only id 1 has a distance fare: 8 plus 2.5 per unit beyond the first, truncated. For pos 3
      // that is 13.
      money = (int)(8 + (pos - 1) * 2.5);
      moneytxt.text = "$" + money.ToString();
    }
    type = ty;
    Loc();
  }
  public void Loc()
  {
    if (!GameManager._instance.vehicle[id])
    {
      suo.SetActive(true);
    }
    else
    {
      suo.SetActive(false);
    }
  }
  public void Choose()
  {
    if (!GameManager._instance.vehicle[id])
    {
      switch (id)
      {
        // Only ids 3 to 5 offer unlocking, using prompt mode 0 and the current money value. Other
        // locked ids do nothing.
        case 3:
          ChooseManager._instance.Show("是否解锁自行车，这将花费$" + money, 0, this);
          break;
        case 4:
          ChooseManager._instance.Show("是否解锁电瓶车，这将花费$" + money, 0, this);
          break;
        case 5:
          ChooseManager._instance.Show("是否解锁轿车，这将花费$" + money, 0, this);
          break;
        default:
          break;
      }
    }
    else
    {
      if (GameManager._instance.chepiao > 0)
      {
        ChooseManager._instance.Show("是否使用1秒速到飞机票?", 1, this);
      }
      else
      {
        Choose1();
      }
    }
  }
  public void Choose1()
  {
    SoundManager._in.Play("点击");
    // Only ids 0 and 1 charge a fare, and the trip is cancelled when Moneychange reports failure.
    if (id == 0 || id == 1)
    {
      if (!GameManager._instance.Moneychange(-money))
      {
        Xinxi_ui._instance.TextShow("车费不足~");
        return;
      }
    }

    // Chuxing picks up move on its next frame. Resetting wenbenindex to 3 restarts the loading
    // text, and the vehicle list's parent is hidden.
    move = true;
    GameManager._instance.Guoke(false);
    UiManager._instance.wenbenindex = 3;
    UiManager._instance.LoadObj.SetActive(true);

    UiManager._instance.vi = this;
    transform.parent.gameObject.SetActive(false);
  }
}
