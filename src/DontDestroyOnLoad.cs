/*
 * Splash loader. Awake hides the bar and the panel. Start waits delay seconds, shows them and sets
 * the fill target to 1. Update eases the bar's Image.fillAmount 3% of the way toward that target
 * each frame. After another delay seconds, MainMenu loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
// biblioteka za menjanje Scene!!
using UnityEngine.SceneManagement;
// biblioteka za Image (namestanje .fillAmount)!!
using UnityEngine.UI;

public class DontDestroyOnLoad : MonoBehaviour {

    public GameObject loadingBar;
    private float fillAmount;
    public GameObject loadingPanel;
    public float delay = 3.0f;

    void Awake()
    {
        loadingBar.SetActive(false);
        loadingPanel.SetActive(false);
    }



    IEnumerator Start()
    {
        yield return new WaitForSeconds(delay);
        loadingBar.SetActive(true);
        loadingPanel.SetActive(true);
        fillAmount = 1.0f;
        StartCoroutine(LoadingFilling());
    }

    IEnumerator LoadingFilling()
    {
        yield return new WaitForSeconds(delay);
        Application.LoadLevel("MainMenu");
    }

    void Update()
    {
        loadingBar.GetComponent<Image>().fillAmount = Mathf.Lerp(loadingBar.GetComponent<Image>().fillAmount, fillAmount, .03f);
    }
}
