/*
 * Type plays a click, opens the vehicle panel and gives each VehicleItem the squared distance to
 * the sibling at index bm.type, plus this item's type.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapItem : MonoBehaviour
{
    //0表示自己，1表示仓库，2表示快递，3表示房牙
    public int type;
    public BoothManager bm;
    public List<VehicleItem> vi;
    public void Type() {
        SoundManager._in.Play("点击");
        vi[0].transform.parent.gameObject.SetActive(true);
        for (int i = 0;i< vi.Count;i++)
        {
            vi[i].Show((transform.position - transform.parent.GetChild(bm.type).position).sqrMagnitude , type);
        }
        
    }
}
