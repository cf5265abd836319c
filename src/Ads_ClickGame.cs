/*
 * Runs a tapping mini-game shown as an advertisement. Each click counts down from 40, swaps the
 * sprite every ten clicks and plays sounds from the AudioSources on the same object. Update
 * replays the Shake animation after three idle seconds. While a camera shake is active, Update
 * also moves the main camera around its starting position by a shrinking amount. One click after
 * the win, the collider is disabled and the menu loads two seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
public class Ads_ClickGame : MonoBehaviour {
    float m_fCameraShakeRadian;
    float m_fCameraShakeAmplitude;
    /// <summary>
    /// Decremented on each click: 30, 20 and 10 change the sprite, 0 is the win, and the next
    /// value, -1, ends the game.
    /// </summary>
    int m_Click_times = 40;   //按40次

    #region 搖晃
    float X_power = 20;
    float Y_power = 20;
    float init;
    bool IsShaking;
    float Speed;
    Vector3 StartPos;
    Transform mainCamera;

    #endregion

    private void Start()
    {
        // Shake offsets are added to this starting position, and the camera is put back here when
        // a shake ends.
        mainCamera = GameObject.Find("Main Camera").transform;
        StartPos = mainCamera.position;
        Init();
        m_sp = transform.Find("Sprite").GetComponent<SpriteRenderer>();
        m_sp_Victor = transform.Find("Victor").GetComponent<SpriteRenderer>();
        m_audios = GetComponents<AudioSource>();
        // The muffin array needs at least five sprites, indexes 0 to 4, one for each step of the
        // countdown.
        m_sp.sprite = muffin[0];
        m_audios[0].Play();

        m_ads_animator = GetComponent<Animator>();

    }

    


    
    private SpriteRenderer m_sp, m_sp_Victor;
    private AudioSource[] m_audios;
    public Sprite[] muffin;
    public AudioClip[] ads_BG;
    Animator m_ads_animator;
    float f_time;
    bool start_timer = true;
    private void Update()
    {

        #region 搖晃
        if (IsShaking)
        {
            m_fCameraShakeRadian += Time.deltaTime;
            // With the values from Init, the amplitude of 3 drops by 20 per second, so a shake
            // lasts about 0.15 seconds before the reset below.
            m_fCameraShakeAmplitude -= Time.deltaTime * Speed;

            //自身的位置
            Vector3 newCameraPos = StartPos;
            newCameraPos.x += m_fCameraShakeAmplitude * Mathf.Cos(m_fCameraShakeRadian * X_power);
            newCameraPos.y += m_fCameraShakeAmplitude * Mathf.Sin(m_fCameraShakeRadian * Y_power);

            mainCamera.position = newCameraPos;

            if (m_fCameraShakeAmplitude < 0.0f)
            {
                m_fCameraShakeAmplitude = init;
                m_fCameraShakeRadian = 0.0f;
                mainCamera.position = StartPos;
                IsShaking = false;
            }
        }
        #endregion

        if (start_timer)
        {
            f_time += Time.deltaTime;

            if (f_time > 3.0f)
            {
                // Replays the Shake animation after every three seconds without a click, because
                // OnMouseDown sets the timer back to zero.
                m_ads_animator.Play("Shake");
                f_time = 0;
            }
        }
       
    }

    public void TransToGameScene()
    {
        Singleton<GameManager>.Instance.TransToMenuScene();

    }
    private void OnMouseDown()
    {
        f_time = 0;
        
        m_ads_animator.Play("Shake");
        m_Click_times--;
        Debug.Log(m_Click_times);

        //   m_audios[0] = BG;  m_audios[1] delect Sound.  m_audios[2] Click Sound.


        

        m_audios[2].Play();
        // Reaching zero shows the victory sprite and switches the background source to the second
        // clip, played once without looping.
        if (m_Click_times == 0)
        {
            m_sp_Victor.enabled = true;
            m_sp.sprite = muffin[4];
            m_audios[1].Play();
            m_audios[0].clip = ads_BG[1];
            m_audios[0].loop = false;
            m_audios[0].Play();
        }
        else if (m_Click_times == 10)
        {
            m_sp.sprite = muffin[3];
            m_audios[1].Play();
        }
        else if (m_Click_times == 20)
        {
            m_sp.sprite = muffin[2];
            m_audios[1].Play();
        }
        else if (m_Click_times == 30)
        {
            m_sp.sprite = muffin[1];
            m_audios[1].Play();
        }

        // The click after the win takes the count to -1. Disabling the collider stops further
        // OnMouseDown calls, so the coroutine is started only once.
        if (m_Click_times < 0)
        {
            GetComponent<BoxCollider2D>().enabled = false;
            Debug.Log("SendMessage");

            StartCoroutine("DelayTransToMenu");
        }

    }

    #region 搖晃
    public void StartShake()
    {
        Init();

        IsShaking = true;
    }

    void Init()
    {

        m_fCameraShakeRadian = 0;
        init = 3;
        Speed = 20;
        m_fCameraShakeAmplitude = init;
        X_power = 50;
        Y_power = 50;
    }

    #endregion

    IEnumerator DelayTransToMenu()
    {
        yield return new WaitForSeconds(2.0f);
        Singleton<GameManager>.Instance.TransToMenuScene();
    }
  
}
