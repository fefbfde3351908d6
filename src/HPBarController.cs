/*
 * Drives a floating health bar for one dungeon player. InitPlayerInfo fills in the name, guild and
 * level icon, assigns draw depths and picks colours. Show and Hide place or toggle the bar, and
 * SetHp sets a target that Update eases the fill toward each frame. Ally or enemy styling comes
 * from comparing the bar's own camp with PlayerData's current camp, and Update applies it again
 * whenever that camp changes. Two static counters are shared by every bar, so each newly
 * initialised bar gets its own depth band.
 */
using UnityEngine;
using System;
using game_common.net_msg;
using game_common;

public class HPBarController : MonoBehaviour
{
    [SerializeField]
    private UISprite mLevelIcon;
    [SerializeField]
    private UILabel mPlayerName;
    [SerializeField]
    private UILabel mGuildName;
    [SerializeField]
    private UISprite mSprite;

    private const string ally_name = "ally_hp_bar";
    private const string enemy_name = "enemy_hp_bar";

    private Transform mTransform;
    private float mTargetRate;

    /// <summary>
    /// Shared by all bars: each label on every bar takes the next lower value, counting down from
    /// 2000, so labels get distinct depths.
    /// </summary>
    private static int TextIndex = 2000;
    /// <summary>
    /// Shared sprite depth offset, lowered by 100 on each InitPlayerInfo call: the first bar shifts
    /// its sprites by -100, the second by -200.
    /// </summary>
    private static int Index = 0;

    private uint mMyCamp;
    private uint mCamp;

    void Awake()
    {
        mTransform = transform;
    }

    public void InitPlayerInfo(DungeonPlayerInfo info)
    {
        Index -= 100;
        UISprite[] mSprites = gameObject.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < mSprites.Length; i++)
        {
            mSprites[i].depth += Index;
        }

        UILabel[] widgets = gameObject.GetComponentsInChildren<UILabel>();
        for(int i = 0; i < widgets.Length; i++)
        {
            widgets[i].depth = TextIndex--;
        }

        mCamp = info.camp;
        mMyCamp = PlayerData.instance.myCamp;
        // The level is zero-padded to three digits, so level 7 becomes "Level/dj007".
        mLevelIcon.spriteName = String.Format("Level/dj{0:000}", info.level);
        mPlayerName.text = info.name;
        mGuildName.text = info.guildname;
        // Without a guild, the guild label is hidden and the name and bar move down to take its
        // row.
        if (String.IsNullOrEmpty(info.guildname))
        {
            mPlayerName.transform.localPosition = new Vector3(-51.28826f, 40.8f, 0);
            mSprite.transform.localPosition = new Vector3(0, 20.6f, 0);
            mGuildName.gameObject.SetActive(false);
        }
        else
        {
            mPlayerName.transform.localPosition = new Vector3(-51.28826f, 49.6f, 0);
            mSprite.transform.localPosition = new Vector3(0, 33.1f, 0);
            mGuildName.gameObject.SetActive(true);
        }

        SetByCamp();
    }

    public void Show(Vector3 pos)
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        if (mTransform.position != pos)
        {
            mTransform.position = pos;
        }
    }

    public void Hide()
    {
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }

    public void SetHp(float rate)
    {
        mTargetRate = rate;
    }

    void Update()
    {
        // Each frame closes the fraction deltaTime * 5 of the remaining gap, about 8% at 60 fps,
        // so HP changes ease in instead of jumping.
        mSprite.fillAmount = Mathf.Lerp(mSprite.fillAmount, mTargetRate, Time.deltaTime * 5.0f);

        // 换了玩家视角，改变hp的颜色
        if (mMyCamp != PlayerData.instance.myCamp)
        {
            mMyCamp = PlayerData.instance.myCamp;
            SetByCamp();
        }
    }

    void SetByCamp()
    {
        // When the viewer's camp is 0, every bar uses the enemy style, whatever the bar's own
        // camp.
        if (PlayerData.instance.myCamp == 0)
        {
            mPlayerName.color = Color.white;
            mPlayerName.effectColor = Color.black;
            mSprite.spriteName = enemy_name;
        }
        else
        {
            if (mMyCamp == mCamp)
            {
                mPlayerName.color = GameUtil.ColorAlly;
                mPlayerName.effectColor = GameUtil.ColorOutAlly;
                mSprite.spriteName = ally_name;
            }
            else
            {
                mPlayerName.color = GameUtil.ColorEnemy;
                mPlayerName.effectColor = GameUtil.ColorOutEnemy;
                mSprite.spriteName = enemy_name;
            }
        }
    }
}
