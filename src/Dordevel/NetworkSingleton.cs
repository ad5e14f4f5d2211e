/*
 * Chooses which ad network serves native ads. NetworksFactory creates one cached wrapper per
 * AdNetwork value on first request and uses a shared dummy for any other value. NetworkSingleton
 * returns itself as a capability interface, or the dummy's when it lacks one.
 * DordevelNativeWrapper initializes and loads the supported networks, then Show rotates through
 * them and throttles repeat shows.
 */
using System;
using GoogleMobileAds;
using UnityEngine;
using UnityEngine.UI;

namespace Dordevel
{
    /// <summary>
    /// Each getter returns this object when its concrete type implements the interface, and the
    /// dummy wrapper's otherwise.
    /// </summary>
    public class NetworkSingleton
    {
        public INetworkInterstitial GetInterstitial()
        {
            return (this as INetworkInterstitial) ?? NetworksFactory.GetDummy().GetInterstitial();
        }

        public INetworkRewarded GetRewarded()
        {
            return (this as INetworkRewarded) ?? NetworksFactory.GetDummy().GetRewarded();
        }

        public INetworkNative GetNative()
        {
            return (this as INetworkNative) ?? NetworksFactory.GetDummy().GetNative();
        }
    }


    public static class NetworksFactory
    {
        private static DummyNetwork instanceDummyNetwork;
        private static AdmobNetwork instanceAdmobNetwork;
        private static DordevelNetwork instanceDordevelAds;

        /// <summary>
        /// Admob and DordevelAds get one instance each, made on the first call; every other value
        /// maps to the dummy.
        /// </summary>
        public static NetworkSingleton GetWrapperFor(AdNetwork network)
        {
            switch (network)
            {
                case AdNetwork.Admob:
                {
                    return instanceAdmobNetwork ?? (instanceAdmobNetwork = new AdmobNetwork());
                }
                
                default:
                {
                    return GetDummy();
                }
                
                case AdNetwork.DordevelAds:
                {
                    return instanceDordevelAds ?? (instanceDordevelAds = new DordevelNetwork());
                }
            }
        }
        public static NetworkSingleton GetDummy()
        {
            return instanceDummyNetwork ?? (instanceDummyNetwork = new DummyNetwork());
        }
    }
    
    public class DordevelNativeWrapper
    {
        /// <summary>
        /// Grows by one for each network tried and is read modulo the queue length.
        /// </summary>
        private int _currentNetwork;
        private readonly AdNetwork[] _networksQueue;

        private readonly System.Collections.Generic.Dictionary<AdNetwork, NetworkSingleton> _networkWrappers =
            new System.Collections.Generic.Dictionary<AdNetwork, NetworkSingleton>();

        private float _lastTimeShown = float.MinValue;
        private Action _lastReturnedAction;

        /// <summary>
        /// Seconds between real shows, compared with Time.time; the constructor always overwrites
        /// this 15.
        /// </summary>
        private readonly int NativeMinimalShowRate = 15;


        public DordevelNativeWrapper(int nativeMinimalRefreshRate)
        {
            NativeMinimalShowRate = nativeMinimalRefreshRate;
            var queue = new AdNetwork[] {AdNetwork.DordevelAds, AdNetwork.Admob};
            for (var i = 0; i < queue.Length; i++)
            {
                if (!_networkWrappers.ContainsKey(queue[i]))
                {
                    var wrapper = NetworksFactory.GetWrapperFor(queue[i]);
                    // Initialization runs before the support check, so unsupported networks are
                    // initialized but never stored.
                    wrapper.GetNative().OnInitNative();
                    if(!wrapper.GetNative().IsSupported())
                       continue;
                    _networkWrappers.Add(queue[i], wrapper);
                }
            }


            _networksQueue = queue;
            _currentNetwork = 0;
            Load();
        }

        private void Load()
        {
            foreach (var networkWrapper in _networkWrappers)
            {
                if (!networkWrapper.Value.GetNative().IsSupported())
                    continue;
                Debug.Log("Begin load native: " + networkWrapper.Key);
                networkWrapper.Value.GetNative().LoadNative();
            }
        }

        public Action Show(Image icon, Text label)
        {
            // With a rate of 15 and a show at 100s, a call at 110s returns that show's action
            // again.
            if(Time.time < _lastTimeShown + NativeMinimalShowRate)
                return _lastReturnedAction;
            // Each slot is tried once, starting where the last call stopped: from 0, an unloaded
            // DordevelAds moves the counter to 1, then a loaded Admob is shown and leaves it at 2,
            // so the next try starts at DordevelAds.
            for (var i = 0; i < _networksQueue.Length; i++)
            {
                var currQueue = _networksQueue[_currentNetwork % _networksQueue.Length];
                foreach (var pair in _networkWrappers)
                {
                    if (currQueue != pair.Key) continue;
                    if(!pair.Value.GetNative().IsSupported())
                        continue;
                    if (!pair.Value.GetNative().IsNativeLoaded())
                        continue;

                    Debug.Log("Show native: " + currQueue);
                    _currentNetwork += 1;
                    _lastTimeShown = Time.time;
                    _lastReturnedAction = pair.Value.GetNative().ShowNative(icon, label);
                    return _lastReturnedAction;
                }

                // The network is absent, unsupported or not loaded, so go on to the next slot.
                _currentNetwork += 1;
            }

            // Nothing was loaded; the counter rose by the queue length, so the next call starts at
            // the same slot.
            return null;
        }

        public void OnUpdate()
        {
            foreach (var netWrapper in _networkWrappers)
            {
                netWrapper.Value.GetNative().OnUpdateNative();
            }
        }
    }
}
