// Scene files of the main page P101 (the room, its decoration layer and a camera cutscene) and the training page P102,
// with blank art; Clips (P006.cs) plays the part of the animation clips' events.
using Cinemachine;
using Cinemachine.Timeline;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

public static partial class Scenes
{
    /// <summary>
    /// P101 and P102 share this level board, inserted right after their camera line; it begins with
    /// a new line so it can follow that line.
    /// </summary>
    const string LevelUILayer = @"
UI Root/LevelUILayer : Animator LevelUI
UI Root/LevelUILayer/levelboard : UISprite BoxCollider2D
UI Root/LevelUILayer/levelboard/star : UISprite
UI Root/LevelUILayer/levelboard/progress : UISprite
UI Root/LevelUILayer/heart/icon : UISprite
UI Root/LevelUILayer/heart/num : UILabel
UI Root/LevelUILayer/P911_levelup : ParticleSystem";

    static void P101_Main()
    {
        Kit.Build(@"
UI Root : UIRoot
UI Root/Camera : Camera UICamera CinemachineBrain" + LevelUILayer + @"
-UI Root/levelInfo : UISprite
UI Root/MainUI/btn_deco : UISprite BoxCollider2D
UI Root/MainUI/btn_training : UISprite BoxCollider2D
-UI Root/DecoUILayer : Animator P101DecoUI
UI Root/DecoUILayer/Back : UISprite BoxCollider2D
UI Root/DecoUILayer/heart/num : UILabel
UI Root/DecoUILayer/mask : UIWidget BoxCollider2D
UI Root/DecoUILayer/btn_phone : UISprite BoxCollider2D
UI Root/DecoUILayer/btn_monitor : UISprite BoxCollider2D
UI Root/DecoUILayer/btn_desk : UISprite BoxCollider2D
UI Root/DecoUILayer/btn_house : UISprite BoxCollider2D
UI Root/DecoUILayer/btn_sign : UISprite BoxCollider2D
UI Root/DecoUILayer/btn_newspaper : UISprite BoxCollider2D
UI Root/GameMenu/home : UIButton BoxCollider2D
Art : PlayableDirector{playOnAwake=false}
Art/phone : UISprite BoxCollider2D
Art/monitor : UISprite
Art/desk : UISprite
Art/displayPic : UISprite
Art/newspaperPic : UISprite
Art/vcam_room : CinemachineVirtualCamera
Art/vcam_phone : CinemachineVirtualCamera
PBase : P101Main");
        // Transform.Find reaches DecoUILayer even while it is inactive, which GameObject.Find
        // would not.
        var deco = GameObject.Find("UI Root").transform.Find("DecoUILayer").gameObject;
        Clips.On(deco, null, ("DecoUILayerOut", 1f, "OnDecoOutFinish"));
        // The intro cutscene: the room, then the phone.
        var director = GameObject.Find("Art").GetComponent<PlayableDirector>();
        // The timeline is built at run time: one Cinemachine track with a shot for each virtual
        // camera, in the loop's order, room first.
        var timeline = ScriptableObject.CreateInstance<TimelineAsset>();
        timeline.name = "P101Intro";
        var track = timeline.CreateTrack<CinemachineTrack>(null, "camera");
        foreach (var cam in new[] { "vcam_room", "vcam_phone" })
        {
            var shot = (CinemachineShot)track.CreateClip<CinemachineShot>().asset;
            // The shot names its camera by exposed name, and the director resolves that name to
            // the component given on the next line.
            shot.VirtualCamera.exposedName = cam;
            director.SetReferenceValue(cam, GameObject.Find("Art/" + cam).GetComponent<CinemachineVirtualCamera>());
        }
        // The track drives the CinemachineBrain on the UI camera, so the cutscene moves that
        // camera.
        director.SetGenericBinding(track, GameObject.Find("UI Root/Camera").GetComponent<CinemachineBrain>());
        director.playableAsset = timeline;
        // Play comes last, once the asset and both bindings are set, because playOnAwake is off.
        director.Play();
    }

    static void Prefabs_P101() => Kit.Prefab("UI/P101_Main/Prefabs/DecoBoard", @"
DecoBoard : UISprite P101DecoBoard
DecoBoard/item1 : UISprite BoxCollider2D
DecoBoard/item1/lock/price : UILabel
DecoBoard/item1/select : UISprite
DecoBoard/item2 : UISprite BoxCollider2D
DecoBoard/item2/lock/price : UILabel
DecoBoard/item2/select : UISprite
DecoBoard/item3 : UISprite BoxCollider2D
DecoBoard/item3/lock/price : UILabel
DecoBoard/item3/select : UISprite");

    static void P102_Training()
    {
        var spec = @"
UI Root : UIRoot
UI Root/Camera : Camera UICamera" + LevelUILayer + @"
UI Root/TouchMask : UIWidget
UI Root/Scroll View : UIScrollView UIPanel
UI Root/Scroll View/gameIcon : Animator
UI Root/GameMenu/home : UIButton BoxCollider2D
Candy : SkeletonAnimation{AnimationName=aniIdle} P101TrainingCandy
PBase : P102MainTraining";
        // Adds twelve icons numbered with two digits, gameIcon01 to gameIcon12, each with a lock
        // child.
        for (int i = 1; i <= 12; i++)
            spec += $"\nUI Root/Scroll View/gameIcon/gameIcon{i:00} : UISprite BoxCollider2D\nUI Root/Scroll View/gameIcon/gameIcon{i:00}/lock : UISprite";
        Kit.Build(spec);
    }
}

