using UnityEngine;

/// <summary>
/// Scene object that shows an effect where a shell hits it (leaves falling off a tree, ...).
/// </summary>
public class ObjOnHitController : MonoBehaviour
{
    public PoolObjectType effectType = PoolObjectType.TreeDownLeafEffect;

    public void OnHitHandler(Vector3 hitPoint)
    {
        GameObject effect = PoolManager.Instance.SpawnObject(effectType);
        if (effect == null)
        {
            return;
        }
        effect.transform.position = hitPoint;
        EffectController ec = effect.GetComponent<EffectController>();
        if (ec != null)
        {
            ec.Play(null);
        }
    }
}
