using System.Collections.Generic;
using UnityEngine;

// The skin of an npc spine model: which picture each slot (eye, hair, cloth, hat ...) shows,
// and the names of the npc model prefabs under Spine/npc/Perfabs/.
public class NpcBase : MonoBehaviour
{
    public enum ModelName
    {
        None = 0,
        Npc01,
        Npc02,
        Npc03,
        Npc04,
        Npc05,
        Npc06,
        Npc07
    }

    public readonly Dictionary<string, string> mSlotFiles = new Dictionary<string, string>();

    public static string GetModelNameStr(ModelName name)
    {
        return name.ToString().ToLower();
    }

    // Shows the picture file in the slot; a null file empties the slot.
    public void ChangeTexture(string slot, string file)
    {
        if (file == null)
        {
            mSlotFiles.Remove(slot);
            return;
        }
        mSlotFiles[slot] = file;
    }
}
