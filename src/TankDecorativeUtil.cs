/*
 * Static helpers that choose a tank shader for a coating and apply it, with coating textures, to
 * the body and turret materials. Part lookups go through GameUtil.FindSubGameObject by fixed child
 * names. The material getters return instance materials from MeshRenderer.materials, which Unity
 * copies per renderer. Special coatings fall back to the base shader and pass their texture work
 * to the tank's TankMaterialController.
 */
using System;
using UnityEngine;

/// <summary>
/// 坦克装饰工具类 覆膜覆盖等
/// </summary>
public class TankDecorativeUtil
{
	/// <summary>
	/// 处理坦克车身涂层及贴花并且根据特效进行shader调整
	/// </summary>
	/// <param name="coating"></param>
	/// <param name="decal"></param>
	public static void SetCoatingAndDecal(GameObject tank, int coating, int decal) 
    {
		if (tank == null)
		{
			return;
		}
		Coat currCoat = CoatManager.instance.GetCoatByType(coating);
		bool isEffect = false;
		if (currCoat != null)
		{
			isEffect = currCoat.IsSpecial();
		}
		int dstCoating = coating;
		// An unknown or special coating renders with the coating 0 shader; a special coating keeps
		// its own id for SetSpecialTexture below.
		if (currCoat == null || isEffect)
		{
			dstCoating = 0;
		}

		decal = 0;
		Shader _dstShader = Shader.Find(GameUtil.GetTankShaderName(dstCoating, decal,false));

		tankBodyMaterial(tank).shader = _dstShader;
		tankHeadMaterial(tank).shader = _dstShader;
        // Plain coatings clear any special effect and set _CoatingTex on both materials from the
        // pool, using the coating id.
        if (dstCoating > 0)
        {
            TankMaterialController controller = tank.GetComponent<TankMaterialController>();
            controller.ResetSpecialTexture();

            tankBodyMaterial(tank).SetTexture("_CoatingTex", PoolManager.Instance.GetCoating(coating));
            tankHeadMaterial(tank).SetTexture("_CoatingTex", PoolManager.Instance.GetCoating(coating));
        }
        if (isEffect)
        {
            // Special coatings go to the controller with their id; every other coating has the
            // special texture reset.
            TankMaterialController controller = tank.GetComponent<TankMaterialController>();
            controller.SetSpecialTexture(coating);
        }
        else
        {
            TankMaterialController controller = tank.GetComponent<TankMaterialController>();
            controller.ResetSpecialTexture();
        }
    }

    /// <summary>
    /// 从tank中获得body节点
    /// </summary>
    /// <returns></returns>
    public static Transform tankBody(GameObject tank)
    {
        Transform trans = null;
        if (trans == null)
        {
            // A missing body child yields null.
            GameObject childGo = GameUtil.FindSubGameObject(tank,GameUtil.TANK_BODY);
            if (childGo == null)
            {
                return null;
            }
            trans = childGo.transform;
        }
        return trans;
    }

    /// <summary>
    /// 从tank中获得head节点
    /// </summary>
    /// <returns></returns>
    public static Transform tankHead(GameObject tank)
    {
        Transform trans = null;
        if (trans == null)
            trans = GameUtil.FindSubGameObject(tank,GameUtil.TANK_HEAD).transform;
        return trans;
    }

    /// <summary>
    /// 从tank中获得track节点
    /// </summary>
    /// <returns></returns>
    public static Transform tankTrack(GameObject tank)
    {
        Transform trans = null;
        if (trans == null)
            trans = GameUtil.FindSubGameObject(tank,GameUtil.TANK_TRACK).transform;
        return trans;
    }

    /// <summary>
    /// body材质
    /// </summary>
    /// <returns></returns>
    public static Material tankBodyMaterial(GameObject tank)
    {
        Material material = null;
        if (material == null)
        {
            MeshRenderer meshRender = tankBody(tank).GetComponent<MeshRenderer>();
            meshRender.materials = meshRender.sharedMaterials; //必须给materials一个初值否则material会有访问错误
            meshRender.material = meshRender.sharedMaterial;

            if (meshRender.materials.Length > 0)
            {
                // Keeps the last material whose name contains cheshen and falls back to the
                // renderer's first material when none matches.
                for (int i = 0; i < meshRender.materials.Length;i++ )
                {
                    Material curMat = meshRender.materials[i];
                    if (curMat.name.Contains("cheshen"))
                    {
                        material = curMat;
                    }
                }
            }
            if (material == null)
            {
                material = meshRender.material;
            }
        }
        return material;
    }

    /// <summary>
    /// head材质
    /// </summary>
    /// <returns></returns>
    public static Material tankHeadMaterial(GameObject tank)
    {
        Material material = null;
        if (material == null)
        { 
            MeshRenderer meshRender = tankHead(tank).GetComponent<MeshRenderer>();
            meshRender.materials = meshRender.sharedMaterials; //必须给materials一个初值否则material会有访问错误
            meshRender.material = meshRender.sharedMaterial;
            // The turret uses its renderer's first material, with no name search.
            material = meshRender.material;
        }
        return material;
    }

    /// <summary>
    /// track材质
    /// </summary>
    /// <returns></returns>
    public static Material tankTrackMaterial(GameObject tank)
    {
        Material material = null;
        if (material == null)
        {
            MeshRenderer meshRender = tankTrack(tank).GetComponent<MeshRenderer>();
            meshRender.materials = meshRender.sharedMaterials; //必须给materials一个初值否则material会有访问错误
            meshRender.material = meshRender.sharedMaterial;
            // Same pattern as the head, for the track child.
            material = meshRender.material;
        }
        return material;
    }

    /// <summary>
    /// wheel材质
    /// </summary>
    /// <returns></returns>
    public static Material tankWheelMaterial(GameObject tank)
    {
        Material material = null;
        if (material == null)
        {
            // Wheels share the body renderer; the last material whose name contains lunzi is
            // chosen, else the first.
            MeshRenderer meshRender = tankBody(tank).GetComponent<MeshRenderer>();
            meshRender.materials = meshRender.sharedMaterials; //必须给materials一个初值否则material会有访问错误
            meshRender.material = meshRender.sharedMaterial;

            if (meshRender.materials.Length > 0)
            {
                for (int i = 0; i < meshRender.materials.Length; i++)
                {
                    Material curMat = meshRender.materials[i];
                    if (curMat.name.Contains("lunzi"))
                    {
                        material = curMat;
                    }
                }
            }
            if (material == null)
            {
                material = meshRender.material;
            }
        }
        return material;
    }
}
