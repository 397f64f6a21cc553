/*
 * Dresses an npc by writing slot-to-picture entries into its NpcBase, adding that component in
 * Awake if the object has none. Cloth pictures follow the pattern change/cloth/clothN and face
 * parts follow change/<slot>/<slot>N, with N from 1 to 5. A child named shadow is hidden at start
 * and is shown or hidden on request.
 */
using UnityEngine;

// An npc on a page: its skin slots (through NpcBase), clothes, hat and shadow.
public class NpcModel : MonoBehaviour
{
    private const int CLOTH_COUNT = 5;
    private const int FACE_COUNT = 5;

    public bool isDefaultShowShadow = true;
    public int mClothNo = 1;

    protected NpcBase changeScript;
    private GameObject mShadowGo;

    public NpcModel()
    {
    }

    protected virtual void Awake()
    {
        changeScript = GetComponent<NpcBase>();
        if (changeScript == null)
        {
            changeScript = gameObject.AddComponent<NpcBase>();
        }
        Transform shadow = transform.Find("shadow");
        if (shadow)
        {
            mShadowGo = shadow.gameObject;
            mShadowGo.SetActive(false);
        }
    }

    public void LoadCloth()
    {
        changeScript.ChangeTexture("cloth", string.Format("change/cloth/cloth{0}", mClothNo));
    }

    public void TakeOffHat()
    {
        changeScript.ChangeTexture("hat", null);
    }

    public void ShowShadow()
    {
        if (mShadowGo) mShadowGo.SetActive(true);
    }

    public void HideShadow(bool playAnimation = true)
    {
        if (mShadowGo) mShadowGo.SetActive(false);
    }

    // Puts on other clothes and another face, chosen at random.
    public void RandomChange()
    {
        // Integer Random.Range excludes its upper bound, so CLOTH_COUNT + 1 gives 1 to 5
        // inclusive.
        mClothNo = Random.Range(1, CLOTH_COUNT + 1);
        LoadCloth();
        foreach (string slot in new[] { "eye", "hair", "mouth", "nose" })
        {
            // Each face part draws its own number, so an npc can end up with eye3 and hair1.
            changeScript.ChangeTexture(slot, string.Format("change/{0}/{0}{1}", slot, Random.Range(1, FACE_COUNT + 1)));
        }
    }
}
