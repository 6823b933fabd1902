/*
 * Shows a rewarded video ad if one is ready. Only when it plays to the end does a coroutine hide
 * three hint objects after a short delay; skips and failures are only logged.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class UnityAds01 : MonoBehaviour {
    public void ShowRewardedAd()
    {
        // When no ad is ready, nothing is shown and no callback ever runs.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                //HintOpen処理
                StartCoroutine("HintOpen");
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
    IEnumerator HintOpen()
    {
        // 0.01秒待つ
        yield return new WaitForSeconds(0.01f);
        Debug.Log("HintVeilOff");
        // GameObject.Find returns only active objects. If any of the three is already inactive or
        // missing, Find returns null and the SetActive after it throws.
        GameObject hintconfirm = GameObject.Find("HintConfirm");
        hintconfirm.SetActive(false);
        GameObject hintconfirmback = GameObject.Find("HintConfirmBack");
        hintconfirmback.SetActive(false);
        GameObject hintveil = GameObject.Find("HintVeil");
        hintveil.SetActive(false);
    }
}
