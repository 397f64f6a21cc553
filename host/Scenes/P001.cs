// Scene files of the fly mini-games P001Fly1 and P002Fly2 (with its finish page P002Finish): the objects
// and serialized fields the scripts look up, the P001 levels, and blank art.
using UnityEngine;
using UnityEngine.Timeline;

public static partial class Scenes
{
    static void P001Fly1()
    {
        Kit.Build(@"
UI Root : UIRoot
UI Root/Camera : Camera UICamera
UI Root/progressbar2 : UISprite{width=400}
UI Root/candyicon : UISprite
UI Root/Screen_Top/ufo : UISprite
UI Root/handTip : UISprite FingerMoveTip
UI Root/circleTip : UISprite FingerCircleTip
-UI Root/StartEffect : UISprite
-UI Root/FinishEffect : UISprite
-UI Root/tips1Text : UILabel
-UI Root/tips2Text : UILabel
UI Root/GameMenu/home : UISprite UIButton BoxCollider2D
UI Root/NextBtn : UIPanel
UI Root/NextBtn/Next : UISprite UIButton BoxCollider2D
Art/Camera : Camera CinemachineBrain ParallaxScroll
Art/bg : SpriteRenderer
-Art/bgMask : Animator SpriteRenderer
Art/Game : PolygonCollider2D NGUIEventDelegate BoxCollider2D
Art/Game/Level
Art/candyLayer
Art/candyLayer/candy : Animator BoxCollider2D P001Candy
Art/candyLayer/candy/shield : Animator
Art/candyLayer/CM vcam : CinemachineVirtualCamera
Art/candyLayer/CM vcam/noise : CinemachineBasicMultiChannelPerlin{enabledField=false}
-Art/Obstacle
Art/Obstacle/building : P001Obstacle BoxCollider2D{size=4,1}
Art/Obstacle/building/house : SpriteRenderer BoxCollider2D
Art/Obstacle/sign : P001Sign BoxCollider2D{size=3,1}
Art/Obstacle/sign/board : Animator BoxCollider2D
Art/Obstacle/speedup : P001Speedup BoxCollider2D{size=2,1}
Art/Obstacle/speedup/star : SpriteRenderer BoxCollider2D
PBase : P001Fly");
        GameObject.Find("Art/Camera").tag = "MainCamera";
        GameObject.Find("Art/candyLayer/CM vcam").transform.localPosition = new Vector3(5, 0, -10);
        GameObject.Find("Art/Camera").GetComponent<ParallaxScroll>().targetObjectsRatio.Add(
            new ParallaxScroll.ParallaxRatio { target = GameObject.Find("Art/bg"), ratio = 0.8f });
        var fly = GameObject.Find("PBase").GetComponent<P001Fly>();
        fly.learningLevel = Level("sign");
        fly.levelList = new System.Collections.Generic.List<P001LevelConfig>
        {
            Level("building", "sign", "speedup", "building"),
            Level("sign", "building", "sign", "speedup"),
        };
    }

    static P001LevelConfig Level(params string[] obstacles) => new P001LevelConfig { level = new System.Collections.Generic.List<string>(obstacles) };

    static void Prefabs_P001()
    {
        Kit.Prefab("UI/P001Fly1/Prefabs/ufo", "ufo : SkeletonAnimation");
        Kit.Prefab("UI/P002Fly2/Prefabs/UfoBoss", "UfoBoss : SkeletonAnimation BoxCollider2D P002Ufo");
        Kit.Prefab("UI/P002Fly2/Prefabs/ball", "ball : CircleCollider2D P002Bullet");
    }

    static void P002Fly2()
    {
        Kit.Build(@"
UI Root : UIRoot
UI Root/Camera : Camera UICamera
-UI Root/BossInEffect : BossEffect
UI Root/BossInEffect/boss : UISprite
-UI Root/SuccessEffect : SuccessEffect
-UI Root/tutorial : Animator UISprite BoxCollider2D
UI Root/GameMenu/home : UISprite UIButton BoxCollider2D
Art/Camera : Camera CinemachineBrain
Art/Game : NGUIEventDelegate BoxCollider2D
Art/candy : Animator BoxCollider2D P002Candy{normalSpeed=0}
Art/candy/shield : Animator
Art/CM vcam : CinemachineVirtualCamera
Art/CM vcam/noise : CinemachineBasicMultiChannelPerlin{enabledField=false}
Art/icecream1 : SpriteRenderer BoxCollider2D P002Icecream
PBase : P002Fly");
        GameObject.Find("Art/Camera").tag = "MainCamera";
    }

    static void P002Finish()
    {
        Kit.Build(@"
UI Root : UIRoot
UI Root/Camera : Camera UICamera
UI Root/NextBtn : UIPanel
UI Root/NextBtn/Next : UISprite UIButton BoxCollider2D
Art : PlayableDirector
PBase : P002Finish");
        // The intro plays for 3 s: each track holds one clip of that length (the page's Next skips it).
        foreach (var track in Timeline("Art", "intro", "candy").GetOutputTracks())
            track.CreateClip<TrackAsset>().duration = 3;
    }
}
