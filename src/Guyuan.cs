/*
 * Moves a character back and forth with iTween while its Animator's Move flag follows the walking
 * and resting phases. OnEnable starts the first leg. Each leg's completion callback stops the walk
 * and, after 3 seconds, starts the next leg through Invoke. The two legs flip the x scale and keep
 * calling each other in turn.
 */
using UnityEngine;

public class Guyuan : MonoBehaviour
{
    SpriteRenderer timeimg;
    SpriteRenderer dialog;
    Animator anim;
    void Start()
    {
        // The code relies on child order. The last child is taken as the time image and the one
        // before it as the dialog, and both start hidden.
        timeimg = transform.GetChild(transform.childCount - 1).GetComponent<SpriteRenderer>();
        dialog = transform.GetChild(transform.childCount - 2).GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();
        timeimg.gameObject.SetActive(false);
        dialog.gameObject.SetActive(false);
        anim.SetBool("Move",true);
    }

    /// <summary>
    /// TransformPoint applies the current scale. With an x scale of 2 and no rotation or parent,
    /// local (-2,0) lands 4 world units to the left.
    /// </summary>
    void OnEnable()
    {
        //播放动画
        iTween.MoveTo(gameObject, iTween.Hash("position", transform.TransformPoint(new Vector2(-2, 0)), "speed", 1, "oncomplete", "OnMoveEnd", "onCompleteTarget", gameObject, "EaseType", "linear"));

    }
    public void OnMoveEnd()
    {
        anim.SetBool("Move", false);
        Invoke("Xiuxi",3);
    }
    /// <summary>
    /// The x scale is flipped to -2 before TransformPoint, so the same local (-4,0) lands on the
    /// other side: 8 world units to the right with no rotation or parent. Xiuxi1 restores the scale
    /// of 2.
    /// </summary>
    void Xiuxi()
    {
        anim.SetBool("Move", true);
        transform.localScale = new Vector3(-2, 2, 1);
        iTween.MoveTo(gameObject, iTween.Hash("position", transform.TransformPoint(new Vector2(-4, 0)), "speed", 1, "oncomplete", "OnMoveEnd1", "onCompleteTarget", gameObject, "EaseType", "linear"));
    }
    void Xiuxi1()
    {
        anim.SetBool("Move", true);
        transform.localScale = new Vector3(2, 2, 1);
        iTween.MoveTo(gameObject, iTween.Hash("position", transform.TransformPoint(new Vector2(-4, 0)), "speed", 1, "oncomplete", "OnMoveEnd", "onCompleteTarget", gameObject, "EaseType", "linear"));
    }
        public void OnMoveEnd1()
    {
        anim.SetBool("Move", false);
        Invoke("Xiuxi1", 3);
    }
}
