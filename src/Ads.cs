/*
 * Shows an advertisement prefab when the object starts. It reads the ad kind from the GameManager
 * singleton and instantiates the matching prefab from Resources. A separate coroutine can wait a
 * number of seconds and then load the Menu scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
public class Ads : MonoBehaviour {
    private int m_Index;
    private GameManager GM;
    public GameManager.AdsType m_AdsType;
    public float m_fAdsShowTimes = 30 ; //秒数
    // Use this for initialization
    private void Start()
    {
         GM = Singleton<GameManager>.Instance;

        //顯示種類

   
        m_AdsType = GM.m_AdsType;

        CreatePrefabs(m_AdsType);
    }

    public void TransToGameScene()
    {
        Debug.Log("LoadScene");
        SceneManager.LoadScene("Menu");
    }
    IEnumerator AdsWaitTimes (float ShowTimes)
    {

        yield return new WaitForSeconds(ShowTimes);
        TransToGameScene();
    }
    

    void CreatePrefabs(GameManager.AdsType adsType)
    {
        
        // The enum member's name is appended as text, so each ad kind needs a prefab named Ads_
        // followed by that name in this Resources folder.
        string name = "Evvadex/Prefabs/Ads_" + adsType.ToString();
        Instantiate(Resources.Load(name));
    }
}
