/*
 * Reacts to clicks on the snapshot panel's buttons and picks the action by the clicked button's
 * name. The share and email buttons pass the last saved screenshot to WJUtils. The photos and
 * paper buttons fly a copy of the shown snapshot into the clicked button and save when the flight
 * ends. The close button raises OnClickClose for any subscriber.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class Snapshot : MonoBehaviour
{
	public delegate void EventClose();
	public event EventClose OnClickClose;

	void OnSnapshotButtonClick()
	{
		// The name and object are copied to locals because the completion delegate runs a second
		// later, when UIButton.current may point at another button or be null.
		string buttonName = UIButton.current.name;
		GameObject buttonGo = UIButton.current.gameObject;

		if (buttonName == "ButtonShare")
		{
			Common.PlaySoundEffect("Common:button");
			WJUtils.UmengEvent("photoshare", SceneManager.GetActiveScene().name);
			WJUtils.SharePhoto(WJUtils.SaveLastScreenshot(), string.Empty, "YOUR_FACEBOOK_APP_ID");
		}
		else if (buttonName == "ButtonEmail")
		{
			Common.PlaySoundEffect("Common:button");
			WJUtils.UmengEvent("photoemail", SceneManager.GetActiveScene().name);
			WJUtils.SendEMail("|超能小特工糖糖!|找到一个很好玩的儿童游戏，赶快下载下来玩玩吧!\n\n 这是下载地址: http://appstore.huawei.com/app/C100300423|" + WJUtils.SaveLastScreenshot());
		}
		else if (buttonName == "ButtonPhotos" || buttonName == "ButtonPaper")
		{
			Common.PlaySoundEffect("Common:button");
			GameObject go = CandyUtils.FindGameObject("UI Root", "SnapshotTexture");
			GameObject newTexture = GameObject.Instantiate(go);
			newTexture.transform.parent = go.transform.parent;
			newTexture.transform.position = go.transform.position;
			newTexture.transform.localScale = go.transform.localScale;
			newTexture.GetComponent<UITexture>().depth = 999;
			NGUITools.MarkParentAsChanged(newTexture);
			// Append and then two Joins make the move to the button, the shrink to zero and a 100
			// degree turn on z run together over one second.
			Sequence sequence = DOTween.Sequence();
			sequence.Append(newTexture.transform.DOMove(UIButton.current.transform.position, 1f));
			sequence.Join(newTexture.transform.DOScale(Vector3.zero, 1f));
			sequence.Join(newTexture.transform.DOLocalRotate(new Vector3(0f, 0f, 100f), 1, RotateMode.Fast));
			sequence.OnComplete(
				delegate()
				{
					ParticleSystem particle = CandyUtils.ShowParticles("Particles/correctsmall_UI", buttonGo, -1f, true);
					particle.GetComponent<Renderer>().sortingLayerName = "Popup";
					if (buttonName == "ButtonPhotos")
					{
						WJUtils.SaveLastScreenshotToSystemAlbum("SuperheroCandy");
						WJUtils.UmengEvent("photosave", SceneManager.GetActiveScene().name);
					}
					else if (buttonName == "ButtonPaper")
					{
						WJUtils.UmengEvent("photoalbum", SceneManager.GetActiveScene().name);
						GameManager.Instance.SaveTextureToPaper();
					}
					// The flying copy is removed only after the save step, so the original
					// snapshot texture is left untouched.
					Destroy(newTexture);
				}
			);
		}
		else if (buttonName == "ButtonClose")
		{
			Common.PlaySoundEffect("Common:close");
			if (OnClickClose != null)
			{
				OnClickClose();
			}
		}
	}
}
