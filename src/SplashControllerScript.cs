/*
 * Runs the startup splash sequence. After a 3-second wait it plays the splash sound, animates the
 * logo and fades a black panel, then hides the splash screen, starts main-menu music, hides the
 * fade panel and initialises the leaderboard manager. The coroutines set shouldFadeOut and
 * shouldFadeIn, which tell RunFadingAnimation which way to move the panel's alpha. Nothing
 * animates until canShowSplashScreen is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SplashControllerScript : MonoBehaviour
{
    public GameObject splashScreen;
    public Image logoImage;
    public Sprite[] logoFrames;

    bool shouldFadeOut;
    bool shouldFadeIn;
    public GameObject fadePanel;


    AsyncOperation async;

	public GameObject soundManager;

	LeaderboardManager leaderboardManager;

    bool canShowSplashScreen;

	public AudioSource splashAudioSource;

    private float fps = 15f;

	// Use this for initialization
	void Awake ()
    {
        Application.targetFrameRate = 60;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;	

        canShowSplashScreen = false;
        StartCoroutine(ShouldShowSplashScreen());


		// Awake needs an object tagged LeaderboardManager in the scene; FadeOutMenuPanel later
		// calls InitializeLeaderboardManager on it.
		leaderboardManager = GameObject.FindGameObjectWithTag("LeaderboardManager").GetComponent<LeaderboardManager>();



	}

    IEnumerator ShouldShowSplashScreen()
    {
        yield return new WaitForSeconds(3f);
        canShowSplashScreen = true;

	    splashAudioSource.Play();


        ShowSplashScreen();
    }

    void ShowSplashScreen()
    {
        shouldFadeOut = true;
        shouldFadeIn = false;

        StartCoroutine("FadeOutSplashPanel");
    }


    /// <summary>
    /// Timeline from its start: 1 s of fade-out, a 2 s hold, 1 s of fade-in, then the splash is
    /// hidden and FadeOutMenuPanel fades out again for 1 s.
    /// </summary>
    IEnumerator FadeOutSplashPanel()
    {
        yield return new WaitForSeconds(1f);
        shouldFadeOut = false;

        yield return new WaitForSeconds(2f);
        shouldFadeIn = true;

        yield return new WaitForSeconds(1f);

        shouldFadeIn = false;

        StopCoroutine("FadeOutSplashPanel");
        splashScreen.SetActive(false);



        shouldFadeOut = true;
        StartCoroutine("FadeOutMenuPanel");

		soundManager.GetComponent<SoundManager>().PlayMainAudioBackgroundMusic(SoundManager.BackgroundMusicType.MAIN_MENU);
		soundManager.GetComponent<SoundManager>().CheckUserMusicSettings();

    }

    IEnumerator FadeOutMenuPanel()
    {
        yield return new WaitForSeconds(1f);

        shouldFadeOut = false;

        fadePanel.SetActive(false);

		leaderboardManager.InitializeLeaderboardManager();

    }

    private void RunFadingAnimation()
    {
        if (shouldFadeOut)
        {
            fadePanel.GetComponent<Image>().color = new Color(0, 0, 0, fadePanel.GetComponent<Image>().color.a - Time.deltaTime);
        }
        else if (shouldFadeIn)
        {
            fadePanel.GetComponent<Image>().color = new Color(0, 0, 0, fadePanel.GetComponent<Image>().color.a + Time.deltaTime);
        }

    }


    private void RunLogoAnimation()
    {
        // At 15 frames per second with 10 sprites, Time.time 2.5 gives 37.5 % 10 = 7.5, so index
        // 7.
        int index = (int)(Time.time * fps % logoFrames.Length);
        logoImage.sprite = logoFrames[index];
    }
    
    // Update is called once per frame
    void Update()
    {
        if (canShowSplashScreen)
        {
            RunFadingAnimation();
            RunLogoAnimation();
        }
    }
}
