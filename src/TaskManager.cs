using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the day's task rows. Sales count for tasks of their goods type; a new date resets them.
/// </summary>
public class TaskManager : MonoBehaviour
{
    public List<TaskItem> tasklist;
    public string riqi;         //上次重置任务的日期

    //售出一件商品，计入该类型的任务
    public void taskxiechen(int itemtype)
    {
        for (int i = 0; i < tasklist.Count; i++)
        {
            if (tasklist[i].itemtype == itemtype && tasklist[i].jindu < tasklist[i].num)
            {
                tasklist[i].jindu++;
                tasklist[i].Show();
            }
        }
    }

    //新的一天重置任务进度和奖励，同一天不重置
    public void Chongzhi(string date)
    {
        if (date == riqi)
            return;
        riqi = date;
        for (int i = 0; i < tasklist.Count; i++)
        {
            tasklist[i].jindu = 0;
            tasklist[i].lingqu = false;
            tasklist[i].Show();
        }
    }
}
