/*
 * Loads the game's art, sounds and prefabs through Resources by folder and name. ResourcePath
 * holds the folders, prefab names and name parts the scripts ask for.
 */
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Folder constants end in a slash so that a name can follow directly. The other entries are name
/// parts joined to an ID: StageWidget asks for CGImageBundleName + StageHeadRole + the CG's ID, so
/// an ID of 3 loads "CGImage/StageHeadRole_3".
/// </summary>
public class ResourcePath
{
    public const string AudioBundleName = "Audio/";
    public const string CGImageBundleName = "CGImage/";
    public const string ObjectBundleName = "Object/";
    public const string StageLand = "StageLand/";
    public const string Sprite = "Sprite/";
    public const string CGSpine = "_SkeletonData";
    public const string CGSpineOrder = "_Order";
    public const string Guide = "Guide";
    public const string StageHeadRole = "StageHeadRole_";
    public const string StageHeadRole_Special = "StageHeadRole_Special";
    public const string StageSave = "StageSave_";
    public const string StageSaveDefault = "StageSave_Default";
    public const string Box = "Box";
    public const string BoxGold = "BoxGold";
    public const string BoxHideGold = "BoxHideGold";
    public const string Boss = "Boss";
    public const string FinishGirl = "FinishGirl";
    public const string PlayerP = "Player";
    public const string MapLand = "MapLand";
    public const string FullLand = "FullLand";
    public const string SpecialLand = "SpecialLand";
    public const string MapWall = "MapWall";
    public const string MapUnland = "MapUnland";
    public const string MapPitfall = "MapPitfall";
}

/// <summary>
/// Each method makes one Resources.Load call on a path built by plain string joining, and nothing
/// is cached. A name that matches no asset of the asked type returns null, which the caller
/// receives.
/// </summary>
public class ResourceLoadManager : Singletone<ResourceLoadManager>
{
    /// <summary>
    /// The CG methods put CGAnimation in front of the caller's path and then the name, with no
    /// separator between them. A path "A/" with a name "B" gives "CGAnimation/A/B", so a folder
    /// path must carry its own slash.
    /// </summary>
    private const string UIPrefabs = "UIPrefabs/";
    private const string CGAnimation = "CGAnimation/";
    private const string Map = "Map/";

    public AudioClip ResourceLoadAudio(string bundleName, string name)
    {
        return Resources.Load<AudioClip>(bundleName + name);
    }

    public AudioClip ResourceLoadCGAudio(string path, string name)
    {
        return Resources.Load<AudioClip>(CGAnimation + path + name);
    }

    public SkeletonDataAsset ResourceLoadCGAnimation(string path, string name)
    {
        return Resources.Load<SkeletonDataAsset>(CGAnimation + path + name);
    }

    public Sprite ResourceLoadCGImage(string bundleName, string name)
    {
        return Resources.Load<Sprite>(bundleName + name);
    }

    public Sprite ResourceLoadCGBGImage(string path, string name)
    {
        return Resources.Load<Sprite>(CGAnimation + path + name);
    }

    public Sprite ResourceLoadLand(string bundleName, string name)
    {
        return Resources.Load<Sprite>(bundleName + name);
    }

    public Sprite ResourceLoadMap(string name)
    {
        return Resources.Load<Sprite>(Map + name);
    }

    /// <summary>
    /// The prefab loads as a GameObject but returns as Object. CreatePage and GetWidget pass it to
    /// Instantiate and cast the copy back with "as GameObject".
    /// </summary>
    public Object ResourceLoadUIPrefabs(string name)
    {
        return Resources.Load<GameObject>(UIPrefabs + name);
    }
}
