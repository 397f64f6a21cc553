// Prefab files of the store and the info dialog that home and the locked pages open, with blank art.
using UnityEngine;

public static partial class Scenes
{
    static void Prefabs_Store()
    {
        string spec = @"
Store : UIPanel Animator
Store/Anchor : UIAnchor
Store/Close : UISprite UIButton BoxCollider2D
Store/Restore : UISprite UIButton BoxCollider2D
Store/Scroll View : UIPanel UIScrollView";
        foreach (var key in new[] { "GetAll", "Items", "Clean", "Run", "Bubble" })
            spec += $@"
Store/Scroll View/{key} : UISprite UIButton BoxCollider2D StoreItem
Store/Scroll View/{key}/Price : UILabel
-Store/Scroll View/{key}/Purchased : UISprite{{spriteName=purchased}}";
        Kit.Prefab("UI/P202Store/prefabs/Store", spec);
        Kit.Prefab("Particles/store_flash", "store_flash : ParticleSystem Renderer");

        StubEngine.Prefabs["UI/InfoDialog/Prefabs/InfoDialog"] = () =>
        {
            var dialog = Kit.Build(@"
InfoDialog : UIPanel Animator InfoDialog
InfoDialog/title : UISprite{spriteName=title}
InfoDialog/icon : UISprite BoxCollider2D
InfoDialog/ButtonClose : UISprite UIButton BoxCollider2D
InfoDialog/ButtonFacebook : UISprite UIButton BoxCollider2D
InfoDialog/ButtonConvert : UISprite UIButton BoxCollider2D
InfoDialog/ButtonEmail : UISprite UIButton BoxCollider2D
InfoDialog/ButtonRate : UISprite UIButton BoxCollider2D");
            foreach (var b in dialog.GetComponentsInChildren<UIButton>(true))
                b.onClick.Add(new EventDelegate(dialog.GetComponent<InfoDialog>(), "OnButtonClick"));
            return dialog;
        };
    }
}
