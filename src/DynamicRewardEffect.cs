/*
 * Spawns reward icons that fly from a world point to a per-type target Transform and then removes
 * them. A single persistent instance is reached through instatnce, which finds or creates the
 * component and keeps it across scene loads. FireGoldIconEffect builds one animation clip per icon
 * at run time, with x, y and scale curves, and uses EndPositon to turn the target for the chosen
 * EffectType into Parent-local space. The spawned icons are collected and handed to the
 * OnFlyItemEnd coroutine, which destroys them after two seconds.
 */
using UnityEngine;
using System.Collections;

public class DynamicRewardEffect : MonoBehaviour
{
    /// <summary>
    ///  实例
    /// </summary>
    private static DynamicRewardEffect mInstance;
    /// <summary>
    /// Values start at 1 and are used directly as indexes into TypeName, so a new member needs a
    /// TypeName entry at the same position.
    /// </summary>
    public enum EffectType
    {
        Gold = 1,/*Gold*/
        Score,/*Score*/
        Coin,/*Coin*/
        Energy /*体力*/
    }
    /// <summary>
    ///  实例化方法
    /// </summary>
    public static DynamicRewardEffect instatnce
    {
        get
        {
            if ( mInstance == null )
            {
                mInstance = FindObjectOfType<DynamicRewardEffect>();
            }

            // When the scene has no instance, a persistent object is created. AddComponent runs
            // Awake at once, and Awake sets mInstance, so the return below is not null.
            if ( mInstance == null )
            {
                GameObject goInstance = new GameObject( "_DynamicRewardEffect" );
                DontDestroyOnLoad( goInstance );
                goInstance.AddComponent<DynamicRewardEffect>();
            }

            return mInstance;
        }
    }

    /// <summary>
    /// Only the first instance to wake becomes the singleton and is kept across scene loads.
    /// </summary>
    private void Awake()
    {
        if ( mInstance == null )
        {
            mInstance = this;
            DontDestroyOnLoad( gameObject );
        }
    }

    private void OnDestroy()
    {
        // Clearing the field lets the getter find or create a replacement the next time it is
        // read.
        mInstance = null;
    }

    private void OnEnable()
    {
        if ( mInstance == null )
        {
            mInstance = this;
        }
    }

    [SerializeField]            //动画结束使用的参数
    private Transform Gold;     //金币结束Transform
    [SerializeField]
    private Transform Coin;     //金砖
    [SerializeField]
    private Transform Score;    //积分tips结束
    [SerializeField]
    private Transform Energy;    //体力tips结束
    /// <summary>
    /// Spawned icons are parented here, and both start and end points are expressed in this
    /// Transform's local space.
    /// </summary>
    [SerializeField]
    private Transform Parent;   //父节点

    /// <summary>
    /// Sprite names are indexed by (int)EffectType; slot 0 is unused because the enum starts at 1,
    /// so Coin (3) maps to "Task/CoinIcon".
    /// </summary>
    private string[] TypeName = { string.Empty, "Task/GoldIcon2", "Task/ScoreIcon", "Task/CoinIcon" , "Common/Energy" };

    /// <summary>
    /// 粒子向四周飞散的效果
    /// </summary>
    /// <param name="type">类型</param>
    /// <param name="from">飞起点</param>
    /// <param name="iNum">飞的数量</param>
    public void FireGoldIconEffect(DynamicRewardEffect.EffectType type, Vector3 from , int iNum = 1 )
    {
        BetterList<GameObject> arrList = new BetterList<GameObject>( );

        // An iNum of zero or less spawns nothing but still starts the cleanup coroutine with an
        // empty list.
        for( int i = 0; i < iNum; ++i )
        {
            // The circle is split into iNum equal sectors, and each icon takes a random angle
            // inside its own sector; with iNum = 4, icon 1 gets an angle between 90 and 180.
            float fAngle = Random.Range(i * 360f / iNum, ( i + 1 ) * 360f / iNum );
            float fDistance = Random.Range( 0, 40 );

            GameObject goLittleGoldItem = Instantiate(PrefabPool.instance.GetPrefabByKeyName("CommonUI/FlyEffect")) as GameObject;

            goLittleGoldItem.transform.parent = Parent;
            goLittleGoldItem.name = "FlyItem" + (int)type;
            GameUtil.RefreshShader(goLittleGoldItem);

            UISprite kIcon = goLittleGoldItem.GetComponent<UISprite>();

            if (kIcon != null)
            {
                kIcon.enabled = true;
                kIcon.spriteName = TypeName[(int)type];
                kIcon.MakePixelPerfect();
            }

            // The clip is played through an Animation component, so one is added when the prefab
            // lacks it.
            if (goLittleGoldItem.GetComponent<Animation>() == null)
            {
                goLittleGoldItem.AddComponent("Animation");
            }

            // Converting the world start point into Parent space matches the space EndPositon
            // returns, so both ends of each curve are comparable.
            goLittleGoldItem.transform.localPosition = Parent.InverseTransformPoint(from);
            float t = Random.Range(0.7f, 1f);
            goLittleGoldItem.transform.localScale = new Vector3(t, t, t);
            Vector3 endPos = EndPositon(type);
            // The arc offset is a tenth of the straight distance to the target; for a 200-unit
            // trip, the midpoint y can shift by up to 20 units.
            fDistance = Vector3.Distance(endPos, goLittleGoldItem.transform.localPosition) * 0.1f;
            AnimationClip animationClip = new AnimationClip();
            animationClip.ClearCurves();

            //飞行动画


            float toTime = Random.Range(0.3f, 1.5f);

            float x;
            // X eases from start to target with an extra key at half time near the midpoint,
            // jittered by the integer Random.Range(-10, 10), which gives -10 to 9.
            AnimationCurve kAnimationCurveX = AnimationCurve.EaseInOut(0f, goLittleGoldItem.transform.localPosition.x, toTime, endPos.x);
            x = (goLittleGoldItem.transform.localPosition.x + endPos.x) * 0.5f + Random.Range(-10, 10);
            kAnimationCurveX.AddKey(toTime / 2, x);

            AnimationCurve kAnimationCurveY;
            float y = (goLittleGoldItem.transform.localPosition.y + (fDistance * Mathf.Sin(fAngle)));
            // Y runs linearly to the target but is pulled toward the angle-based offset at half
            // time, which bends the path.
            kAnimationCurveY = AnimationCurve.Linear(0f, goLittleGoldItem.transform.localPosition.y, toTime, endPos.y);
            kAnimationCurveY.AddKey(toTime / 2, y);

            //飞行到位置
            animationClip.SetCurve(string.Empty, typeof(Transform), "localPosition.x", kAnimationCurveX);
            animationClip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", kAnimationCurveY);

            //缩放效果
            animationClip.SetCurve(string.Empty, typeof( Transform ), "localScale.x", AnimationCurve.EaseInOut(0, goLittleGoldItem.transform.localScale.x, toTime, 0.4f));
            animationClip.SetCurve(string.Empty, typeof( Transform ), "localScale.y", AnimationCurve.EaseInOut(0, goLittleGoldItem.transform.localScale.y, toTime, 0.4f));
         
            //金币效果
            goLittleGoldItem.GetComponent<Animation>().AddClip(animationClip, "FlyToBag");
            goLittleGoldItem.GetComponent<Animation>().Play("FlyToBag");

            arrList.Add(goLittleGoldItem);
        }

       StartCoroutine("OnFlyItemEnd", arrList );
    }

    private IEnumerator OnFlyItemEnd( BetterList<GameObject> arrList )
    {
        // The wait is a fixed two seconds, whatever each icon's flight time.
        yield return new WaitForSeconds(2f);

        foreach ( GameObject kLittleGoldItem in arrList )
        {
            Destroy(kLittleGoldItem);
        }

        arrList = null;
    }

    /// <summary>
    /// Returns the target for the given type in Parent-local space; unmatched values fall back to
    /// the Score target.
    /// </summary>
    private Vector3 EndPositon(EffectType type)
    {
        Vector3 endPos = Vector3.zero;
        switch (type)
        {
            case EffectType.Coin:
                endPos = Coin.position;
                break;

            case EffectType.Gold:
                endPos = Gold.position;
                break;

            case EffectType.Score:
                endPos = Score.position;
                break;

            case EffectType.Energy:
                endPos = Energy.position;
                break;

            default:
                endPos = Score.position;
                break;
        }

        return Parent.InverseTransformPoint(endPos);
    }
}
