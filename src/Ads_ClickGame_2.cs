/*
 * Declares a component whose Start and Update bodies are empty.
 */
using UnityEngine;

public class Ads_ClickGame_2 : MonoBehaviour {
    void Start()
    {
    }

    
     void Update () {
    }
}
