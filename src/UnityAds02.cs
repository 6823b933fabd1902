/*
 * Shows a rewarded video ad if one is ready, and after a full viewing loads the title scene
 * following a 0.01-second wait. A skipped or failed ad is only logged.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class UnityAds02 : MonoBehaviour {
	
	public void ShowRewardedAd() {
		if (Advertisement.IsReady("rewardedVideo")) {
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
		}
	}
	
	private void HandleShowResult(ShowResult result) {
		switch (result) {
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			//FadeOut
			StartCoroutine ("toTitle");
			    break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}
    //voidじゃmethodcallに出ないってさ
    IEnumerator toTitle() {
        // 0.01秒待つ
        yield return new WaitForSeconds(0.01f);
        Debug.Log("Title");
        SceneManager.LoadScene("Title");
    }
}
