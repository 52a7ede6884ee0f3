/*
 * Contract for Adjust SDK calls: start takes an AdjustConfig, events go through trackEvent, and
 * getGoogleAdId returns its value through a callback rather than as a return value.
 */
using System;
using UnityEngine;

namespace com.adjust.sdk
{
    public interface IAdjust
    {
        bool isEnabled();

        void onPause();

        void onResume();

        void sendFirstPackages();

        void setEnabled(bool enabled);

        void setOfflineMode(bool enabled);

        void setDeviceToken(string deviceToken);

        void start(AdjustConfig adjustConfig);

        void trackEvent(AdjustEvent adjustEvent);

        string getIdfa();

        void setReferrer(String referrer);

        void getGoogleAdId(Action<string> onDeviceIdsRead);
    }
}
