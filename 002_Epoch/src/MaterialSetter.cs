/*
 * Replaces the material of every MeshRenderer under this object, inactive ones included, with the
 * normal or low material chosen by the game's graphic quality. It runs 0.2 seconds after Start and
 * does nothing when no GameManager exists.
 */
using UnityEngine;
using System.Collections;

public class MaterialSetter : MonoBehaviour
{
    bool autoCubemap = false;
    MeshRenderer[] cachedMeshes;
    [SerializeField]
    Material normal;
    [SerializeField]
    Material low;

    Cubemap cubemap;
    const string cubemapVal = "_Cubemap";

	IEnumerator Start()
    {
        if (GameManager.Instance == null)
            yield break;

        yield return Yielders.Get (0.2f);
        SetMaterials();
    }



    void SetMaterials()
    {
        if (autoCubemap && cubemap == null)
            cubemap = FindCubemap();

        // Collected on the first run and reused after that; the true argument includes inactive
        // children.
        if (cachedMeshes == null)
            cachedMeshes = GetComponentsInChildren<MeshRenderer>(true);

        for (int i = 0; i < cachedMeshes.Length; i++)
        {
            MeshRenderer mr = cachedMeshes[i];
            // The choice depends only on the quality setting. A null result, for any quality other
            // than NORMAL or LOW, leaves the existing material in place.
            Material mat = GetMaterial(mr.sharedMaterial);
            if (mat != null)
                mr.sharedMaterial = mat;

            if (autoCubemap && cubemap != null)
                mat.SetTexture(cubemapVal, cubemap);
        }
    }

    Material GetMaterial(Material mat)
    {
        if (GameManager.Instance.options.graphicQuality == GraphicQuality.NORMAL)
            return normal;
        else if (GameManager.Instance.options.graphicQuality == GraphicQuality.LOW)
            return low;
        return null;
    }

    /// <summary>
    /// Prefers the menu's cubemap, falls back to the current track's, and returns null if neither
    /// exists.
    /// </summary>
    Cubemap FindCubemap()
    {
        if (MenuManager.Instance != null)
            return MenuManager.Instance.cubemap;
        if (GameManager.Instance != null && GameManager.Instance.currentTrack != null)
            return GameManager.Instance.currentTrack.cubemap;
        return null;
    }
}
