/*
 * Shows an illustration step by step. CGShow loads one static image, one Spine skeleton and one
 * background per CG data row, and creates a CGAniamtionPlay for each CGState. The CGJT player gets
 * only the static image; every other player gets a loop animation, an intro animation named as the
 * loop plus the order suffix, and matching sounds. RefreshObject hands the same UI components to
 * all five players and RefreshData loads the assets into them; both need InitCGInfo first. Each
 * ChangeCurrentCGshowState call moves to the next state, stopping at ALLAnimaiton, and plays it.
 * The loop sound after an intro is scheduled through TimeManager's delayed actions, keyed by the
 * loop sound name.
 */
using System.Collections;
using System.Collections.Generic;
using Game.Data;
using Game.StaticData;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;


public class CGAniamtionPlay
{
    public  int ID;
   
    public string CGName;

    public SkeletonGraphic m_SkeletonGraphic;
    public Image m_StaticImage;
    public Image m_Bg_Image;

    private string m_OrderAnimation;
    private string m_LoopAnimation;

    private string OrderSound {set;get;}
    private string LoopSound;

    private Sprite m_Sprite_BG;
    private Sprite m_Sprite_StateImage;

    public void InitComponent(SkeletonGraphic skeletonGraphic, Image staticImage, Image bg_Image)
    {
        m_SkeletonGraphic = skeletonGraphic;
        m_StaticImage = staticImage;
        m_Bg_Image = bg_Image;
    }


    public void InitMaterial(string cgName, string loopAnimation, string orderAnimation,Sprite sprite_BG,Sprite sprite_StateImage)
    {
       
        CGName = cgName;
        m_LoopAnimation = loopAnimation;
        m_OrderAnimation = orderAnimation;
        m_Sprite_BG = sprite_BG;
        m_Sprite_StateImage = sprite_StateImage;
    }

    public void InitAniAudio(string loopSound)
    {
        // The order sound name is the loop sound name plus the same suffix used for intro
        // animation names.
        OrderSound = loopSound + ResourcePath.CGSpineOrder;
        LoopSound = loopSound;
    }

    public void PlayAnimation()
    {
        // A player given a static sprite shows just the image and hides the skeleton and
        // background.
        if (m_Sprite_StateImage!=null)
        {

            m_StaticImage.enabled = true;
            m_Bg_Image.enabled = false;
            this.m_SkeletonGraphic.enabled = false;
        }
        else
        {

            m_StaticImage.enabled = false;
            m_Bg_Image.enabled = true;
            this.m_SkeletonGraphic.enabled = true;
            // With an intro animation, the intro plays once and the loop is queued right after it.
            // Without one, the loop animation and loop sound start at once.
            if (this.m_SkeletonGraphic.SkeletonData.Animations.Exists(p=>p.Name==m_OrderAnimation))
            {
                // The intro sound's returned length becomes the delay before the loop sound
                // starts. Because AddDely skips delays of zero or less and IDs already queued, the
                // loop sound is not scheduled in those cases.
                float time = Singletone<AudioManager>.Instance.PlayCGSoundForOrder(CGName, OrderSound, false);
                PlayDelyLoop(time);
                Singletone<AudioManager>.Instance.EASound(CGName, OrderSound, false);
                this.m_SkeletonGraphic.AnimationState.SetAnimation(0, m_OrderAnimation, false).Complete += CGShow_Complete;
                // Spine raises Complete at the end of each loop cycle, so this handler runs on
                // every cycle.
                this.m_SkeletonGraphic.AnimationState.AddAnimation(0, m_LoopAnimation, true, 0f).Complete += CGShow_Complete;
            }
            else
            {
                Singletone<AudioManager>.Instance.PlayCGSound(CGName, LoopSound, true);
                Singletone<AudioManager>.Instance.EASound(CGName, LoopSound, false);
                this.m_SkeletonGraphic.AnimationState.SetAnimation(0, m_LoopAnimation, true).Complete += CGShow_Complete;
            }
        }
    }

    IEnumerator PlayLoop(float time)
    {
        yield return new WaitForSeconds(time);
        Singletone<AudioManager>.Instance.PlayCGSound(CGName, LoopSound, true);
    }


    void PlayDelyLoop(float time)
    {
        Singletone<TimeManager>.Instance.AddDely(LoopSound, () => 
        {
            Singletone<AudioManager>.Instance.PlayCGSound(CGName, LoopSound, true);
        }, time);
    }

    public void InterruptPlayLoop()
    {
        // Cancels the pending loop sound if its delay has not yet run out; StopDaly ignores a null
        // or empty key.
        Singletone<TimeManager>.Instance.StopDaly(LoopSound);
    }


    private void CGShow_Complete(Spine.TrackEntry trackEntry)
    {
        Singletone<AudioManager>.Instance.EASound(CGName, LoopSound, false);
    }
}



public class CGShow
{
    public int ID;

    public int talkEventID;
   
    public CGAnimation_Data cGAnimation_Data;
   

    /// <summary>
    /// 一图 二Idle 三動作
    /// </summary>
    public  CGState m_cGState = CGState.CGJT;

    public SkeletonGraphic m_SkeletonGraphic;
    public Image m_StaticImage;
    public Image m_Bg_Image;

    private Spine.Unity.SkeletonDataAsset m_skeletonDataAsset;
    private Sprite m_Sprite_BG;
    private Sprite m_Sprite_StateImage;

    public Dictionary<CGState ,CGAniamtionPlay> CGAnimationPlayDic= new Dictionary<CGState, CGAniamtionPlay>();

   
    public void RefreshObject(SkeletonGraphic skeletonGraphic, Image StaticImage,Image BgImage)
    {
        m_SkeletonGraphic = skeletonGraphic;
        m_StaticImage = StaticImage;
        m_Bg_Image = BgImage;


        // Indexes the dictionary, so InitCGInfo must already have added all five states.
        this.CGAnimationPlayDic[CGState.CGJT].InitComponent(skeletonGraphic, StaticImage, BgImage);
        this.CGAnimationPlayDic[CGState.CGLT].InitComponent(skeletonGraphic, StaticImage, BgImage);
        this.CGAnimationPlayDic[CGState.CGCY].InitComponent(skeletonGraphic, StaticImage, BgImage);
        this.CGAnimationPlayDic[CGState.CGYT].InitComponent(skeletonGraphic, StaticImage, BgImage);
        this.CGAnimationPlayDic[CGState.ALLAnimaiton].InitComponent(skeletonGraphic, StaticImage, BgImage);
    }

    public void RefreshData()
    {
        m_StaticImage.overrideSprite = m_Sprite_StateImage;
        m_SkeletonGraphic.skeletonDataAsset = m_skeletonDataAsset;
        // Initialize(true) rebuilds the skeleton for the newly assigned data asset.
        m_SkeletonGraphic.Initialize(true);
        m_Bg_Image.overrideSprite = this.m_Sprite_BG;
    }

    public void InitCGInfo()
    {
        m_Sprite_StateImage = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGImage(ResourcePath.CGImageBundleName, cGAnimation_Data.CG1Ani_Name_JT);


        this.m_skeletonDataAsset = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGAnimation(cGAnimation_Data.CGName + "/", cGAnimation_Data.CGName + ResourcePath.CGSpine);
        // Loads the skeleton data now; passing true keeps it quiet on errors.
        this.m_skeletonDataAsset.GetSkeletonData(true);
        this.m_Sprite_BG = Singletone<ResourceLoadManager>.Instance.ResourceLoadCGBGImage(cGAnimation_Data.CGName + "/", cGAnimation_Data.CG_BG_Name);


        // Dictionary.Add throws on a repeated key, so InitCGInfo can run only once per instance.
        this.CGAnimationPlayDic.Add(CGState.CGJT, new CGAniamtionPlay());
        this.CGAnimationPlayDic.Add(CGState.CGCY, new CGAniamtionPlay());
        this.CGAnimationPlayDic.Add(CGState.CGLT, new CGAniamtionPlay());
        this.CGAnimationPlayDic.Add(CGState.CGYT, new CGAniamtionPlay());
        this.CGAnimationPlayDic.Add(CGState.ALLAnimaiton, new CGAniamtionPlay());




        // CGJT gets no name, animations or sounds, so its player only ever shows the static image.
        this.CGAnimationPlayDic[CGState.CGJT].InitMaterial(null, null, null,null,m_Sprite_StateImage);
        this.CGAnimationPlayDic[CGState.CGCY].InitMaterial(cGAnimation_Data.CGName, cGAnimation_Data.CG2Ani_Name_CY, cGAnimation_Data.CG2Ani_Name_CY + ResourcePath.CGSpineOrder,m_Sprite_BG,null);
        this.CGAnimationPlayDic[CGState.CGCY].InitAniAudio(cGAnimation_Data.CG_Sound_CY);

        this.CGAnimationPlayDic[CGState.CGLT].InitMaterial(cGAnimation_Data.CGName, cGAnimation_Data.CG3Ani_Name_LT, cGAnimation_Data.CG3Ani_Name_LT + ResourcePath.CGSpineOrder,m_Sprite_BG,null);
        this.CGAnimationPlayDic[CGState.CGLT].InitAniAudio(cGAnimation_Data.CG_Sound_LT);

        this.CGAnimationPlayDic[CGState.CGYT].InitMaterial(cGAnimation_Data.CGName, cGAnimation_Data.CG4Ani_Name_YT, cGAnimation_Data.CG4Ani_Name_YT + ResourcePath.CGSpineOrder, m_Sprite_BG,null);
        this.CGAnimationPlayDic[CGState.CGYT].InitAniAudio(cGAnimation_Data.CG_Sound_YT);


        this.CGAnimationPlayDic[CGState.ALLAnimaiton].InitMaterial(cGAnimation_Data.CGName, cGAnimation_Data.CG5Ani_Name_ALL, cGAnimation_Data.CG5Ani_Name_ALL + ResourcePath.CGSpineOrder, m_Sprite_BG,null);
        this.CGAnimationPlayDic[CGState.ALLAnimaiton].InitAniAudio(cGAnimation_Data.CG_Sound_ALL);



    }



    public void ChangeCurrentCGshowState()
    {
        // Stops at ALLAnimaiton; further calls replay that state.
        if (m_cGState < CGState.ALLAnimaiton)
        {
            m_cGState++;
        }

        CGAnimationPlayDic[m_cGState].PlayAnimation();

        if (m_cGState >= CGState.ALLAnimaiton)
        {
            // Reached on every call once the state is ALLAnimaiton, so the stage is marked passed
            // and saved again each time.
            Singletone<StageManager>.Instance.CureentStage.ChageStageState(StageStateType.Pass);
            Singletone<StageManager>.Instance.UpdateStageForGame();
            Singletone<SaveWrite>.Instance.AutoSave();
        }
    }
}
