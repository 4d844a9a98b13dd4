/*
 * Runs a step-by-step tutorial. Each ButtonUp advances state by one, shows the matching line from
 * wenben, opens the panel being explained and closes the previous one. It also moves the highlight
 * by setting the material's _Origin vector and _MaskType. After the last step it hides itself,
 * calls ChenhaoManager and sets Time.timeScale back to 1, with state -1 marking it finished.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Newbieguide : MonoBehaviour
{
    public static Newbieguide _instance;

    public Material mater;
    public List<string> wenben;
    public int state;
    public Text text;

    public BoothShichang bs;
    public Renwuxinxi rx;
    public RenwuDate rd;

    private void Awake()
    {
        // Hides itself on load, so the guide appears only when something else activates it.
        _instance = this;
        gameObject.SetActive(false);
    }

    // Start is called before the first frame update
    void Start()
    {
        mater.SetVector("_Origin", new Vector4(0, 0, 0, 0));
    }

    public void ButtonUp()
    {
        // Once the guide is finished, further clicks do nothing.
        if (state == -1) return;
        ++state;
        // The text changes only while wenben has a line for this step; steps past its end keep the
        // last text.
        if (state < wenben.Count)
        {
            text.text = wenben[state];
        }
        if (state == 1)
        {
            mater.SetVector("_Origin", new Vector4(-470, -220, 200, 100));
            mater.SetInt("_MaskType", 1);
        }
        else if (state == 2)
        {
            // Each panel step is paired with a later closing step; BothScShow(true) here is undone
            // by BothScShow(false) at step 5.
            UiManager._instance.BothScShow(true);
            bs.BoothitemCreat(false);
            text.transform.parent.transform.localPosition = new Vector2(0, 175);
            mater.SetVector("_Origin", new Vector4(-345, 42, 200, 320));
        }
        else if (state == 3)
        {
            mater.SetVector("_Origin", new Vector4(-85, -195, 100, 50));
        }
        else if (state == 4)
        {
            mater.SetVector("_Origin", new Vector4(460, -190, 40, 80));
            mater.SetInt("_MaskType", 0);
        }
        else if (state == 5)
        {
            UiManager._instance.BothScShow(false);
            mater.SetInt("_MaskType", 1);
            mater.SetVector("_Origin", new Vector4(130, -220, 200, 100));
        }
        else if (state == 6)
        {
            // Steps 6 and 7 open and close Boothshow and BagShow together.
            UiManager._instance.Boothshow(true);
            UiManager._instance.BagShow(true);
            text.transform.parent.transform.localPosition = new Vector2(0, -88);
            mater.SetVector("_Origin", new Vector4(0, 165, 1180, 95));
        }
        else if (state == 7)
        {
            UiManager._instance.Boothshow(false);
            UiManager._instance.BagShow(false);
            mater.SetVector("_Origin", new Vector4(-190, -220, 200, 100));
        }
        else if (state == 8)
        {
            UiManager._instance.RenwuScShow(true);
            // The details shown are those of the RenwuDate assigned to rd.
            rx.Show(rd);
            mater.SetVector("_Origin", new Vector4(-350, 40, 200, 350));
        }
        else if (state == 9)
        {
            UiManager._instance.RenwuScShow(false);
            UiManager._instance.RenwuXinxiShow(false);
            mater.SetVector("_Origin", new Vector4(445, -220, 200, 100));
        }
        else if (state == 10)
        {
            UiManager._instance.RencaiScShow(true);
            mater.SetVector("_Origin", new Vector4(-345, 50, 200, 350));
        }
        else if (state == 11)
        {
            UiManager._instance.RencaiScShow(false);
            mater.SetVector("_Origin", new Vector4(0, 250, 230, 80));
        }
        else if (state == 12)
        {
            UiManager._instance.ChenhaoShow(true);
            mater.SetVector("_Origin", new Vector4(-140, 0, 230, 60));
        }
        else if (state == 13)
        {
            UiManager._instance.ChenhaoShow(false);
            mater.SetInt("_MaskType", 0);
            mater.SetVector("_Origin", new Vector4(547, 283, 140, 80));
        }
        else if (state == 14)
        {
            // Ends the guide: state -1 blocks further clicks, Chenhaoadd(1, 3, true) and
            // ChenhaoShow(1, false) run on ChenhaoManager, and time resumes.
            gameObject.SetActive(false);
            state = -1;
            ChenhaoManager._in.Chenhaoadd(1, 3, true);
            ChenhaoManager._in.ChenhaoShow(1, false);
            Time.timeScale = 1;
        }
    }
}
