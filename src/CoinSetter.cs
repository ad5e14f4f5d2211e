/*
 * Every 5 seconds from Awake, credits each park's coins for the seconds since
 * PlayerData.LastTimeCoinsGot. Seconds that overlap the park's doubler window, which starts at its
 * doubler start time and lasts TimeToDoubleCoinsAfterVideo, are multiplied by DoublerForParkVideo.
 * The total is floored and added to PlayerData.Coins, and the timestamp moves to now. Parks are
 * loaded on the first call.
 */
using UnityEngine;
using System;

public class CoinSetter : MonoBehaviour
{
    private ParkInfo[] parks;

    // Use this for initialization
    void Awake()
    {
        InvokeRepeating("AddCoins", 0, 5);
    }

    private void AddCoins() {
        AddCoins(null);
    }

    private void AddCoins(Action<long> onAddedCoins) {
        if (parks == null) {
            parks = ServiceLocator.Instance.ResourceLoader.GetParksCollection();
        }

        long lastTime = Dordevel.PlayerData.LastTimeCoinsGot;
        long currentTime = Constants.Timestamp;

        // A first run with no stored time counts zero elapsed seconds, so it only records the
        // timestamp.
        if (lastTime == 0) {
            lastTime = currentTime;
        }

        float coins = 0f;
        for (int p = 0; p < parks.Length; p++) {
            long doublerStartTime = parks[p].GetDoublerStartTime();
            long doublerEndTime = doublerStartTime + Constants.TimeToDoubleCoinsAfterVideo;

            // A zero start time means no doubler, so every elapsed second counts at the base rate.
            if (doublerStartTime == 0) {
                long timeForNoDoubler = currentTime - lastTime;
                coins += parks[p].GetCoinsPerSeconds() * timeForNoDoubler;
                continue;
            } 

            // The interval splits into the time before the doubler window, inside it and after it.
            long diffStart = Max(0, Math.Min(currentTime, doublerStartTime) - lastTime);
            // Example: lastTime 100, currentTime 200, window 150 to 170. That gives 50 seconds
            // before, 20 inside and 30 after, so 100 seconds in all.
            long diffForDoublerApplied = Max(0, Math.Min(currentTime, doublerEndTime) - Max(lastTime, doublerStartTime));
            long diffAfterDoubler = Max(0, currentTime - Max(lastTime, doublerEndTime));

            coins += parks[p].GetCoinsPerSeconds() * diffAfterDoubler + parks[p].GetCoinsPerSeconds() * diffStart;
            coins += parks[p].GetCoinsPerSeconds() * diffForDoublerApplied * Constants.DoublerForParkVideo;
        }

        if (coins > 0) {
            // The fractional part is dropped, yet LastTimeCoinsGot still advances, so those
            // fractions are not carried over.
            long rounded = (long)Mathf.Floor(coins);
            if (onAddedCoins != null) {
                onAddedCoins(rounded);
            }
            Dordevel.PlayerData.Coins += rounded;
        }
        Dordevel.PlayerData.LastTimeCoinsGot = currentTime;
    }

    /// <summary>
    /// Maximum of two longs, used to clamp the interval pieces at zero.
    /// </summary>
    private long Max(long a, long b) {
        return a > b ? a : b;
    }
}
