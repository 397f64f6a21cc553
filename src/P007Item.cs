/*
 * Lets an item be dragged in the Art camera's world while touches arrive through NGUI's UI camera.
 * It logs each touch event and repositions the item on begin and move.
 */
using UnityEngine;

public class P007Item : MonoBehaviour {
	
	
    private Camera mCamera;
	private Camera uiCamera;

	// Use this for initialization
	void Awake () {

		// Expects an NGUIEventDelegate already on the object; Awake does not add one.
		NGUIEventDelegate ngEvent = this.gameObject.GetComponent<NGUIEventDelegate>();
        ngEvent.OnSingleClick += EventDelegate_OnSingleClick;
        ngEvent.OnTouchBegin += EventDelegate_OnTouchBegin;
        ngEvent.OnMoving += EventDelegate_OnMoving;
        ngEvent.OnTouchEnd += EventDelegate_OnTouchEnd;

		this.mCamera = CandyUtils.FindGameObject("Art","Camera").GetComponent<Camera>();
		this.uiCamera = UICamera.mainCamera;
	}

    void EventDelegate_OnTouchEnd(NGUIEventDelegate sender)
    {
        Debug.Log("OnTouchEnd"+sender.name);
    }


    void EventDelegate_OnMoving(NGUIEventDelegate sender)
    {
        Debug.Log("OnTouchMoving"+sender.name);
        // Converts the touch through the UI camera's viewport into the Art camera's world, so a
        // touch at the screen centre lands at the Art camera's centre.
        Vector3 movingPos = uiCamera.ScreenToWorldPoint(UICamera.currentTouch.pos);

        Vector3 viewPos = uiCamera.WorldToViewportPoint(movingPos);

        Vector3 movingWorldPos = this.mCamera.ViewportToWorldPoint(viewPos);
        // Keeps the object's own z, so dragging never changes its depth.
        movingWorldPos.z = this.gameObject.transform.position.z;
        this.gameObject.transform.position = movingWorldPos;

    }

    void EventDelegate_OnTouchBegin(NGUIEventDelegate sender)
    {
        Debug.Log("OnTouchBegin"+sender.name);

        //UI转成Camera坐标
        Vector3 startPos = uiCamera.ScreenToWorldPoint(UICamera.currentTouch.pos);

        //Camera转成世界坐标
        Vector3 viewPos = uiCamera.WorldToViewportPoint(startPos);

        //原物体转为世界坐标
        Vector3 startWorldPos = this.mCamera.ViewportToWorldPoint(viewPos);
        // Uses the same conversion as moving, so the item jumps under the finger when the touch
        // begins.
        startWorldPos.z = this.gameObject.transform.position.z;
        this.gameObject.transform.position = startWorldPos;
    }

    void EventDelegate_OnSingleClick(NGUIEventDelegate sender) {

        Debug.Log("click"+sender.name);
    }

}
