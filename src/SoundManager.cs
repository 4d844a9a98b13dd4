using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays a named sound effect ("点击", "金币", "出售", "消息") through one AudioSource.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager _in;
    public AudioSource au;
    public List<AudioClip> cliplist;

    private void Awake()
    {
        _in = this;
    }

    //按名字播放音效，没有该音效则不播放
    public void Play(string name)
    {
        for (int i = 0; i < cliplist.Count; i++)
        {
            if (cliplist[i].name == name)
            {
                au.clip = cliplist[i];
                au.Play();
                return;
            }
        }
    }
}
