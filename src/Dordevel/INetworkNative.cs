/*
 * Native-ad operations that DordevelNativeWrapper drives: init, support check, loading, updates,
 * and ShowNative given a UI Image and Text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Dordevel
{
    public interface INetworkNative
    {
        void OnInitNative();
        void LoadNative();
        bool IsSupported();
        void OnUpdateNative();
        bool IsNativeLoaded();
        Action ShowNative(Image icon, Text label);
    }
}
