/*
 * Builds the paper thumbnail slots. It first shows the paper type saved in preferences out of
 * three containers under "now", and takes five slot anchors from each container, fifteen in all.
 * It then loads textures PaperTexture6 to PaperTexture20 and places each one as a sprite in its
 * matching slot, sized from the panel height and the screen aspect. In scene P014Makepaper1 each
 * sprite also becomes touchable. ScaleTexture separately resamples a texture bilinearly.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class P014Paper : MonoBehaviour {
    //单例
    public static P014Paper instance;
    private List<Transform> PaperType;
    private List<Transform> mNowPaperPos;
    GameObject mNowPaper;
    /// <summary>
    /// Screen width divided by height, recomputed on each ResetPaper; 1920x1080 gives about 1.78.
    /// </summary>
    public float proprotion;
    void Awake() {
        if (instance == null) {
            instance = this;
        }
    }	
    // Use this for initialization
    public void Start() {
        ResetPaper();
    }
    public void ResetPaper(){
        proprotion = (float)Screen.width / (float)Screen.height;
        PaperType = new List<Transform>();
        mNowPaperPos = new List<Transform>();
        // Returns 0 when the key was never saved, so the first paper type is shown.
        int paperIndex = PlayerPrefs.GetInt("mLastPaperTypeIndex");
        Transform now = transform.Find("now");
        for (int y = 0; y < 3; y++) {
            PaperType.Add(now.GetChild(y));
        }
        PaperType[paperIndex].gameObject.SetActive(true);
        for (int i = 0; i < 3; i++) {
            for (int j = 0; j < 5; j++) {
                // Anchors are stored type by type: indexes 0-4 belong to type 0, 5-9 to type 1 and
                // 10-14 to type 2.
                mNowPaperPos.Add(PaperType[i].transform.GetChild(j).GetChild(0));
            }
        }
        for (int index = 0; index <15; index++) {
            // Index 0 loads PaperTexture6 and index 14 loads PaperTexture20.
            int paperName = index + 6;
            Texture2D tex_mediumTexture = CandyUtils.GetTextureFrom("PaperTexture" + paperName);
            print(tex_mediumTexture);
            if (tex_mediumTexture != null && tex_mediumTexture != null) {
                UnityEngine.Sprite tSprite = Sprite.Create(tex_mediumTexture, new Rect(0, 0, tex_mediumTexture.width, tex_mediumTexture.height), new Vector2(0.5f, 0.5f));
                GameObject newObject = Instantiate(Resources.Load<GameObject>("UI/P014Makepaper/Prefabs/Empty"));
                // Parented to the anchor's container, and worldPositionStays false keeps the
                // prefab's local layout.
                newObject.transform.SetParent(mNowPaperPos[index].parent, false);
                UI2DSprite ui2DSprite = newObject.GetComponent<UI2DSprite>();
                ui2DSprite.sprite2D = tSprite;
                // Width is the panel height times the aspect, so a 600-high panel at 1.78 gives a
                // width of 1066.
                ui2DSprite.height = (int)newObject.transform.parent.GetComponent<UIPanel>().height;
                ui2DSprite.width = (int)(ui2DSprite.height * proprotion);
                ui2DSprite.autoResizeBoxCollider = true;
                if (SceneManager.GetActiveScene().name.Equals("P014Makepaper1")) {
                    BoxCollider2D boxCollider2D = newObject.GetComponent<BoxCollider2D>();
                    boxCollider2D.size = new Vector2(ui2DSprite.width, ui2DSprite.height);
                    newObject.AddComponent<PhotoTouch>().texture2d = tex_mediumTexture;
                    newObject.AddComponent<NGUIEventDelegate>();
                    newObject.name = "PaperTexture" + paperName;
                    // 按钮需要有特殊名字以接收按键消息   需保存的照片名
                    paperName += 20;
                    newObject.GetComponent<PhotoTouch>().g_SaveClickName = "PaperTexture" + paperName;
                    tex_mediumTexture = null;
                }
            }
        }
    }
    public Texture2D ScaleTexture(Texture2D source,int targetWidth,int targetHeight) {
        if (source == null) {
            return null;
        }
        Texture2D result = new Texture2D(targetWidth , targetHeight ,source.format , false);
        
        for (int i = 0; i < result.height ; i++) {
            for (int j = 0; j < result.width; j++) {
                // Samples at u=j/width and v=i/height, so with a target width of 4 the columns
                // read u 0, 0.25, 0.5 and 0.75.
                Color newColor = source.GetPixelBilinear((float)j/(float)result.width , (float)i/(float)result.height);
                result.SetPixel(j , i, newColor);
            }
        }
        // Apply pushes the SetPixel changes to the GPU copy of the texture.
        result.Apply();
        return result;
    }
}
