/*
 * Keeps an effect's renderers drawn relative to the NGUI widgets under a target, and rescales its
 * particles and trails to the screen's aspect ratio. Start defaults the target to the parent,
 * caches renderers and the original scale and Y, and subscribes AdjustSize to NGUI's resize event.
 * StartAdjust writes a new ParticleScale, Update turns any change into a ratio applied to particle
 * systems and trails, and FixedUpdate polls the highest widget render queue. It also runs in edit
 * mode.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using ClientCommon;

[ExecuteInEditMode]
public class RenderQueueModifier : MonoBehaviour
{
    public GameObject mTarget;
    public RenderType mType;

    public float ParticleScale = 1.0f;
    public bool AlsoScaleGameobject = true;

    /// <summary>
    /// Offsets the effect from the highest widget queue found under mTarget. FRONT sits one above
    /// that queue and BACK sits one below it, which puts the effect over or under the panel.
    /// </summary>
    public enum RenderType
    {
        FRONT = 0,
        BACK = -1,
    }

    /// <summary>
    /// Reference resolution whose aspect ratio, 1136/640 = 1.775, is the baseline for scaling.
    /// </summary>
    public  float ManualWidth     = 1136f;    
    public  float ManualHeight    = 640f;

    float dPrevScale;
    float dOriginScale = 1;
    float dPositionY = 0;

    Renderer[] mRenderers;                          // 渲染层
    int iLastQueue;                                 // 最高
    Transform mTran;                                // 特效的transform

    void Start()
    {
        if (mTarget == null && gameObject.transform.parent)
        {
            mTarget = gameObject.transform.parent.gameObject;
        }       

        // Renderers are cached once here, so renderers added later never get their queue changed.
        mRenderers = GetComponentsInChildren<Renderer>();
        mTran = transform;
        dPrevScale = ParticleScale;
        dOriginScale = ParticleScale;
        dPositionY = transform.localPosition.y;
		
        // Unsubscribed in OnDestroy, so a destroyed effect is not called on resize.
        UICamera.onScreenResize += AdjustSize;
        AdjustSize();
    }

    void OnDestroy()
    {
        UICamera.onScreenResize -= AdjustSize;
        StopAllCoroutines();
    }

    void AdjustSize()
    {
        if (NGUITools.GetActive(gameObject))
        {
            StartCoroutine(StartAdjust());
        }
    }

    /// <summary>
    /// Example: on 1024x768 the device aspect is 1.333, so scale = 1.775 / 1.333 ≈ 1.331,
    /// ParticleScale becomes about 0.75 of its original, and local Y is divided by the same factor;
    /// at 1136x640 the scale is 1.
    /// </summary>
    IEnumerator StartAdjust()
    {
        yield return new WaitForEndOfFrame();

        float deviceW = Screen.width;
        float deviceH = Screen.height;

        float aspect = ManualWidth / ManualHeight;
        float deviceAspect =  deviceW / deviceH;
        float scale = 0;        
        scale = aspect / deviceAspect;

        ParticleScale = dOriginScale / scale;
        TransformEM.ExSetLocalPositionY(mTran, dPositionY / scale);
    }

    void Update()
    {
        if (dPrevScale != ParticleScale && ParticleScale > 0)
        {
            if (AlsoScaleGameobject)
            {
                transform.localScale = new Vector3(ParticleScale, ParticleScale, ParticleScale);
            }

            // This is the new scale over the previous one, which keeps sizes proportional to the
            // originals: 1.0 to 0.75 multiplies by 0.75, and going back to 1.0 multiplies by
            // 1.333.
            float invPrevScale = ParticleScale / dPrevScale;

            ScaleLegacySystems(invPrevScale);
            ScaleShurikenSystems(invPrevScale);
            ScaleTrailRenderers(invPrevScale);

            dPrevScale = ParticleScale;
        }
    }

    void FixedUpdate()
    {
        if (mTarget == null) return;

        int queue = GetHightestRenderQueue();
        // Zero means no widget under the target has a draw call, so materials are left as they
        // are.
        if (queue == 0)
        {
            return;
        }

        queue += (mType == RenderType.FRONT) ? 1 : (int)mType;
        // Materials are written only when the queue changes; reading Renderer.material gives each
        // renderer its own material instance.
        if (iLastQueue != queue)
        {
            iLastQueue = queue;

            foreach (Renderer r in mRenderers)
            {
                r.material.renderQueue = iLastQueue;
            }
        }
    }

    /// <summary>
    /// Scans the active widgets under mTarget on each call and returns the largest draw-call render
    /// queue, or 0 if there is none.
    /// </summary>
    int GetHightestRenderQueue()
    {
        int queue = 0;

        UIWidget[] widgets = mTarget.GetComponentsInChildren<UIWidget>();
        foreach (UIWidget w in widgets)
        {
            if (w.drawCall != null)
            {
                queue = Mathf.Max(queue, w.drawCall.renderQueue);
            }
        }

        return queue;
    }

    #region Rescale Helper Methods

    void ScaleShurikenSystems(float scaleFactor)
    {
        ParticleSystem[] systems = GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem system in systems)
        {
            system.startSize *= scaleFactor;
            system.gravityModifier *= scaleFactor;
        }
    }

    void ScaleLegacySystems(float scaleFactor)
    {
        ParticleEmitter[] emitters = GetComponentsInChildren<ParticleEmitter>();
        ParticleAnimator[] affectors = GetComponentsInChildren<ParticleAnimator>();
        foreach (ParticleEmitter emitter in emitters)
        {
            emitter.minSize *= scaleFactor;
            emitter.maxSize *= scaleFactor;
            emitter.worldVelocity *= scaleFactor;
            emitter.localVelocity *= scaleFactor;
            emitter.rndVelocity *= scaleFactor;
        }

        foreach (ParticleAnimator affector in affectors)
        {
            affector.force *= scaleFactor;
            affector.rndForce *= scaleFactor;
        }
    }

    void ScaleTrailRenderers(float scaleFactor)
    {
        var trails = GetComponentsInChildren<TrailRenderer>();
        foreach (var trail in trails)
        {
            trail.startWidth *= scaleFactor;
            trail.endWidth *= scaleFactor;
        }
    }
    #endregion
}
