/*
 * Shows a video-style ad that plays the Press ME animation and ignores clicks until OpenClick is
 * called. Once clicks are allowed, a click goes to the menu through GameManager, and CloseClick
 * blocks clicks again.
 */
using UnityEngine;

public class Ads_Video : MonoBehaviour {

    Animator m_AdsAnimator;
    AudioSource m_audio;

    bool CanClick;

    private void Start()
    {
        m_audio = GetComponent<AudioSource>();
        m_AdsAnimator = GetComponent<Animator>();
        m_AdsAnimator.Play("Press ME");
        CanClick = false;
    }

    public void OpenClick()
    {
        CanClick = true;
    }
    public void CloseClick()
    {
        CanClick = false;
    }
    public void OnDestroy()
    {
        m_AdsAnimator = null;
    }
    void OnMouseDown()
    {
        Debug.Log("MouseDown");
        CheckPressME();
    }
    public void CheckPressME()
    {
        if (CanClick)
        {
            Singleton<GameManager>.Instance.TransToMenuScene();
        }
    }
}
