/*
 * Shows one randomly picked texture full screen while the next scene loads in the background. The
 * first launch loads the help scene, and later launches load the game scene. The launch counter
 * key is the same one ApplicationHelp uses.
 */
using System;
using UnityEngine;

public class ApplicationSplash : MonoBehaviour {

    public string HelpSceneName;
    public string GameSceneName;
    public Texture2D[] RandomTexture;

    private int randomIndex;

    void Start () {

        System.Random random = new System.Random();
        // The upper bound is exclusive, giving an index from 0 to Length-1.
        randomIndex = random.Next(0, RandomTexture.Length);

        if (PlayerPrefs.HasKey("OpenedAppCount") == true) {
            int count = PlayerPrefs.GetInt("OpenedAppCount");
            Debug.Log("OpenedAppCount:" + count.ToString());
            PlayerPrefs.SetInt("OpenedAppCount", ++count);
            Application.LoadLevelAsync(GameSceneName);
        }
        else {
            Debug.Log("First Opened App.");
            PlayerPrefs.SetInt("OpenedAppCount", 1);
            Application.LoadLevelAsync(HelpSceneName);
        }
        
	}

    void OnGUI()
    {
        GUI.DrawTexture(new Rect(0, 0, Screen.width,Screen.height), RandomTexture[randomIndex]);
    }
}
