/*
 * Fetches the current time from a web time service once Star is called, and passes the date as a
 * year-month-day string to TaskManager.Chongzhi and to GameManager.time_str.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class NetworkTime : MonoBehaviour
{
    public static NetworkTime _instance;

    public string mothstr;
    public string url = "http://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=1";   //时间服务地址
    public TaskManager tm;

    private void Awake()
    {
        _instance = this;
    }

    public void Star()
    {
        StartCoroutine("GetTime");
    }

    IEnumerator GetTime()
    {
        WWW www = new WWW(url);
        // Waits until the request finishes; an empty or blank reply leaves mothstr and both
        // receivers untouched.
        yield return new WaitUntil(() => www.isDone);
        if (www.text != "")
        {
            if (www.text.Trim() != "")
            {
                // The reply after its first two characters is read as milliseconds and added to
                // the Unix epoch expressed in local time.
                string sr = www.text.Substring(2);
                DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddMilliseconds(System.Convert.ToDouble(sr));
                
                // Month and day are padded to two digits, so each date gives its own string.
                mothstr = dt.Year.ToString() + dt.Month.ToString("00") + dt.Day.ToString("00");
                tm.Chongzhi(mothstr);
                GameManager._instance.time_str = mothstr;
                StopCoroutine("GetTime");
            }
        }
    }
}
