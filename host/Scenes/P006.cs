// Scene files of the find games P007Find1 / P008Find2 and the test scene TestNpc: the objects and
// serialized fields the scripts look up, blank art, and the clip events their animations would send.
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Playables;

public static partial class Scenes
{
    static void P007Find1()
    {
        string items = "";
        for (int i = 1; i <= 12; i++) items += $"UI Root/itemLayer/pos{i} : UISprite BoxCollider2D\n";
        Kit.Build(@"
UI Root : UIRoot
UI Root/Camera : Camera UICamera
" + items + @"
UI Root/dragOutItemLayer
-UI Root/FindItemBoard : Animator BoxCollider2D{size=2,2} P007FindItemBoard
UI Root/FindItemBoard/findItem : UISprite
-UI Root/FindItemBoard/correct
UI Root/FindItemBoard/correctsmall_UI : ParticleSystem
UI Root/FindItemBoard/scanLayer : Animator P007ScanLayer
-UI Root/StartEffect
UI Root/hand : UISprite FingerMoveTip
UI Root/NextBtn : UIPanel
UI Root/NextBtn/Next : UISprite UIButton BoxCollider2D
UI Root/GameMenu/home : UISprite UIButton BoxCollider2D
Art : PlayableDirector
Art/Camera : Camera
PBase : P007Find");
        Timeline("Art", "P007Intro");
        // The board's clips: coming in and each change of the wanted item end by telling the board.
        Clips.On(GameObject.Find("UI Root").transform.Find("FindItemBoard").gameObject, "FindItemBoard@In",
            ("FindItemBoard@In", 0f, "StartChange"), ("FindItemBoard@In", 1f, "ChangeFinish"),
            ("FindItemBoard@ChangeAni", 0f, "StartChange"), ("FindItemBoard@ChangeAni", 1f, "ChangeFinish"));
        // The scan layer's looping clip calls for its sound as the light sweeps the board.
        Clips.Loop(GameObject.Find("UI Root").transform.Find("FindItemBoard/scanLayer").gameObject, "scanLayer@Scan",
            ("scanLayer@Scan", 0.5f, "PlayScanSound"));
    }

    static void P008Find2()
    {
        string boys = "";
        foreach (var b in new[] { "boy1", "boy2", "boy3", "boyRight" })
            boys += $@"
Art/{b} : SkeletonAnimation NpcBase P008Boy
Art/{b}/particlePos
Art/{b}/headPos
Art/{b}/shadow : SpriteRenderer
-Art/{b}/remember : SpriteRenderer Animator P008Remember";
        string items = "";
        for (int i = 1; i <= 5; i++) items += $"UI Root/item{i} : UISprite\n-UI Root/item{i}/correct : UISprite\n";
        Kit.Build(@"
UI Root : UIRoot
UI Root/Camera : Camera UICamera
" + items + @"
UI Root/face/eye : UISprite
UI Root/face/hair : UISprite
UI Root/face/mouth : UISprite
UI Root/face/nose : UISprite
UI Root/dragOutItemLayer
UI Root/BossInEffect : BossEffect
UI Root/BossInEffect/boss : UISprite
UI Root/bubble : UISprite BubbleTip
UI Root/NextBtn : UIPanel
UI Root/NextBtn/Next : UISprite UIButton BoxCollider2D
UI Root/GameMenu/home : UISprite UIButton BoxCollider2D
-UI Root/SuccessEffect
Art : PlayableDirector{playOnAwake=false}
Art/Camera : Camera
-Art/mud : SkeletonAnimation
Art/p008_bossturn : ParticleSystem
Art/candy : SkeletonAnimation
Art/candy/headPos" + boys + @"
PBase : P008Find");
        Timeline("Art", "P008Intro");
        // The intro timeline's last signals (the boys put on their faces, then the search starts), and the "remember" bubbles' out clip.
        GameObject.Find("Art").AddComponent<TimelineEnd>().messages = new[] { "ChangeBoyFace", "IntroTimelineFinish" };
        foreach (var r in GameObject.Find("Art").GetComponentsInChildren<P008Remember>(true))
            Clips.On(r.gameObject, null, ("remember@Out", 1f, "OnOutFinish"));
    }

    static void P006Clean2()
    {
        Kit.Build(@"
UI Root : UIRoot
UI Root/Camera : Camera UICamera
-UI Root/bar : Animator
UI Root/bar/bar : UITexture
UI Root/bar/healthdown : ParticleSystem
-UI Root/bossIn : UISprite
-UI Root/success : UISprite
UI Root/NextBtn : UIPanel
UI Root/NextBtn/Next : UISprite UIButton BoxCollider2D
UI Root/GameMenu/home : UISprite UIButton BoxCollider2D
Art
Art/Camera : Camera
candyPosition
candyPosition/candy : SkeletonAnimation
candyOutPosition
-finger : SpriteRenderer
PBase : P006{m_CandyPosition=/candyPosition; m_UI_Bar=/UI Root/bar; m_UI_BossIn=/UI Root/bossIn; m_UI_Success=/UI Root/success; m_FingerSprite=/finger; m_MonsterBodysOriginalIndexList=2,1,0}");
        // The snake's escape paths over the 5 x 3 grid (grid indexes, head first).
        GameObject.Find("PBase").GetComponent<P006>().m_PathConfig = new List<P006.PathInfo>
        {
            new P006.PathInfo { path = new List<int> { 7, 6, 5 } },
            new P006.PathInfo { path = new List<int> { 12, 11, 10 } },
        };
    }

    static void Prefabs_P006()
    {
        Kit.Prefab("UI/P005Clean1/Prefabs/house", "house\nhouse/trash2a : SpriteRenderer\nhouse/junkNode");
        Kit.Prefab("UI/P005Clean1/Prefabs/junksBlank", "junksBlank : SpriteRenderer BoxCollider2D");
        StubEngine.Prefabs["UI/P005Clean1/Prefabs/line"] = () =>
        {
            GameObject line = Kit.Build("line : SpriteRenderer");
            line.GetComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.one / 2);
            return line;
        };
        Kit.Prefab("Particles/p005_correctsmall", "p005_correctsmall : ParticleSystem");
        foreach (var part in new[] { "snakeHead", "snakeBody" })
            Kit.Prefab("UI/P006Clean2/Prefabs/" + part, $@"
{part} : SortingGroup BoxCollider2D
{part}/node/body1 : SkeletonAnimation
{part}/node/body2 : SkeletonAnimation
{part}/node/body3 : SkeletonAnimation
{part}/shadownode/shadow1 : SpriteRenderer
{part}/shadownode/shadow2 : SpriteRenderer
{part}/shadownode/shadow3 : SpriteRenderer
{part}/p005_line : ParticleSystem
{part}/p006_hit : ParticleSystem
{part}/p006_out : ParticleSystem");
    }

    static void TestNpc() => Kit.Build(@"
UI Root : UIRoot
UI Root/Camera : Camera UICamera
UI Root/changeNpc : UISprite BoxCollider2D
UI Root/changeCloth : UISprite BoxCollider2D
UI Root/Panel : UIPanel
PBase : TestNpc");

    static void Prefabs_Find()
    {
        foreach (var p in new[] { "finish", "Finish", "correctsmall", "correctsmall_UI", "p008_changeface1",
            "p008_fade1", "p008_fade2", "p008_fade3", "p008_fadeout1", "p008_fadeout2", "p008_fadeout3" })
            Kit.Prefab("Particles/" + p, p + " : ParticleSystem");
        for (int i = 1; i <= 7; i++)
        {
            string name = NpcBase.GetModelNameStr((NpcBase.ModelName)i);
            Kit.Prefab("Spine/npc/Perfabs/" + name, name + " : SkeletonAnimation NpcBase NpcModel\n" + name + "/shadow : SpriteRenderer");
        }
    }
}

// Plays the part of an Animator's clips: an entry state when the object is shown, and the events
// (messages) each state's clip sends at its time.
public class Clips : StateMachineBehaviour
{
    string mEntry;
    bool mLoop;
    readonly List<Sequence> mLooping = new List<Sequence>();
    readonly List<(string state, float time, string message)> mEvents = new List<(string, float, string)>();

    public static void On(GameObject go, string entry, params (string state, float time, string message)[] events) => Add(go, entry, false, events);

    // As On, for looping clips: a state plays round every 1 s and sends its events again each time, until it is left.
    public static void Loop(GameObject go, string entry, params (string state, float time, string message)[] events) => Add(go, entry, true, events);

    static void Add(GameObject go, string entry, bool loop, (string state, float time, string message)[] events)
    {
        var clips = CreateInstance<Clips>();
        clips.mEntry = entry;
        clips.mLoop = loop;
        clips.mEvents.AddRange(events);
        go.GetComponent<Animator>().AddBehaviour(clips);
        go.AddComponent<ClipsEntry>().clips = clips;
    }

    public void Enter(Animator animator) { if (mEntry != null) animator.Play(mEntry); }

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        foreach (var e in mEvents)
        {
            if (!stateInfo.IsName(e.state)) continue;
            string message = e.message;
            Sequence s = DOTween.Sequence().AppendInterval(e.time);
            s.AppendCallback(() =>
            {
                if (mLoop && !(animator && animator.gameObject.activeInHierarchy)) s.Kill();
                else if (animator) animator.gameObject.SendMessage(message, SendMessageOptions.DontRequireReceiver);
            });
            if (mLoop) mLooping.Add(s.AppendInterval(1f - e.time).SetLoops(-1));
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        foreach (var s in mLooping) s.Kill();
        mLooping.Clear();
    }
}

public class ClipsEntry : MonoBehaviour
{
    public Clips clips;
    void OnEnable() { if (clips) clips.Enter(GetComponent<Animator>()); }
}

// A timeline's closing signals: send their messages, in turn, to the page when the director has played to its end.
public class TimelineEnd : MonoBehaviour
{
    public string[] messages;

    void Awake()
    {
        GetComponent<PlayableDirector>().stopped += d => { foreach (var m in messages) GameObject.Find("PBase").SendMessage(m); };
    }
}
