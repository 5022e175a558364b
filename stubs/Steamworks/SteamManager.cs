/*
 * Stand-in for Steamworks.NET's SteamManager helper behaviour (global namespace). As in
 * Steamworks.NET, asking for Initialized creates a "SteamManager" GameObject with this behaviour
 * if there is none yet; its Awake stands for a successful Steam start, so Initialized is true from
 * then on.
 */
using UnityEngine;

public class SteamManager : MonoBehaviour
{
    static SteamManager s_instance;
    bool m_bInitialized;

    static SteamManager Instance
    {
        get { return s_instance != null ? s_instance : new GameObject("SteamManager").AddComponent<SteamManager>(); }
    }

    public static bool Initialized { get { return Instance.m_bInitialized; } }

    void Awake()
    {
        s_instance = this;
        m_bInitialized = true;
    }
}
