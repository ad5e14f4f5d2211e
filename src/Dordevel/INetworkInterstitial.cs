/*
 * Interstitial-ad operations a network offers: init, begin loading, readiness check, show and an
 * enabled check.
 */
namespace Dordevel
{
    public interface INetworkInterstitial
    {
        void OnInitInterstitial();
        void OnBeginLoadInterstitial();
        bool IsInterstitialReady();
        void ShowInterstitial();
        bool IsInterstitialEnabled();
    }
}
