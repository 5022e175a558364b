/*
 * Holds one dialogue line read from a Talk_Data row: speaker and content values, the voice clip
 * name, and two flags where 0 means false and any other value true. Play swaps a CG Spine asset
 * into the given graphic and runs its "play" animation once. It keeps TalkManager.isCGplaying true
 * until the animation completes, which blocks advancing the dialogue meanwhile.
 */
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Talk类，每句对话。
/// </summary>
public class Talk{

    public Image rightRole;
    public Image leftRole;
    public Image middleRole;

    public Sprite Cg;
    public SkeletonDataAsset CG_SkeletonDataAsset;
    public int RightRoleA;
    public int LeftRoleA;
    public int MiddleRoleA;
    public int CgA;
    public bool isOpenImage;
    public int CurrentNpcName;
    public int ContentText;
    public string Sound;
    /// <summary>
    /// 声音是否loop
    /// </summary>
    public bool Isloop;

    public Talk(Talk_Data talk_Data)
    {
        CurrentNpcName = talk_Data.Name;
        ContentText = talk_Data.Content;
        Sound = talk_Data.Sound;
        if(talk_Data.IsOpenImage == 0)
        {
            isOpenImage=false;
        }
        else
        {
            isOpenImage = true;
        }
        if (talk_Data.IsLoop == 0)
        {
            Isloop = false;
        }
        else
        {
            Isloop = true;
        }
    }

    public void Play(SkeletonGraphic skeletonGraphic)
    {
        Singletone<TalkManager>.Instance.isCGplaying = true;
        Singletone<AudioManager>.Instance.InterruptCGSound();

        skeletonGraphic.skeletonDataAsset = CG_SkeletonDataAsset;
        skeletonGraphic.Initialize(true);
        skeletonGraphic.AnimationState.ClearTracks();
        skeletonGraphic.AnimationState.SetAnimation(0, "play", false);
        // Completion clears isCGplaying, which lets TalkManager.Next_Step_Talk advance again.
        skeletonGraphic.AnimationState.Complete += AnimationState_Complete;
    }

    private void AnimationState_Complete(TrackEntry trackEntry)
    {
        Singletone<TalkManager>.Instance.isCGplaying = false;
    }
}
