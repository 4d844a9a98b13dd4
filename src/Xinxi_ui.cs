/*
 * Shows a short message toast. TextShow plays a sound, restarts the timer, sets the text and
 * widens the box to fit. Update hides the toast after three scaled seconds.
 */
using UnityEngine;
using UnityEngine.UI;
public class Xinxi_ui : MonoBehaviour
{
  public static Xinxi_ui _instance;
  public Image img;
  public Text text;
  public float time;
  public float ColorAlpha;
  private void Awake()
  {
    _instance = this;
    recttrans = GetComponent<RectTransform>();
    gameObject.SetActive(false);
  }
  bool aple;
  private void Update()
  {
    if (gameObject.activeInHierarchy)
    {
      time += Time.deltaTime;
      // Time.deltaTime is 0 while the game is paused, so a toast shown then stays up until play
      // resumes.
      if (time > 3f)
      {
        time = 0;
        text.color = new Color(255f, 255f, 255f, 0);
        img.color = new Color(255f, 255f, 255f, 0);
        gameObject.SetActive(false);
      }
    }
  }
  RectTransform recttrans;
  public void TextShow(string txtbase)
  {
    SoundManager._in.Play("消息");
    time =0;
    gameObject.SetActive(true);
    text.text = txtbase;
    
    // Width is one font size per character plus one. For example, 10 characters at size 24 give
    // 264.
    recttrans.sizeDelta = new Vector2((text.text.Length+1)*text.fontSize,recttrans.sizeDelta.y);
  }
}
