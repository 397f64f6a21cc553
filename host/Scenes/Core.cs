// Scene files of the start, the loading screens and home: the objects and serialized fields the
// scripts look up, with blank art.
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

public static partial class Scenes
{
    static void Application() => Kit.Build(@"
Application : ApplicationScene
UI Root : UIRoot
UI Root/Camera : Camera UICamera
UI Root/Splash/Anchor : UIAnchor{side=BottomLeft}
UI Root/Splash/Libiigame : UISprite{spriteName=logo}
UI Root/Splash/Libiigame/left01 : UISprite{spriteName=left01}
UI Root/Splash/Libiigame_1 : UISprite{spriteName=logo}
UI Root/Splash/Libiigame_1/left01 : UISprite{spriteName=left01}");

    static void Loading1() => Kit.Build("Loading1 : Animator Loading1 LoadingScene");

    static void Loading2() => Kit.Build(@"
LoadingRoot : Animator Loading2 LoadingScene
LoadingRoot/icon : SpriteRenderer
LoadingRoot/Anchor : UIAnchor");

    static void LoadingFade01() => Kit.Build(@"
LoadingRoot : LoadingFade01 LoadingScene
LoadingRoot/Widget : UIWidget");

    static void TestPBase() => Kit.Build("PBase : TestPBase");

    static void LoadingBlankScene() => Kit.Build("LoadingBlank : LoadingBlankScene");

    static void P201_Home()
    {
        Kit.Build(@"
UI Root : UIRoot
UI Root/Camera : Camera UICamera
UI Root/Screen_Center : UIWidget
title : SkeletonAnimation
Art : PlayableDirector
frontLayer/start : UISprite BoxCollider2D
frontLayer/p201_start : ParticleSystem
frontLayer/name : UISprite{spriteName=name} CandyLocalize
frontLayer/logo : SwitchObjectByLanguage
frontLayer/logo/logo@cn : UISprite
frontLayer/logo/logo@en : UISprite
PBase : P201Scene");
        Timeline("Art", "titleState", "title_active", "titleState_cn", "title_active_cn");
    }

    static void Prefabs_Home()
    {
        Kit.Prefab("UI/GeneralUI/Prefabs/HomeToolbar", @"
HomeToolbar : HomeToolbar{mForParentBtn=forParent; mInfoBtn=info; mStoreBtn=store; mMusicBtn=sound}
HomeToolbar/forParent : UISprite BoxCollider2D
HomeToolbar/forParent/@ui:forParent : UILabel
HomeToolbar/info : UISprite BoxCollider2D
HomeToolbar/store : UISprite BoxCollider2D
HomeToolbar/sound : UISprite BoxCollider2D
HomeToolbar/Anchor : UIAnchor{side=BottomRight}");
    }

    // A director's timeline with named, empty tracks (it ends at once unless a scene gives them clips).
    static TimelineAsset Timeline(string director, params string[] tracks)
    {
        var timeline = ScriptableObject.CreateInstance<TimelineAsset>();
        foreach (var name in tracks) timeline.CreateTrack<TrackAsset>(null, name);
        GameObject.Find(director).GetComponent<PlayableDirector>().playableAsset = timeline;
        return timeline;
    }
}
