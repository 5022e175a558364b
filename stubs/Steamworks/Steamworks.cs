/*
 * Stand-in for Steamworks.NET (namespace Steamworks): only what the game's code calls. There is
 * no Steam client here. SteamUserStats keeps the achievements set in memory and prints
 * "Achievement set: NAME" for each SetAchievement; StoreStats delivers, to the callbacks made
 * with Callback<T>.Create, a UserAchievementStored_t for each achievement set since the last
 * store (a plain unlock: max progress 0) and then a UserStatsStored_t. ClearAchievement removes
 * one. AppId_t is the plain app id wrapper.
 */
using System;
using System.Collections.Generic;

namespace Steamworks
{
    public struct AppId_t
    {
        public uint m_AppId;
        public AppId_t(uint value) { m_AppId = value; }
    }

    public struct UserStatsReceived_t { }

    public struct UserStatsStored_t { }

    public struct UserAchievementStored_t
    {
        public string m_rgchAchievementName;
        public uint m_nCurProgress;
        public uint m_nMaxProgress;
    }

    public sealed class Callback<T>
    {
        public delegate void DispatchDelegate(T param);
        static readonly List<Callback<T>> registered = new List<Callback<T>>();
        readonly DispatchDelegate func;

        Callback(DispatchDelegate func) { this.func = func; }

        public static Callback<T> Create(DispatchDelegate func)
        {
            Callback<T> c = new Callback<T>(func);
            registered.Add(c);
            return c;
        }

        internal static void Dispatch(T param)
        {
            foreach (Callback<T> c in registered.ToArray()) c.func(param);
        }
    }

    public static class SteamUserStats
    {
        static readonly HashSet<string> achieved = new HashSet<string>();
        static readonly List<string> unstored = new List<string>();

        public static bool SetAchievement(string pchName)
        {
            Console.WriteLine("Achievement set: " + pchName);
            if (achieved.Add(pchName)) unstored.Add(pchName);
            return true;
        }

        public static bool ClearAchievement(string pchName)
        {
            achieved.Remove(pchName);
            unstored.Remove(pchName);
            return true;
        }

        public static bool StoreStats()
        {
            string[] names = unstored.ToArray();
            unstored.Clear();
            foreach (string n in names)
                Callback<UserAchievementStored_t>.Dispatch(new UserAchievementStored_t { m_rgchAchievementName = n });
            Callback<UserStatsStored_t>.Dispatch(new UserStatsStored_t());
            return true;
        }
    }
}
