using UnityEngine;

/// <summary>
/// Scrolls the texture of one material of this renderer (the track), chosen by name.
/// </summary>
public class MaterialAnimtion : MonoBehaviour
{
    private Material mMaterial;
    private Vector2 mSpeed = Vector2.zero;
    private Vector2 mOffset = Vector2.zero;
    private bool mEnable = false;

    /// <summary>
    /// Picks the material whose lower-case name is matName.
    /// </summary>
    public void SetMatName(string matName)
    {
        Renderer rd = GetComponent<MeshRenderer>();
        if (rd == null)
        {
            return;
        }
        foreach (Material mat in rd.materials)
        {
            if (mat != null && mat.name.ToLower() == matName)
            {
                mMaterial = mat;
                return;
            }
        }
    }

    /// <summary>
    /// speed is the texture offset added each frame.
    /// </summary>
    public void EnableAnim(bool enable, Vector2 speed)
    {
        mEnable = enable;
        mSpeed = speed;
    }

    void Update()
    {
        if (!mEnable || mMaterial == null)
        {
            return;
        }
        mOffset += mSpeed;
        mOffset.x -= Mathf.Floor(mOffset.x);
        mOffset.y -= Mathf.Floor(mOffset.y);
        mMaterial.mainTextureOffset = mOffset;
    }
}
