/*
 * Shows a rewarded video ad if one is ready. When it is watched to the end, a coroutine
 * deactivates this component's own object after 0.1 seconds; skips and failures are only logged.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class UnityAds01_backup : MonoBehaviour {
	public void ShowRewardedAd(){
		if (Advertisement.IsReady ("rewardedVideo")) {
			var options = new ShowOptions{ resultCallback = HandleShowResult };
			Advertisement.Show ("rewardedVideo", options);
		}
	}

	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
                //HintOpen処理
                StartCoroutine ("HintOpen");
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}
    IEnumerator HintOpen()
    {
        // 0.1秒待つ
        yield return new WaitForSeconds(0.1f);
        Debug.Log("HintVeilOff");
        // Deactivation comes last because it also halts coroutines on this object.
        gameObject.SetActive(false);
    }
}
