// Scene files of the run, boss and bubble mini-games (P009Run1, P010Run1, P011Bubble1, P012Bubble2): the objects
// and serialized fields the scripts look up, with blank art; the level timelines come from Assets/Resources.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Builds the run scene, then sets what the spec text does not: positions, the deactivated
    /// templates, the song timelines and the combo digits.
    /// </summary>
    static void P009Run1()
    {
        // In the PBase line, a value starting with a slash names an object of this spec and commas
        // list several, so moveItem holds the two objects under Items: the speed-up and the block.
        Kit.Build(@"
UI Root : UIRoot
UI Root/Camera : Camera UICamera
UI Root/LoadingWhite : UISprite{color=1,1,1,0}
UI Root/ClickScreen : UISprite BoxCollider2D
UI Root/NextBtn : UIPanel
UI Root/NextBtn/Next : UISprite UIButton BoxCollider2D
UI Root/GameMenu/home : UISprite UIButton BoxCollider2D
-UI Root/hand : UISprite
-UI Root/FinishEffect : UISprite
-UI Root/Slider : UISprite
UI Root/Slider/progressbar/progressbar2 : UISprite{fillAmount=0}
UI Root/Slider/progressbar/candyicon : UISprite
-UI Root/Finish : UISprite
Art/ItemsLayer : Transform
Art/ItemsLayer/block : BoxCollider2D
Art/ItemsLayer/block/sprite : SpriteRenderer
-Art/ItemsLayer/block/outparticle : ParticleSystem
Art/ItemsLayer/block/blocks : SpriteRenderer
Art/bgFast/fast1 : SpriteRenderer
Art/bgFast/fast2 : SpriteRenderer
Art/bgSlow1/slow1_1 : SpriteRenderer
Art/bgSlow1/slow1_2 : SpriteRenderer
Art/bgSlow2/slow2_1 : SpriteRenderer
Art/bgSlow2/slow2_2 : SpriteRenderer
Art/number1 : SpriteRenderer
Art/number2 : SpriteRenderer
Art/comboPar/comboObj : SpriteRenderer
-Art/speedLine : SpriteRenderer
-Art/effect1 : Animator
Art/effect1/particle : ParticleSystem
-Art/effect2 : Animator
Art/effect2/particle : ParticleSystem
Art/candy : Animator SkeletonAnimator BoxCollider2D P009Candy
Art/candy/p009_attack : ParticleSystem
Art/candy/hintcircle : Animator
-Art/candy/speedUp : SpriteRenderer
Items/speedUp : BoxCollider2D
Items/block : BoxCollider2D
Items/block/sprite : SpriteRenderer
-Items/block/outparticle : ParticleSystem
Items/block/blocks : SpriteRenderer
PBase : AudioSource ZWBackgroundMusic P009Run{moveItem=/Items/speedUp,/Items/block; Finish=/UI Root/Finish; Slider=/UI Root/Slider; runSpeed=0.1; mEffectSpeed1=1.2; mEffectSpeed2=1.5}");
        // Deactivated only after Build and before any other lookup under Items, because
        // GameObject.Find returns active objects only; the speed-up and block stay reachable
        // through moveItem.
        GameObject.Find("Items").SetActive(false);
        // The items layer starts 12 units to the right of the origin.
        GameObject.Find("Art/ItemsLayer").transform.position = new Vector3(12, 0, 0);
        GameObject.Find("Art/candy/hintcircle").transform.position = new Vector3(-2, 0, 0);
        var run = GameObject.Find("PBase").GetComponent<P009Run>();
        // ta takes both timelines, song1 at index 0 and song2 at index 1; Resources.Load returns
        // null for a missing asset, which would leave a null entry here.
        run.ta = new[] { Resources.Load<TextAsset>("P009Run1/song1"), Resources.Load<TextAsset>("P009Run1/song2") };
        // Numbers() returns ten sprites indexed by digit, so number[7] is the sprite loaded from
        // the number/7 path.
        GameObject.Find("Art/candy").GetComponent<P009Candy>().number = Numbers();
        // The songs (blank audio) last as long as their music: a little past their last beat.
        foreach (var (song, length) in new[] { ("p009_song1", 13f), ("p009_song2", 13.5f) })
            Resources.Load<AudioClip>("Audio/" + TORVILOR.SettingReader.ScriptableObject.Language + "/" + song).length = length;
    }

    /// <summary>
    /// Builds the boss scene: the candy and the monkey face each other, and the thrown item is a
    /// template under Items.
    /// </summary>
    static void P010Run1()
    {
        Kit.Build(@"
UI Root : UIRoot
UI Root/Camera : Camera UICamera
UI Root/ClickScreen : UISprite BoxCollider2D
UI Root/NextBtn : UIPanel
UI Root/NextBtn/Next : UISprite UIButton BoxCollider2D
UI Root/GameMenu/home : UISprite UIButton BoxCollider2D
Art/number1 : SpriteRenderer
Art/number2 : SpriteRenderer
Art/comboPar/comboObj : SpriteRenderer
-Art/effect1 : Animator
Art/effect1/particle : ParticleSystem
-Art/effect2 : Animator
Art/effect2/particle : ParticleSystem
Art/candy : Animator SkeletonAnimator BoxCollider2D P010Candy
Art/candy/p009_attack : ParticleSystem
Art/monkey : Animator
Art/monkey/throwPoint : Transform
Art/monkey/body : BoxCollider2D P010HurtBoss
Art/monkey/p009_attack : ParticleSystem
-Art/monkey/shieldFollower/ghostshield : SkeletonAnimation
Items/items : Rigidbody2D CircleCollider2D{isTrigger=true}
Items/items/fly1 : ParticleSystem
Items/items/fly2 : ParticleSystem
PBase : P010Run1{m_Item=/Items/items; m_ThrowPoint=/Art/monkey/throwPoint; m_Candy=/Art/candy; m_Monkey=/Art/monkey; m_MonkeyLife=3}");
        // As in P009Run1, Items is turned off only after Build; m_Item keeps its reference to the
        // thrown item.
        GameObject.Find("Items").SetActive(false);
        // The monkey at x=8 and the candy below at x=-4 stand 12 units apart.
        GameObject.Find("Art/monkey").transform.position = new Vector3(8, 0, 0);
        GameObject.Find("Art/candy").transform.position = new Vector3(-4, 0, 0);
        // The monkey's Animator gets a DamageShield instance created here rather than loaded from
        // an asset.
        GameObject.Find("Art/monkey").GetComponent<Animator>().AddBehaviour(ScriptableObject.CreateInstance<DamageShield>());
        GameObject.Find("Art/candy").GetComponent<P010Candy>().number = Numbers();
    }

    static void P011Bubble1()
    {
        // The walls get their sizes here: the sides are 1 wide and 24 tall, the top is 14 wide and
        // 1 tall, and the bottom has no size set.
        Kit.Build(@"
UI Root : UIRoot
UI Root/Camera : Camera UICamera
UI Root/tutorial/@gamep011:hint : UILabel
UI Root/NextBtn : UIPanel
UI Root/NextBtn/Next : UISprite UIButton BoxCollider2D
UI Root/GameMenu/home : UISprite UIButton BoxCollider2D
-UI Root/start : UISprite
-UI Root/finish : UISprite
Main Camera : Camera{orthographic=true}
Art/candy : SkeletonAnimation
Art/shootPoint : Transform
Art/ballFollower : Transform
Art/bobbleNode : Transform
Art/dots : Transform
Art/left : BoxCollider2D{size=1,24}
Art/right : BoxCollider2D{size=1,24}
Art/top : BoxCollider2D{size=14,1}
Art/bottom : BoxCollider2D
Art/line : Animator
-Art/tutorial : Animator BoxCollider2D UIButton
touchEventArea : BoxCollider2D TouchEventTrigger
Pool : GameObjectPool{prefabs=dot}
Pool/dot : SpriteRenderer
PBase : P011_1{m_ShootPoint=/Art/shootPoint; m_BobbleNode=/Art/bobbleNode; m_DotsNode=/Art/dots; m_Candy=/Art/candy; m_BallFollower=/Art/ballFollower; m_UI_Start=/UI Root/start; m_UI_Finish=/UI Root/finish; m_Tutorial=/Art/tutorial}");
        // The walls stand around the grid (11 balls wide about x=0); a tap on the tutorial hides it.
        GameObject.Find("Art/left").transform.position = new Vector3(-6, 6, 0);
        // With each side collider centred on its object, the left one spans x -6.5 to -5.5 and the
        // right one 5.5 to 6.5, which leaves 11 units between them.
        GameObject.Find("Art/right").transform.position = new Vector3(6, 6, 0);
        // The sides, centred at y=6 and 24 tall, reach from y=-6 to 18; the top at y=12 spans x -7
        // to 7, so it meets both side walls.
        GameObject.Find("Art/top").transform.position = new Vector3(0, 12, 0);
        var game = GameObject.Find("PBase").GetComponent<P011_1>();
        // EventDelegate finds HideHint by name on the P011_1 component, so renaming that method
        // breaks the tap; m_Tutorial is read from the field that Build filled rather than looked
        // up again.
        game.m_Tutorial.GetComponent<UIButton>().onClick.Add(new EventDelegate(game, "HideHint"));
    }

    /// <summary>
    /// The boss bubble game is built wholly from its spec and no object is moved afterwards; the
    /// side and pop lines sit under one Animator on Art/lines.
    /// </summary>
    static void P012Bubble2() => Kit.Build(@"
UI Root : UIRoot
UI Root/Camera : Camera UICamera
UI Root/NextBtn : UIPanel
UI Root/NextBtn/Next : UISprite UIButton BoxCollider2D
UI Root/GameMenu/home : UISprite UIButton BoxCollider2D
Main Camera : Camera{orthographic=true}
Art/boss : Animator
Art/shootPoint : Transform
Art/ballFollower : Transform
Art/bobbleNode : Transform
Art/fallNode : Transform
Art/lines : Animator
Art/lines/left : BoxCollider2D
Art/lines/right : BoxCollider2D
Art/lines/popTop : BoxCollider2D
Art/lines/popBottom : BoxCollider2D
Art/bottom : BoxCollider2D
touchEventArea : BoxCollider2D TouchEventTrigger
PBase : P012{m_ShootPoint=/Art/shootPoint; m_BobbleNode=/Art/bobbleNode; m_BallFollower=/Art/ballFollower; m_WarningLinesNode=/Art/lines; m_FallNode=/Art/fallNode; m_Boss=/Art/boss}");

    // The balls, their pop particles and the levels (rows of ball colours in Assets/Resources/Configs, top row first).
    static void Prefabs_Bubble()
    {
        // Each of the six tags gives three prefabs: a ball for each of the two games and its pop
        // particles.
        foreach (var tag in new[] { "red", "green", "yellow", "purple", "bomb", "top" })
        {
            // The ball prefabs of the two games differ only in their script, P011Ball or P012Ball,
            // and both start with status INSERT.
            Kit.Prefab("UI/P011Bubble1/Prefabs/" + tag, tag + " : SkeletonAnimation MeshRenderer CircleCollider2D Rigidbody2D P011Ball{tag=" + tag + "; status=INSERT}");
            Kit.Prefab("UI/P012Bubble2/Prefabs/" + tag, tag + " : SkeletonAnimation MeshRenderer CircleCollider2D Rigidbody2D P012Ball{tag=" + tag + "; status=INSERT}");
            // The particle name capitalises the tag's first letter: red gives
            // Particles/p011_popDieRed and top gives Particles/p011_popDieTop.
            Kit.Prefab("Particles/p011_popDie" + char.ToUpper(tag[0]) + tag.Substring(1), "popDie : ParticleSystem");
        }
        // The balls are registered before this check, so without a Configs folder only the levels
        // are missing.
        string dir = System.IO.Path.Combine(StubEngine.ResourcesRoot, "Configs");
        if (!System.IO.Directory.Exists(dir)) return;
        foreach (var file in System.IO.Directory.GetFiles(dir, "*.txt"))
        {
            // Each file is read once, here; the factory below builds a new BallConfig from these
            // lines on every load, so two loads never share rows.
            string[] lines = System.IO.File.ReadAllLines(file);
            StubEngine.Prefabs["Configs/" + System.IO.Path.GetFileNameWithoutExtension(file)] = () =>
            {
                var level = ScriptableObject.CreateInstance<BallConfig>();
                // Blank lines are skipped, and each other line becomes one row. Its
                // comma-separated names are parsed with the case-sensitive Enum.Parse: "GREEN,
                // RED" gives [GREEN, RED]. An unknown name such as blue throws only when the level
                // is loaded.
                foreach (var line in lines.Where(l => l.Trim().Length > 0))
                    level.config.row.Add(new BallConfig.Row { ballList = line.Split(',').Select(b => System.Enum.Parse<BallConfig.BallType>(b.Trim())).ToList() });
                return level;
            };
        }
    }

    // The pack lock these paid games show (its buttons; blank art).
    static void Prefabs_RunBubbleLock() => Kit.Prefab("UI/GetFree/Prefabs/SceneLockPanel", @"
SceneLockPanel : UIWidget
SceneLockPanel/lock : UISprite UIButton BoxCollider2D
SceneLockPanel/getfree : UISprite UIButton BoxCollider2D");

    // The combo digits 0..9 (blank art).
    static Sprite[] Numbers() => Enumerable.Range(0, 10).Select(i => Resources.Load<Sprite>("UI/P009Run1/Sprite/number/" + i)).ToArray();
}
