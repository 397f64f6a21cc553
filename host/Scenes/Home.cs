// Prefab files of the store, the info dialog and the other popups that home and the locked pages open, with blank art.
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

    static void Prefabs_Popups()
    {
        Kit.Prefab("UI/GeneralUI/Prefabs/MessageBox", @"
MessageBox : UIPanel
MessageBox/Description : UILabel
MessageBox/Yes : UISprite BoxCollider2D
MessageBox/No : UISprite BoxCollider2D
MessageBox/Ok : UISprite BoxCollider2D");

        Kit.Prefab("UI/Survey/Perfabs/gender_survey", @"
gender_survey : UIPanel LBPlayerSurvey
gender_survey/girl : UISprite BoxCollider2D
gender_survey/boy : UISprite BoxCollider2D");
        string age = @"
age_survey_green : UIPanel LBPlayerSurvey
age_survey_green/ageLabel : UILabel
age_survey_green/ok : UISprite BoxCollider2D
age_survey_green/age_delete : UISprite BoxCollider2D";
        for (int i = 0; i <= 9; i++) age += $"\nage_survey_green/num{i} : UISprite BoxCollider2D";
        Kit.Prefab("UI/Survey/Perfabs/age_survey_green", age);

        Kit.Prefab("UI/GetFree/Prefabs/GetFreePanel", @"
GetFreePanel : UIPanel
GetFreePanel/title : UISprite
GetFreePanel/ContentLbl : UILabel
GetFreePanel/Times : UILabel
GetFreePanel/schedule : UISprite
GetFreePanel/BtnConnect : UISprite
GetFreePanel/BtnGet : UISprite UIButton BoxCollider2D
GetFreePanel/BtnWatch : UISprite UIButton BoxCollider2D
GetFreePanel/Close : UISprite UIButton BoxCollider2D");
    }
}
