using UnityEngine;

// Candy's dress-up model: one part a type (cloth, item, hat, head); the number worn is saved as "candy_{type}No" (0 = none).
// A batch change saves and shows all parts once at its end.
public class CandyModel : MonoBehaviour
{
    private bool mInBatch;

    void Start()
    {
        RefreshCloth();
    }

    public void BeginBatchChangeCloth()
    {
        mInBatch = true;
    }

    public void EndBatchChangeCloth()
    {
        mInBatch = false;
        PlayerPrefs.Save();
        RefreshCloth();
    }

    public void ChangeCloth(string type, int num)
    {
        PlayerPrefs.SetInt(string.Format("candy_{0}No", type), num);
        if (!mInBatch)
        {
            RefreshCloth();
        }
    }

    // Each part child shows the sprite of the number worn, or hides when none is.
    public void RefreshCloth()
    {
        foreach (string type in new string[] { "cloth", "item", "hat", "head" })
        {
            GameObject part = gameObject.FindGameObjectByNameInAllChildren(type);
            if (!part) continue;
            int num = PlayerPrefs.GetInt(string.Format("candy_{0}No", type), 1);
            part.SetActive(num > 0);
            SpriteRenderer sr = part.GetComponent<SpriteRenderer>();
            if (sr) sr.sprite = Resources.Load<Sprite>("Candy/" + type + num);
        }
    }
}
