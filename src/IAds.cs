/*
 * Contract for showing and closing full-screen and banner ads, with an event raised when a
 * full-screen ad closes.
 */
using UnityEngine;

public interface IAds
{
    event FullScreenAdClosed  onFullScreenAdClosed;
    void TriggerFullScreenAdClosedEvent();
    void ShowFullScreenAd(string id, float time);
    void CloseFullScreenAd();
    void CloseBannerAd();
    void ShowBannerAd(string ID, AdmobAd.BannerAdType bannerType, AdmobAd.AdLayout position, int offsetX, int offsetY);
}
