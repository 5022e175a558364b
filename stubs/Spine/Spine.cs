/*
 * Stand-in for the Spine runtime and Spine-Unity (namespaces Spine, Spine.Unity): only what the
 * game's code calls, with no drawing. A SkeletonDataAsset has no skeleton file here, so its
 * SkeletonData lists no animations. AnimationState keeps one entry per track: SetAnimation
 * replaces it, AddAnimation queues after the last entry (a delay of 0 or less means when the
 * previous one ends). Every animation lasts 1 s; an entry fires Complete (its own handlers, then
 * the state's) when it reaches the end, each second again if it loops. SkeletonGraphic's Update
 * advances its AnimationState by Time.deltaTime; Initialize(true) makes a new AnimationState.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Animation
    {
        public string Name;
        public float Duration = 1f;
        public Animation(string name) { Name = name; }
    }

    public class SkeletonData
    {
        public List<Animation> Animations = new List<Animation>();
    }

    public class TrackEntry
    {
        public int TrackIndex;
        public Animation Animation;
        public bool Loop;
        public float Delay, TrackTime;
        internal float nextComplete;
        internal TrackEntry next;
        public event AnimationState.TrackEntryDelegate Complete;
        internal void OnComplete() { if (Complete != null) Complete(this); }
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public event TrackEntryDelegate Complete;
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        static TrackEntry NewEntry(int trackIndex, string animationName, bool loop)
        {
            Animation a = new Animation(animationName);
            return new TrackEntry { TrackIndex = trackIndex, Animation = a, Loop = loop, nextComplete = a.Duration };
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry e = NewEntry(trackIndex, animationName, loop);
            tracks[trackIndex] = e;
            return e;
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry last;
            if (!tracks.TryGetValue(trackIndex, out last)) return SetAnimation(trackIndex, animationName, loop);
            while (last.next != null) last = last.next;
            TrackEntry e = NewEntry(trackIndex, animationName, loop);
            e.Delay = delay <= 0 ? Mathf.Max(last.Animation.Duration + delay, 0f) : delay;
            last.next = e;
            return e;
        }

        public void ClearTracks() { tracks.Clear(); }

        public void Update(float delta)
        {
            foreach (int i in new List<int>(tracks.Keys))
            {
                TrackEntry e;
                if (!tracks.TryGetValue(i, out e)) continue;
                e.TrackTime += delta;
                while (e.TrackTime >= e.nextComplete)
                {
                    e.nextComplete = e.Loop ? e.nextComplete + e.Animation.Duration : float.MaxValue;
                    e.OnComplete();
                    if (Complete != null) Complete(e);
                    TrackEntry now;
                    if (!tracks.TryGetValue(i, out now) || now != e) break;
                }
                TrackEntry cur;
                if (tracks.TryGetValue(i, out cur) && cur == e && e.next != null && e.TrackTime >= e.next.Delay)
                {
                    e.next.TrackTime = e.TrackTime - e.next.Delay;
                    tracks[i] = e.next;
                }
            }
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
        SkeletonData data;
        public SkeletonData GetSkeletonData(bool quiet)
        {
            if (data == null) data = new SkeletonData();
            return data;
        }
    }

    public class SkeletonGraphic : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public AnimationState AnimationState { get; private set; } = new AnimationState();
        public SkeletonData SkeletonData { get { return skeletonDataAsset == null ? null : skeletonDataAsset.GetSkeletonData(false); } }

        public void Initialize(bool overwrite)
        {
            if (overwrite) AnimationState = new AnimationState();
        }

        void Update()
        {
            AnimationState.Update(Time.deltaTime);
        }
    }
}
