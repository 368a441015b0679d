/*
 * Shows a full-screen ad on launch. When the ad manager reports the ad closed, it unsubscribes,
 * loads the title screen and starts the GoogleGPGS login.
 */
using UnityEngine;


public class Preloader : GenericInterfaceController {
    AdvertisementManager ads;
    // Use this for initialization
    public override void Start() {
        base.Start();
        ads = GameObject.Find("AdvertisementManager").GetComponent<AdvertisementManager>();
        ads.ShowFullScreenAd(AdsSettings.bannerPreloader, 10f);
        ads.onFullScreenAdClosed += GoToNextScene;
    }

    private void GoToNextScene() {
        // Skips the unsubscribe if the ad manager object has already been destroyed.
        if (ads) {
            ads.onFullScreenAdClosed -= GoToNextScene;
        }
        GameManager.Instance.GetAssetLoader().LoadNewScene(SceneNames.TitleScreen, true, LoadingDirection.TopToBottom, LoadingGraphics.LoadingPrefab.ToString());
        GoogleGPGS.Instance().Login();
    }
}
