/*
 * Deactivates its own GameObject whenever OnOutFinish is called.
 */
using UnityEngine;

public class P008Remember : MonoBehaviour
{

    public void OnOutFinish()
    {
        gameObject.SetActive(false);
    }
}
