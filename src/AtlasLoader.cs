/*
 * Answers Unity sprite-atlas requests by loading a SpriteAtlas from Resources under the requested
 * tag, subscribed only while enabled.
 */
using UnityEngine;
using UnityEngine.U2D;

public class AtlasLoader : MonoBehaviour
{
    void OnEnable()
    {
        SpriteAtlasManager.atlasRequested += RequestAtlas;
    }

    void OnDisable()
    {
        SpriteAtlasManager.atlasRequested -= RequestAtlas;
    }

    // Callback for loading atlas.
    private void RequestAtlas(string tag, System.Action<SpriteAtlas> callback)
    {
        callback(Resources.Load<SpriteAtlas>(tag));
    }
}
