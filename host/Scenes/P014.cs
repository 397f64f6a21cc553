// Scene files of the paper and photo pages (P014, P015), the finish page P021 (loaded additively) and the costume page P031:
// the objects and serialized fields the scripts look up, with blank art.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The paper, photo and costume pages share this header. It starts and ends on a new line, so
    /// the spec text joined after it begins on its own line. Its Snapshot subtree is what
    /// SnapshotButtons wires up.
    /// </summary>
    const string PageUI = @"
UI Root : UIRoot
UI Root/Camera : Camera UICamera
UI Root/GameMenu/home : UISprite UIButton BoxCollider2D
UI Root/GameMenu/camera : UISprite UIButton BoxCollider2D
UI Root/NextBtn : UIPanel
UI Root/NextBtn/Next : UISprite UIButton BoxCollider2D
UI Root/Screen_Center : UIWidget
UI Root/SnapshotWaterMark : UIWidget
-UI Root/Snapshot : UIPanel LBSnapshot
UI Root/Snapshot/SnapshotTexture : UITexture
UI Root/Snapshot/Buttons : Snapshot
UI Root/Snapshot/Buttons/ButtonPaper : UISprite UIButton BoxCollider2D
UI Root/Snapshot/Buttons/ButtonPhotos : UISprite UIButton BoxCollider2D
UI Root/Snapshot/Buttons/ButtonShare : UISprite UIButton BoxCollider2D
UI Root/Snapshot/Buttons/ButtonEmail : UISprite UIButton BoxCollider2D
UI Root/Snapshot/Buttons/ButtonClose : UISprite UIButton BoxCollider2D
";

    // The paper (P014Paper) at a path: three types of five places, each with its frame.
    static string Paper(string at)
    {
        // For at = paper this gives paper/now/type0/pos1 and its frame, on through type2/pos5: 15
        // places in all. The last line puts P014Paper on paper itself.
        var paper = "";
        for (int t = 0; t < 3; t++)
        {
            paper += $"-{at}/now/type{t} : UIWidget\n";
            for (int j = 1; j <= 5; j++)
                paper += $"{at}/now/type{t}/pos{j} : UIPanel BoxCollider2D\n{at}/now/type{t}/pos{j}/frame : UISprite\n";
        }
        return paper + at + " : P014Paper\n";
    }

    // The places of a paper are all named "pos" (their order is the photo's number); the page is laid out in world units.
    static void PaperPlaces(Transform paper)
    {
        for (int t = 0; t < 3; t++)
            for (int j = 1; j <= 5; j++)
            {
                // Places are reached by child index, which follows the order Paper wrote them in;
                // the renaming comes after, because once renamed their names no longer tell them
                // apart.
                var pos = paper.Find("now").GetChild(t).GetChild(j - 1);
                pos.name = "pos";
                // Every type gets the same world positions: pos1 at x=0, pos2 at 1.5, on up to
                // pos5 at 6, so the three types overlap.
                pos.position = new Vector3(1.5f * (j - 1), 0, 0);
            }
    }

    static void P014Makepaper1()
    {
        Kit.Build(PageUI + Paper("paper") + @"
UI Root/trash : UISprite BoxCollider2D
UI Root/TouchPar : UIWidget
UI Root/correctsmall : ParticleSystem
UI Root/tip : UISprite
UI Root/photos/ph1 : UIWidget
UI Root/photos/ph2 : UIWidget
UI Root/photos/ph3 : UIWidget
UI Root/photos/ph4 : UIWidget
UI Root/photos/ph5 : UIWidget
-UI Root/photoLayer : Animator P014PhotoClick
UI Root/photoLayer/SnapshotBg : UISprite
UI Root/photoLayer/SnapshotBg/SnapshotTexture : UITexture
UI Root/photoLayer/SnapshotBg/ButtonClose : UISprite UIButton BoxCollider2D
UI Root/photoLayer/ButtonShare : UISprite UIButton BoxCollider2D
UI Root/photoLayer/ButtonShare/@snapshot:share : UILabel
UI Root/photoLayer/ButtonEmail : UISprite UIButton BoxCollider2D
UI Root/photoLayer/ButtonEmail/@snapshot:email : UILabel
UI Root/photoLayer/ButtonPhotos : UISprite UIButton BoxCollider2D
UI Root/photoLayer/ButtonPhotos/@snapshot:photos : UILabel
PBase : P014Makepaper1");
        // Build must run first, since the paper is found by name and its places by index.
        PaperPlaces(GameObject.Find("paper").transform);
        SnapshotButtons();
        // The photo slots run down the left side at x=-7: ph1 at y=2.5 down to ph5 at y=-3.5, each
        // 1.5 apart.
        for (int i = 1; i <= 5; i++) GameObject.Find("UI Root/photos/ph" + i).transform.position = new Vector3(-7, 4 - 1.5f * i, 0);
        // The trash sits at the bottom right, at (7, -3).
        GameObject.Find("UI Root/trash").transform.position = new Vector3(7, -3, 0);
    }

    static void Prefabs_P014()
    {
        Kit.Prefab("UI/P014Makepaper/Prefabs/Empty", "Empty : UI2DSprite BoxCollider2D");
        Kit.Prefab("Particles/correctsmall_UI", "correctsmall_UI : ParticleSystem Renderer");
        Kit.Prefab("Particles/finish_UI", "finish_UI : ParticleSystem Renderer");
        Kit.Prefab("Particles/heartfly", "heartfly : ParticleSystem Renderer");
    }

    static void P015Makepaper()
    {
        Kit.Build(PageUI + @"
UI Root/LoadingWhite : UISprite
-UI Root/paperLayer : UIWidget
" + Paper("UI Root/paperLayer/paper") + @"
Art/wolf : SkeletonAnimation
-Art/bg1 : SpriteRenderer
-Art/bg2 : SpriteRenderer
-Art/bg3 : SpriteRenderer
finish : ParticleSystem
PBase : P015Makepaper{BG=/Art/bg1,/Art/bg2,/Art/bg3; LoadingWhite=/UI Root/LoadingWhite; PaperLayer=/UI Root/paperLayer}");
        // Transform.Find also reaches inactive children, which GameObject.Find does not, so the
        // paper is reached from UI Root.
        PaperPlaces(GameObject.Find("UI Root").transform.Find("paperLayer/paper"));
        SnapshotButtons();
    }

    // The snapshot popup's buttons send their clicks to Snapshot.OnSnapshotButtonClick.
    static void SnapshotButtons()
    {
        // Buttons is searched for under UI Root; in P014Makepaper1 only the popup from PageUI has
        // that name, because photoLayer's buttons sit directly on it.
        var buttons = GameObject.Find("UI Root").FindGameObjectByNameInAllChildren("Buttons");
        // The true argument includes inactive buttons; each click goes to the Snapshot on Buttons,
        // which is found by method name.
        foreach (var b in buttons.GetComponentsInChildren<UIButton>(true))
            b.onClick.Add(new EventDelegate(buttons.GetComponent<Snapshot>(), "OnSnapshotButtonClick"));
    }

    static void P021Finish()
    {
        // heart1, heart2 and heart3 hold one, two and three sprites, named 1 up to their count.
        Kit.Build(@"
FinishUiRoot : Animator P021Finish
FinishUiRoot/Screen_TopRight : UIAnchor{side=TopRight}
-FinishUiRoot/Screen_Center/heart1 : UIWidget
FinishUiRoot/Screen_Center/heart1/1 : UISprite
-FinishUiRoot/Screen_Center/heart2 : UIWidget
FinishUiRoot/Screen_Center/heart2/1 : UISprite
FinishUiRoot/Screen_Center/heart2/2 : UISprite
-FinishUiRoot/Screen_Center/heart3 : UIWidget
FinishUiRoot/Screen_Center/heart3/1 : UISprite
FinishUiRoot/Screen_Center/heart3/2 : UISprite
FinishUiRoot/Screen_Center/heart3/3 : UISprite
FinishUiRoot/Screen_Center/ClipPanel : UIPanel
FinishUiRoot/Screen_Center/ClipPanel/SnapshotTexture : UITexture
FinishUiRoot/Screen_Center/Device : UISprite NGUIEventDelegate BoxCollider2D
FinishUiRoot/Screen_Center/Mail : UISprite NGUIEventDelegate BoxCollider2D
FinishUiRoot/Screen_Center/Share : UISprite NGUIEventDelegate BoxCollider2D
FinishUiRoot/Screen_Center/Paper : UISprite NGUIEventDelegate BoxCollider2D
FinishUiRoot/LevelUILayer : Animator LevelUI
FinishUiRoot/LevelUILayer/levelboard/icon : UISprite
FinishUiRoot/LevelUILayer/levelboard/progress : UISprite
FinishUiRoot/LevelUILayer/levelboard/num : UILabel
FinishUiRoot/LevelUILayer/levelboard/star : UISprite
FinishUiRoot/LevelUILayer/levelboard/P911_levelup : ParticleSystem");
        // The clips' animation events: the level board's AniIn/AniOut call back when they end.
        Clips.On(GameObject.Find("FinishUiRoot/LevelUILayer"), null, ("AniIn", 1f, "AniInFinish"), ("AniOut", 1f, "AniOutFinish"));
        // The page's own clip comes in first and ends by sliding the game's Next in.
        Clips.On(GameObject.Find("FinishUiRoot"), "UI Root@FinishIn", ("UI Root@FinishIn", 1f, "OnAniInFinish"));
    }

    static void P031Costume()
    {
        // Builds nine icons, icon1 to icon9, each with correct and lock children; they are placed
        // before the rest of the frame's spec.
        var icons = "";
        for (int i = 1; i <= 9; i++)
            icons += $"framePanel/frameLayer/frameLeft/icons/icon{i} : UISprite LockObject BoxCollider2D\n-framePanel/frameLayer/frameLeft/icons/icon{i}/correct : UISprite\n-framePanel/frameLayer/frameLeft/icons/icon{i}/lock : UISprite\n";
        Kit.Build(PageUI + icons + @"
UI Root/Screen_TopLeft/Random : UISprite UIButton BoxCollider2D
framePanel/Anchor : UIAnchor
framePanel/frameLayer/frameLeft : Animator
framePanel/frameLayer/frameLeft/close : UISprite BoxCollider2D
framePanel/frameLayer/cloth : UISprite UIButton BoxCollider2D
framePanel/frameLayer/item : UISprite UIButton BoxCollider2D
framePanel/frameLayer/hat : UISprite UIButton BoxCollider2D
framePanel/frameLayer/head : UISprite UIButton BoxCollider2D
bgPanel/candy : Animator CandyModel
bgPanel/candy/cloth : SpriteRenderer
bgPanel/candy/item : SpriteRenderer
bgPanel/candy/hat : SpriteRenderer
bgPanel/candy/head : SpriteRenderer
bgPanel/candy/happyParticle : ParticleSystem
PBase : P031Costume");
        SnapshotButtons();
        // Random sends its clicks to RandomChangeCloth on the page script, which is found by name.
        GameObject.Find("UI Root/Screen_TopLeft/Random").GetComponent<UIButton>().onClick.Add(new EventDelegate(GameObject.Find("PBase").GetComponent<P031Costume>(), "RandomChangeCloth"));
        var frame = GameObject.Find("framePanel/frameLayer/frameLeft");
        // FrameReopen plays the reopen clip when the trigger is set, and Clips.On gives that clip
        // its end event.
        frame.AddComponent<FrameReopen>();
        Clips.On(frame, null, ("frameLeft@reopen", 1f, "OnReopenFinish"));
        // The candy starts in its idle state.
        GameObject.Find("bgPanel/candy").GetComponent<Animator>().Play("idle");
    }
}


// The costume frame's controller: the "reopen" trigger plays its clip, whose end event goes on to the page's script.
public class FrameReopen : MonoBehaviour
{
    void Update()
    {
        var animator = GetComponent<Animator>();
        // A trigger reads true through GetBool until it is reset; resetting it first means each
        // time it is set plays the clip once.
        if (!animator.GetBool("reopen")) return;
        animator.ResetTrigger("reopen");
        animator.Play("frameLeft@reopen");
    }

    /// <summary>
    /// Forwards the clip's end event to PBase; by default, SendMessage logs an error if no
    /// component there has OnReopenFinish.
    /// </summary>
    void OnReopenFinish() => GameObject.Find("PBase").SendMessage("OnReopenFinish");
}
