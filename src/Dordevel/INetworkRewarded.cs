/*
 * Rewarded-ad operations a network offers; initialization takes an Action<bool> callback, and
 * there are readiness, show and enabled checks.
 */
using System;

namespace Dordevel
{
    public interface INetworkRewarded
    {
        void OnInitRewarded(Action<bool> onComplete);
        void OnBeginLoadRewarded();
        bool IsRewardedReady();
        void ShowRewarded();
        bool IsRewardedEnabled();
    }
}
