/*
 * Runs the startup loading screen in three timed stages, each filling its own slider: an in-app
 * wait, a start-ad wait, then async loading of scene index 1 with activation held back. Without
 * internet it shows a panel and polls every second, resuming at the stage stored in function. Once
 * loading reaches 0.9, it either shows the start ad, whose finish event allows activation, or
 * activates directly. The screen stays awake until activation.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Blog;

public class StartLoading : MonoBehaviour {

	public Slider loadingBarInApp;
	public Slider loadingBarStartAd;
	public Slider loadingBarScene;
	public float inAppTime;
	public float inAppTimeShort;
	public float startAdTime;
	public float startAdTimeShort;
	bool useLongTimeAd;
	bool enabledAds;
	AsyncOperation asyncOperation;
	bool startAdReady;
	/// <summary>
	/// Stage to resume when internet returns: 0 restarts the in-app wait, and 1 restarts the
	/// start-ad wait with long timing.
	/// </summary>
	int function;
	int oldTimeout;
	bool callOnce;


	void Start () {
		Blog.GlobalVariables.isFirstSceneLoaded = true;
		oldTimeout = Screen.sleepTimeout;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		loadingBarInApp.value = 0;
		loadingBarStartAd.value = 0;
		loadingBarScene.value = 0;
		// These handlers are removed in OnDestroy.
		ZenvirixCMS.OnStartAdFinished += EnableSceneActivation;
		ZenvirixCMS.OnStartAdReady += SetStartAdReady;
		if (InternetManager.instance.HasInternet())
		{
			StartCoroutine(WaitForInApp());
		}
		else
		{
			function = 0;
			InternetManager.instance.EnableNoInternetPanel(true);
			StartCoroutine(CheckingForInternet());
		}
	}

	IEnumerator CheckingForInternet()
	{
		while (true)
		{
			if (InternetManager.instance.HasInternet())
			{
				InternetManager.instance.EnableNoInternetPanel(false);
				ContinueCoroutines();
				break;
			}
			else
			{
				yield return new WaitForSeconds(1);
			}
		}
	}

    public void ContinueCoroutines()
	{
		switch (function)
		{
			case 0:
				StartCoroutine(WaitForInApp());
				break;
			case 1:
				useLongTimeAd = true;
				StartCoroutine(WaitForStartAd());
				break;
		}
	}

	IEnumerator WaitForInApp()
	{
		float currentTime = 0;
		float percentage;
		float maxTime;
		if (InternetManager.instance.HasInternet())
		{
			// Slider step per 0.01 s tick. With inAppTime 2, 1 / (2 / 0.01) = 0.005, so 200 ticks
			// fill the bar.
			percentage = 1 / (inAppTime / 0.01f);
			maxTime = inAppTime;
		}
		else
		{
			percentage = 1 / (inAppTimeShort / 0.01f);
			maxTime = inAppTimeShort;
		}
		while (currentTime < maxTime)
		{
			yield return new WaitForSeconds(0.01f);
			currentTime += 0.01f;
			loadingBarInApp.value += percentage;
		}

		// Online goes straight to the ad stage. Offline with ads enabled waits for internet.
		// Offline without ads continues with the short timing.
		useLongTimeAd = InternetManager.instance.HasInternet();
		enabledAds = InAppPurchaser.Instance.CheckToEnableAds();
		if (useLongTimeAd)
		{
			StartCoroutine(WaitForStartAd());
		}
		else
		{
			if (enabledAds)
			{
				function = 1;
				InternetManager.instance.EnableNoInternetPanel(true);
				StartCoroutine(CheckingForInternet());
			}
			else
			{
				StartCoroutine(WaitForStartAd());
			}
		}
	}


	IEnumerator WaitForStartAd()
	{
		float currentTime = 0;
		float percentage;
		float maxTime;
		if (useLongTimeAd && enabledAds)
		{
			percentage = 1 / (startAdTime / 0.01f);
			maxTime = startAdTime;
		}
		else
		{
			percentage = 1 / (startAdTimeShort / 0.01f);
			maxTime = startAdTimeShort;
		}
		float checkTime = 1;
		while (currentTime < maxTime)
		{
			yield return new WaitForSeconds(0.01f);
			currentTime += 0.01f;
			loadingBarStartAd.value += percentage;
			if (!startAdReady)
			{
				// While the ad is not ready, asks about once per elapsed second whether the Start
				// ad is loaded. Once SetStartAdReady fires, the bar jumps full and the wait ends.
				if ( currentTime > checkTime )
				{
					checkTime++;
					ZenvirixCMS.Instance.IsActionLoaded("Start");
				}
			}
			else
			{
				currentTime = maxTime;
				loadingBarStartAd.value = 1;
			}
		}
		StartCoroutine(LoadScene());
	}

	IEnumerator LoadScene()
	{
		asyncOperation = SceneManager.LoadSceneAsync(1);
		// With activation held, Unity's progress stops at 0.9, so the check below marks the end of
		// loading.
		asyncOperation.allowSceneActivation = false;

		while (!asyncOperation.isDone)
		{
			yield return null;
			loadingBarScene.value = asyncOperation.progress;
			if ( asyncOperation.progress >= 0.9f && !callOnce )
			{
				// callOnce keeps the ad or activation from being triggered again on later frames.
				callOnce = true;
				if (useLongTimeAd)
				{
					ZenvirixCMS.Instance.StartAd("Start");
				}
				else
				{
					Screen.sleepTimeout = oldTimeout;
					asyncOperation.allowSceneActivation = true;
				}
			}
		}
	}

	void EnableSceneActivation()
	{
		Screen.sleepTimeout = oldTimeout;
		// The ad can finish before LoadScene has created the operation; in that case only the
		// sleep timeout is restored.
		if (asyncOperation != null)
		{
			asyncOperation.allowSceneActivation = true;
		}
	}

	void SetStartAdReady()
	{
		startAdReady = true;
	}

	private void OnDestroy()
	{
		ZenvirixCMS.OnStartAdFinished -= EnableSceneActivation;
		ZenvirixCMS.OnStartAdReady -= SetStartAdReady;
	}
}
