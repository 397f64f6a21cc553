using UnityEngine;

// The boss-in banner: shows the picture of the boss this round plays against (boss1, boss2, boss3 children).
public class BossEffect : MonoBehaviour
{
    public void ChangeBoss(int bossNo)
    {
        foreach (Transform child in transform)
        {
            if (child.name.StartsWith("boss"))
            {
                child.gameObject.SetActive(child.name == "boss" + bossNo);
            }
        }
    }
}
