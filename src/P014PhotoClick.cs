/*
 * Drives the snapshot popup. Awake fits the snapshot texture and its background to the screen
 * aspect, moves the close button relative to a 16:9 baseline and localizes the labels of the three
 * buttons. Start wires the Email, Photos and Share buttons, found among the direct children, and
 * the close button. Each handler plays a sound and reports an event tagged with the current scene
 * name. Close hands control back to P014Makepaper1 and hides the popup.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
public class P014PhotoClick : MonoBehaviour {
    public GameObject g_sender;
    
    void Awake() {
        UITexture tTexture=transform.Find("SnapshotBg/SnapshotTexture").GetComponent<UITexture>();
		float aspect = (float)Screen.width / (float)Screen.height;
        // Height stays fixed and width follows the screen: a 500-high texture on a 2:1 screen
        // becomes 1000 wide.
        tTexture.width= (int)(tTexture.height * aspect);
        UISprite tBg = transform.Find("SnapshotBg").GetComponent<UISprite>();
        tBg.width = tTexture.width+55;
        Transform tClose=transform.Find("SnapshotBg/ButtonClose");
        // 1.7777778 is 16:9, so on a 16:9 screen the close button stays put, and on a 2:1 screen
        // its x is multiplied by 1.125.
        float aspectScale = aspect / 1.7777778f;
        tClose.transform.position = new Vector3(tClose.transform.position.x * aspectScale,tClose.transform.position.y, tClose.transform.position.z);
        CandyUtils.AutoSetLabel(transform.Find("ButtonShare/@snapshot:share").gameObject);
        CandyUtils.AutoSetLabel(transform.Find("ButtonEmail/@snapshot:email").gameObject);
        CandyUtils.AutoSetLabel(transform.Find("ButtonPhotos/@snapshot:photos").gameObject);
    }
    void Start() {
        // Only direct children are scanned, and names must match exactly.
        foreach (Transform temp in transform) {
            if(temp.name.Equals("ButtonEmail")){
                temp.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClickEmail));
            }else if(temp.name.Equals("ButtonPhotos")){
                temp.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClickPhoto));
            }else if(temp.name.Equals("ButtonShare")){
                temp.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClickShare));
            }
        }
        UIButton tButton=transform.Find("SnapshotBg/ButtonClose").GetComponent<UIButton>();
        tButton.onClick.Add(new EventDelegate(OnClickClose));
    }
    void OnClickPhoto(){
        Common.PlaySoundEffect("Common:button");
        GameObject originTexture = transform.Find("SnapshotBg/SnapshotTexture").gameObject;
        // A copy is animated and destroyed, so the popup keeps its own snapshot on screen.
        GameObject newTexture = Instantiate(originTexture);
        newTexture.transform.parent = originTexture.transform.parent;
        newTexture.transform.position = originTexture.transform.position;
        newTexture.transform.localScale = originTexture.transform.localScale;
        // Depth 999 draws the copy above other widgets, and MarkParentAsChanged makes NGUI re-find
        // its panel after the reparenting.
        newTexture.GetComponent<UITexture>().depth = 999;
        NGUITools.MarkParentAsChanged(newTexture);
        DG.Tweening.Sequence mSequence = DOTween.Sequence();
        // UIButton.current is the button being clicked, so the copy flies toward Photos while
        // shrinking to zero and rotating 100 degrees, all within one second.
        mSequence.Append(newTexture.transform.DOMove(UIButton.current.transform.position, 1, false));
        mSequence.Join(newTexture.transform.DOScale(Vector3.zero, 1));
        mSequence.Join(newTexture.transform.DOLocalRotate(new Vector3(0, 0, 100), 1, RotateMode.Fast));
        // The album save and the event run only after the tween finishes, and then the copy is
        // removed.
        mSequence.OnComplete(delegate { 
            WJUtils.SaveLastScreenshotToSystemAlbum("SuperheroCandy");
            WJUtils.UmengEvent("photosave", new string[]{SceneManager.GetActiveScene().name});
            Destroy(newTexture); 
        });       
    }
    void OnClickEmail(){
        Common.PlaySoundEffect("Common:button");
        WJUtils.UmengEvent("photoemail", new string[]{ SceneManager.GetActiveScene().name });
        // The message text and the path returned by SaveLastScreenshot(false) are joined into one
        // string.
        WJUtils.SendEMail("|超能小特工糖糖!|找到一个很好玩的儿童游戏，赶快下载下来玩玩吧!\n\n 这是下载地址: http://appstore.example/app/C000000000|" + WJUtils.SaveLastScreenshot(false));
    }
    void OnClickShare(){
        Common.PlaySoundEffect("Common:button");
        WJUtils.UmengEvent("photoshare", new string[] { SceneManager.GetActiveScene().name });
        // Shares the same saved screenshot with an empty text argument.
        WJUtils.SharePhoto(WJUtils.SaveLastScreenshot(false), string.Empty, "YOUR_SHARE_APP_ID");
    }
    void OnClickClose() {
        Common.PlaySoundEffect("Common:close");
        // Restores ads and the next button through P014Makepaper1.instance, which must already be
        // set.
        P014Makepaper1.instance.GShowAds();
        P014Makepaper1.instance.ShowNextBtn();
        gameObject.GetComponent<Animator>().Play("photoLayer@Out");
        // Drops the popup's reference to the snapshot texture before hiding it.
        transform.Find("SnapshotBg/SnapshotTexture").GetComponent<UITexture>().mainTexture = null;
        gameObject.SetActive(false);
    }
}
