/*
 * Lets a photo be dragged onto paper slots or the trash, tracked by a PhotoState field. Touch
 * begin reparents the photo under TouchPar and enlarges it, moves make it follow the finger, and
 * trigger contacts collect nearby pos and trash colliders. On release, End picks the closest of
 * these within 0.5 units. The trash deletes the photo and its saved texture; a slot runs
 * SetInToPaper, which re-saves the textures under the slot's index; otherwise SetBack returns the
 * photo home. Tapping a photo already in paper opens the photo layer with its click texture.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
public class PhotoTouch : MonoBehaviour {
    [HideInInspector]
    PhotoState photoState;
    /// <summary>
    /// State that SetBack restores; Start sets it from the parent, and it switches to InPaper once
    /// the photo lands in a slot.
    /// </summary>
    PhotoState defaultState;
    Vector3 mStartPosition;
    Vector3 mStartScale;
    UISprite mTrashSprite;
    public Texture2D texture2d;
    int _minIndex;
    List<Transform> mEnterTransform;
    Transform mTouchingParent;
    Transform mStartParent;
    float distance;
    GameObject mCorrcetSmall;
    Transform snapShot;
    Tweener tweener;
    /// <summary>
    /// Persistent texture name shown when this photo is tapped in paper; SetInToPaper updates it to
    /// the slot's click name.
    /// </summary>
    public string g_SaveClickName;

    [HideInInspector]
    enum PhotoState {
        OnStart,
        OnTouching,
        InPaper,
        IsDoAni,
    }
    void Awake() {
        mTrashSprite = CandyUtils.FindGameObject("UI Root", "trash").GetComponent<UISprite>();
        mTouchingParent = CandyUtils.FindGameObject("UI Root", "TouchPar").transform;
        mCorrcetSmall = CandyUtils.FindGameObject("UI Root", "correctsmall");
        snapShot = CandyUtils.FindGameObject("UI Root", "photoLayer").transform;
    }
    void Start() {
        NGUIEventDelegate ngui = GetComponent<NGUIEventDelegate>();
        ngui.OnSingleClick += Event_OnSingleClick;
        ngui.OnTouchBegin += Event_OnTouchBegin;
        ngui.OnMoving += Event_OnMoving;
        ngui.OnTouchEnd += Event_OnTouchEnd;
        // A photo whose parent is named pos starts inside the paper; any other starts in the tray.
        if (!transform.parent.name.Equals("pos")) {
            photoState = PhotoState.OnStart;
            defaultState = photoState;
        } else {
            photoState = PhotoState.InPaper;
            defaultState = photoState;
        }
    }
    void Update() {
        // Holds the tip timer at zero while the photo is dragged or animating, or while the photo
        // layer is open.
        if (photoState != PhotoState.OnStart && photoState != PhotoState.InPaper) P014Makepaper1.instance.mTipTime = 0;
        if (snapShot.gameObject.activeSelf) P014Makepaper1.instance.mTipTime = 0;
        if (photoState == PhotoState.OnTouching) {
            // Keeps the dragged photo under TouchPar, reparenting it again if something moved it.
            if (!transform.parent.name.Equals("TouchPar")) {
                transform.SetParent(mTouchingParent.transform);
                NGUITools.MarkParentAsChanged(this.gameObject);
            }
        }
    }
    void Event_OnSingleClick(NGUIEventDelegate sender) {
        print(sender);
        // Only photos already in paper open the photo layer. The tap also ran StartTouch, which
        // reparented and enlarged the photo, and touch end skips End in InPaper state, so the
        // SetBack started here puts the photo back in its slot.
        if (photoState == PhotoState.InPaper) {
            P014Makepaper1.instance.GHideAds();
            P014Makepaper1.instance.HideNextBtn();
            snapShot.gameObject.SetActive(true);
            UITexture snapShotTexture = snapShot.transform.Find("SnapshotBg/SnapshotTexture").GetComponent<UITexture>();
            print(g_SaveClickName);
            snapShotTexture.mainTexture = CandyUtils.GetTextureFrom(g_SaveClickName);
            Animator aniController = snapShot.GetComponent<Animator>();
            snapShot.GetComponent<P014PhotoClick>().g_sender = this.gameObject;
            aniController.Play("photoLayer@In");
            StartCoroutine(SetBack());
            mTrashSprite.spriteName = "trash1";
        }
    }
    void Event_OnMoving(NGUIEventDelegate sender) {
        print(sender);
        if (photoState == PhotoState.IsDoAni)  return;
        // The first move turns a touch into a drag; the photo follows the touch point converted
        // from screen to world space.
        photoState = PhotoState.OnTouching;
        Vector3 pos = UICamera.mainCamera.ScreenToWorldPoint(UICamera.currentTouch.pos);
        sender.transform.position = pos;
    }
    void Event_OnTouchEnd(NGUIEventDelegate sender) {
        print(sender);
        P014Makepaper1.instance.StopTip();
        // OnStart is accepted too, so a tray photo released without moving still goes through End
        // and returns via SetBack.
        if (photoState == PhotoState.OnTouching || photoState == PhotoState.OnStart) {
            End();
            P014Makepaper1.instance.StopAniGameObjects();
        }
    }
    void Event_OnTouchBegin(NGUIEventDelegate sender) {
        print(sender);
        P014Makepaper1.instance.StopTip();
        // Begin is ignored while a drag or animation runs, so a second touch cannot restart
        // StartTouch.
        if (photoState == PhotoState.OnTouching || photoState == PhotoState.IsDoAni)  return;
        Common.PlaySoundEffect("Common:click_normal");
        StartTouch();
    }
    void OnTriggerEnter2D(Collider2D collision) {
        if (photoState != PhotoState.OnTouching)  return;
        if (collision.name.Equals("pos") || collision.name.Equals("trash")) {
            // Only pos and trash colliders hit during a drag are kept, at most 15; a collider
            // entered twice is listed twice.
            if (mEnterTransform.Count >= 15) return;
            mEnterTransform.Add(collision.transform);
        }
    }
    void StartTouch() {
        mTrashSprite.spriteName = "trash2";
        // A fresh candidate list for each drag; the start parent, position and scale are saved for
        // SetBack.
        mEnterTransform = new List<Transform>();
        P014Makepaper1.instance.DoAniGameObjects();
        mStartParent = transform.parent;
        mStartPosition = transform.position;
        mStartScale = transform.localScale;
        transform.localRotation = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);
        transform.SetParent(mTouchingParent.transform);
        NGUITools.MarkParentAsChanged(this.gameObject);
        tweener = transform.DOLocalRotate(new Vector3(0, 0, 0), 0.3f);
        // Enlarged by 10% while held; SetBack restores mStartScale.
        transform.localScale = transform.localScale * 1.1f;
    }
    void End() {
        mTrashSprite.spriteName = "trash1";
        // The nearest candidate strictly closer than 0.5 units wins. With a slot at 0.3 and the
        // trash at 0.2, the trash is chosen. With nothing under 0.5, _minIndex stays -1 and the
        // photo returns.
        float distance = 0.5f;
        float vdistance = 10f;
        _minIndex = -1;
        for (int i = 0; i < mEnterTransform.Count; i++) {
            vdistance = Vector3.Distance(mEnterTransform[i].position, transform.position);
            if (vdistance < distance) {
                distance = vdistance;
                _minIndex = i;
            }
        }
        if (_minIndex != -1) {
            if (mEnterTransform[_minIndex].name.Equals("trash")) {
                Destroy(this.gameObject);
                // Unity defers Destroy to the end of the frame, so transform.name is still
                // readable for removing the texture saved under this photo's name.
                CandyUtils.RemoveTextureToPersistent(transform.name);
            }else StartCoroutine(SetInToPaper());
        } else {
            StartCoroutine(SetBack());
        }
    }
    IEnumerator SetBack() {
        photoState = PhotoState.IsDoAni;
        transform.DOMove(mStartPosition, 0.4f);
        string _name = mStartParent.name;
        // The first two characters of the start parent's name choose the return rotation, so that
        // name needs at least two characters or Substring throws.
        _name = _name.Substring(0, 2);
        if (_name == "ph")
            tweener = transform.DOLocalRotate(new Vector3(0, 0, -23.6f), 0.4f);
        else if (_name == "po")
            tweener = transform.DOLocalRotate(new Vector3(0, 0, 0), 0.4f);
        transform.localScale = mStartScale;
        // Waits out the 0.4 s move, then reparents and zeroes the local position, snapping the
        // photo exactly onto its parent.
        yield return new WaitForSeconds(0.4f);
        transform.SetParent(mStartParent);
        NGUITools.MarkParentAsChanged(this.gameObject);
        transform.localPosition = new Vector3(0, 0, 0);
        P014Makepaper1.instance.StopAniGameObjects();
        photoState = defaultState;
        _name = this.transform.parent.name.Substring(0, 2);
        if (_name == "ph") {
            tweener = transform.DOLocalRotate(new Vector3(0, 0, 0), 0.3f);
        }
    }
    IEnumerator SetInToPaper() {
        photoState = PhotoState.IsDoAni;
        // Scale factor that makes the photo's drawn height equal the slot panel's. A panel of 200
        // and a sprite of 100 at scale 1.1 give 200/110 ≈ 1.82, and 1.1 × 1.82 = 2.0 draws the
        // photo 200 high.
        float proportion = this.mEnterTransform[_minIndex].GetComponent<UIPanel>().height / (transform.GetComponent<UI2DSprite>().height * transform.localScale.x);
        transform.DOScale(transform.localScale * proportion, 0.5f);
        Sequence se = DOTween.Sequence();
        // Two linear 0.25 s legs through a point halfway across in x and 0.3 up give a small arc
        // into the slot.
        Vector3 vec = new Vector3((mEnterTransform[_minIndex].position.x + transform.position.x) / 2, transform.position.y + 0.3f, 0);
        se.Append(transform.DOMove(vec, 0.25f).SetEase(Ease.Linear));
        se.Append(transform.DOMove(mEnterTransform[_minIndex].position, 0.25f).SetEase(Ease.Linear));
        mCorrcetSmall.transform.position = mEnterTransform[_minIndex].transform.position;
        yield return new WaitForSeconds(0.5f);
        mCorrcetSmall.GetComponent<ParticleSystem>().Play();
        Common.PlaySoundEffect("P014:p014_photoshow");
        Common.PlaySoundEffect("Effect:p005_correctsmall");
        string _removeName = transform.name;
		int saveIndex = 0;
		int saveClickIndex = 0;
		int startClickIndex = 0;
		// Paper type 0, 1 or 2 offsets the slot's sibling index by 6, 11 or 16. Type 1 with slot
		// sibling 2 gives PaperTexture13, with click texture PaperTexture33. Any other type leaves
		// both bases at 0.
		switch(P014Makepaper1.instance.mLastPaperTypeIndex)
		{
			case 0:
		saveIndex = mEnterTransform[_minIndex].GetSiblingIndex() + 6;
				startClickIndex = mStartParent.GetSiblingIndex() + 6;
				break;
			case 1:
		saveIndex = mEnterTransform[_minIndex].GetSiblingIndex() + 11;
				startClickIndex = mStartParent.GetSiblingIndex() + 11;
				break;
			case 2:
		saveIndex = mEnterTransform[_minIndex].GetSiblingIndex() + 16;
				startClickIndex = mStartParent.GetSiblingIndex() + 16;
				break;
			}
		saveClickIndex = saveIndex + 20;
				startClickIndex += 20;
				string _saveName = "PaperTexture" + saveIndex;
				string _saveClickName = "PaperTexture" + saveClickIndex;
				if (transform.name.Equals(g_SaveClickName)) {
			print("do");
					CandyUtils.RemoveTextureToPersistent (_saveClickName);
					CandyUtils.RenameTexturePersistent (g_SaveClickName, _saveClickName);
				} else {
			string _otherBclickSaveName = "PaperTexture" + startClickIndex;
					// The click texture saved for the old slot moves to the new slot's click name,
					// replacing what was there. When both names match nothing is done, since
					// removing first would delete the file being renamed.
					if (!_otherBclickSaveName.Equals (_saveClickName)) {
				CandyUtils.RemoveTextureToPersistent (_saveClickName);
						CandyUtils.RenameTexturePersistent (_otherBclickSaveName, _saveClickName);
					}
				}
				// A slot with two children already holds a photo after its first child; that photo
				// is destroyed so this one replaces it.
				if (mEnterTransform[_minIndex].childCount == 2) {
					Destroy (mEnterTransform [_minIndex].GetChild (1).gameObject);
				}
            g_SaveClickName = _saveClickName;
            transform.SetParent(mEnterTransform[_minIndex]);
            NGUITools.MarkParentAsChanged(this.gameObject);
                mEnterTransform[_minIndex].transform.GetComponent<UIPanel>().alpha = 1.0f;
        CandyUtils.RemoveTextureToPersistent(_removeName);
        // Textures wider than 300 are downscaled to width 300, with the height taken from
        // P014Paper's proprotion, before saving under the slot's name.
        if(texture2d.width > 300) {
            texture2d = P014Paper.instance.ScaleTexture(texture2d, 300 ,(int)(300/P014Paper.instance.proprotion));
        }

        CandyUtils.SaveTextureToPersistent(ref texture2d, _saveName);
        // Renaming the object to the save name lets a later drag to the trash or to another slot
        // find this texture by transform.name.
        this.transform.name = _saveName;
        photoState = PhotoState.InPaper;
        // Setting the default to InPaper makes future SetBack calls return the photo to this slot.
        defaultState = photoState;
        tweener = transform.DOLocalRotate(new Vector3(0, 0, 0), 0.4f);
    }
}
