/*
 * Plays the splash counter animation and, when it reaches its Done state, loads the next scene
 * once. Buyers, or builds with noPreloaderAds set, go straight to the title screen. Everyone else
 * goes to the preloader. A bottom-centred smart banner ad is requested in Awake, before Start
 * runs.
 */
using UnityEngine;

public class SplashScreen : GenericInterfaceController
{

    private Animator counterAnimator;
    private bool isCounting;

    void Awake()
    {
        AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.SmartBanner, AdmobAd.AdLayout.Bottom_Center, true);
    }

    public override void Start()
    {
        base.Start();
        isCounting = true;
        counterAnimator = transform.GetComponent<Animator>();
    }

    void Update()
    {
        // isCounting is false until Start has fetched the Animator, and again after the load is
        // issued, so Update does nothing then.
        if (!isCounting) return;
        // Waits until layer 0 of the Animator is in its Done state.
        if (!counterAnimator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Done")) return;
        // Clearing the flag first keeps the scene load from being requested again on later frames.
        isCounting = false;

        if (GameManager.Instance.GetGameStatus().savedProperties.hasBoughtSomething || GameManager.noPreloaderAds)
        {
            // This branch loads through GameManager's asset loader, while the preloader branch
            // uses the inherited loader field.
            GameManager.Instance.GetAssetLoader().LoadNewScene(SceneNames.TitleScreen, true,
                                                               LoadingDirection.TopToBottom,
                                                               LoadingGraphics.LoadingPrefab.ToString());
        }
        else
        {
            loader.LoadNewScene(SceneNames.Preloader, true, LoadingDirection.Default,
                                LoadingGraphics.LoadingPrefab.ToString());
        }
    }
}
