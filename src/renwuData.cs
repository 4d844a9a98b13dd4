/*
 * Serializable record with an int id, float values alongside matching _up fields, then int lv,
 * money, ads_num and stars_num.
 */
using System;


[Serializable]
public struct renwuData
{
    public int id;
    public float speed;
    public float money_multiple;
    public float money_add;
    public float speed_up;
    public float money_multiple_up;
    public float money_add_up;
    public float stars_gl;
    public float stars_gl_up;
    public float ex;
    public float ex_max;
    public int gailv_up;
    public int lv;
    public int money;
    public int ads_num;
    public int stars_num;
}
