/*
 * Plays a picture advertisement: on start it runs the Mix_Ads animation and its AudioSource. It
 * offers two ways out, loading the Start scene directly or asking GameManager for the menu.
 * Destroying the object stops any coroutines it started.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
public class Ads_Pcitrue : MonoBehaviour {
    int m_picture_Index;
    SpriteRenderer m_picture;
    Animator animator_Ads;

    private AudioSource m_audio;
    IEnumerator coroutine;
    public float Wait_time = 5f;

    private void Start()
    {
         m_audio = GetComponent<AudioSource>();
        m_picture = GetComponent<SpriteRenderer>();
         animator_Ads = GetComponent<Animator>();
        animator_Ads.Play("Mix_Ads");

        m_audio.Play();

    }
    public  void TransToGameScene()
    {
        Debug.Log("LoadScene");
        SceneManager.LoadScene("Start");
    }
    IEnumerator AdsWaitTimes(float ShowTimes)
    {
        // With ShowTimes 5, this loop waits five one-second steps and the wait below adds five
        // more, so the scene loads after about ten seconds.
        for (int i = 0; i < ShowTimes; i++)
        {
            yield return new WaitForSeconds(1.0f);
        }
        yield return new WaitForSeconds(ShowTimes);
        TransToGameScene();
    }
    public void OnDestroy()
    {
        StopAllCoroutines();
    }
    void RandPic()
    {

    }

    public void TransToMenu()
    {
        Singleton<GameManager>.Instance.TransToMenuScene();
    }
}    
