/*
 * Shows item, skill, medal, shop and month-card tooltips, and is a singleton that can create
 * itself on first access. Validate(key) lazily instantiates the prefab window for a key and caches
 * its CustomWindow in one of four fields; consumable and skill tips share one window. Each Show
 * method first calls Validate, then finds or adds the named tooltip component on that window's
 * GameObject and opens the window through Dialog.ShowWindow. Last, it reflectively calls the
 * component's public instance Set with the tip data. ClosTooltip closes every cached window
 * without clearing the fields, so later calls reuse the same windows.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using game_common.net_msg;

public class TooltipLogicControl : MonoBehaviour
{
    /// <summary>
    /// Assigned by Awake, OnEnable or the instance getter, whichever runs first.
    /// </summary>
    private static TooltipLogicControl mInstance;
    /// <summary>
    /// Shared by ShowComsumeItemTip and ShowSkillItemTip, which put different tooltip components on
    /// the same GameObject.
    /// </summary>
    private CustomWindow mTipWindow;
    private CustomWindow mTipMedal;
    private CustomWindow mTipShop;
    private CustomWindow mTipMonth;
    public void ShowComsumeItemTip(object config)
    {
        // An empty key makes Validate build the shared window only if it does not exist yet.
        Validate(string.Empty);

        if (mTipWindow != null)
        {
            GameObject go = mTipWindow.gameObject;

            string name = "BagpackTooltip";
            NGUITools.SetLayer(go, 12);
            Component com = null;
            // A resolved Type is used first; when AssemblyManager returns null, the string
            // overloads of GetComponent/AddComponent look the component up by name instead.
            System.Type type = AssemblyManager.Instance.GetClassTypeByName(name);
            if (type != null)
            {
                com = go.GetComponent(type);
                if (com == null)
                    com = go.AddComponent(type);
            }
            else
            {
                com = go.GetComponent(name);
                if (com == null)
                    com = go.AddComponent(name);
            }
            if (com == null)
                com = go.GetComponent(name);
            // The actual component type replaces the looked-up one, so InvokeMember below targets
            // the class that is really attached.
            type = com.GetType();

            // The window is opened before Set runs, so Set fills an already shown window.
            Dialog.ShowWindow(go);

            object[] parms = new object[] { config };
            // InvokeMember needs a public instance method named Set whose single parameter accepts
            // config; otherwise reflection throws.
            type.InvokeMember("Set", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, go.GetComponent(type), parms);
        }
    }

    public void ShowVipGiftItemTip(KeyValuePair<int, string[]> pars)
    {
    }

    // 显示勋章tip
    public void ShowMedalItemTip(TimeData data)
    {
        // The "medal" key makes Validate build only the medal window.
        Validate("medal");

        if (mTipMedal != null)
        {
            GameObject go = mTipMedal.gameObject;

            string name = "AccountMedalTip";
            NGUITools.SetLayer(go, 12);
            Component com = null;
            System.Type type = AssemblyManager.Instance.GetClassTypeByName(name);
            if (type != null)
            {
                com = go.GetComponent(type);
                if (com == null)
                    com = go.AddComponent(type);
            }
            else
            {
                com = go.GetComponent(name);
                if (com == null)
                    com = go.AddComponent(name);
            }
            if (com == null)
                com = go.GetComponent(name);
            type = com.GetType();

            Dialog.ShowWindow(go);

            object[] parms = new object[] { data };
            type.InvokeMember("Set", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, go.GetComponent(type), parms);
        }
    }

    public void ShowSkillItemTip(SkillObject skill)
    {
        Validate(string.Empty);

        if (mTipWindow != null)
        {
            GameObject go = mTipWindow.gameObject;

            string name = "SkillTooltip";
            NGUITools.SetLayer(go, 12);
            Component com = null;
            System.Type type = AssemblyManager.Instance.GetClassTypeByName(name);
            if (type != null)
            {
                com = go.GetComponent(type);
                if (com == null)
                    com = go.AddComponent(type);
            }
            else
            {
                com = go.GetComponent(name);
                if (com == null)
                    com = go.AddComponent(name);
            }
            if (com == null)
                com = go.GetComponent(name);
            type = com.GetType();

            Dialog.ShowWindow(go);

            object[] parms = new object[] { skill };
            type.InvokeMember("Set", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, go.GetComponent(type), parms);
        }
    }

    public void ShowShopItemTip(object shop)
    {
        // The "shop" key makes Validate build only the shop window.
        Validate("shop");

        if (mTipShop != null)
        {
            GameObject go = mTipShop.gameObject;

            string name = "ShopItemTooltip";
            NGUITools.SetLayer(go, 12);
            Component com = null;
            System.Type type = AssemblyManager.Instance.GetClassTypeByName(name);
            if (type != null)
            {
                com = go.GetComponent(type);
                if (com == null)
                    com = go.AddComponent(type);
            }
            else
            {
                com = go.GetComponent(name);
                if (com == null)
                    com = go.AddComponent(name);
            }
            if (com == null)
                com = go.GetComponent(name);
            // If no component could be found or added, the window's GameObject is destroyed and
            // nothing is shown. Once Unity has destroyed it, mTipShop compares equal to null, so
            // the next Validate("shop") instantiates a new window.
            if (com == null)
            {
                GameObject.Destroy(go);
                return;
            }
            type = com.GetType();
            if (type == null)
            {
                GameObject.Destroy(go);
                return;
            }

            Dialog.ShowWindow(go);

            object[] parms = new object[] { shop };
            type.InvokeMember("Set", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, go.GetComponent(type), parms);
        }
    }

    // 月卡TIP
    public void ShowShopItemTip()
    {
        // Same component name as the shop tip, but on the separate month-card window built by the
        // "month" key.
        Validate("month");

        if (mTipMonth != null)
        {
            GameObject go = mTipMonth.gameObject;

            string name = "ShopItemTooltip";
            NGUITools.SetLayer(go, 12);
            Component com = null;
            System.Type type = AssemblyManager.Instance.GetClassTypeByName(name);
            if (type != null)
            {
                com = go.GetComponent(type);
                if (com == null)
                    com = go.AddComponent(type);
            }
            else
            {
                com = go.GetComponent(name);
                if (com == null)
                    com = go.AddComponent(name);
            }
            if (com == null)
                com = go.GetComponent(name);

            // Here the window is shown before the component checks, so it opens even when those
            // checks return early.
            Dialog.ShowWindow(go);

            if (com == null)
            {
                return;
            }
            type = com.GetType();
            if (type == null)
            {
                return;
            }
            // A one-element array left at its default, so Set is invoked with a single null
            // argument.
            object[] parms = new object[1];
            type.InvokeMember("Set", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, go.GetComponent(type), parms);
        }
    }

    public static bool isActive { get { return mInstance != null; } }

    public static TooltipLogicControl instance
    {
        get
        {
            // An instance already in the scene is adopted first; a new persistent GameObject is
            // created only if none exists.
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(TooltipLogicControl)) as TooltipLogicControl;

                if (mInstance == null)
                {
                    GameObject obj = new GameObject("_TooltipLogicControl");
                    DontDestroyOnLoad(obj);
                    mInstance = obj.AddComponent<TooltipLogicControl>();
                }
            }
            return mInstance;
        }
    }

    void Awake()
    {
        // Only the first instance to wake claims the singleton and is kept across scene loads;
        // later instances leave mInstance unchanged.
        if (mInstance == null)
        {
            mInstance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    void OnEnable()
    {
        // Re-claims the singleton when the field is null at enable time.
        if (mInstance == null)
            mInstance = this;
    }

    /// <summary>
    /// Each key builds at most one window while its field is non-null: "" builds the shared window,
    /// and "medal", "shop" and "month" build their own. Any other key builds nothing.
    /// </summary>
    private void Validate(string name = "")
    {
        if (string.IsNullOrEmpty(name) && mTipWindow == null)
        {
            // Clones the prefab registered under the key; if the clone has no CustomWindow, one is
            // added so the field is never left null.
            GameObject ResourceObject = (Instantiate(PrefabPool.instance.GetPrefabByKeyName("CommonUI/ToolTip")) as GameObject);
            mTipWindow = ResourceObject.GetComponent<CustomWindow>();
            if (mTipWindow == null)
            {
                mTipWindow = ResourceObject.AddComponent<CustomWindow>();
            }
        }

        if (name.Equals("medal") && mTipMedal == null)
        {
            GameObject ResourceObject = (Instantiate(PrefabPool.instance.GetPrefabByKeyName("CommonUI/MedalToolTip")) as GameObject);
            mTipMedal = ResourceObject.GetComponent<CustomWindow>();
            if (mTipMedal == null)
            {
                mTipMedal = ResourceObject.AddComponent<CustomWindow>();
            }
        }

        if (name.Equals("shop") && mTipShop == null)
        {
            GameObject ResourceObject = (Instantiate(PrefabPool.instance.GetPrefabByKeyName("CommonUI/ShopNormalToolTip")) as GameObject);
            mTipShop = ResourceObject.GetComponent<CustomWindow>();
            if (mTipShop == null)
            {
                mTipShop = ResourceObject.AddComponent<CustomWindow>();
            }
        }

        if (name.Equals("month") && mTipMonth == null)
        {
            GameObject ResourceObject = (Instantiate(PrefabPool.instance.GetPrefabByKeyName("CommonUI/ShopMonthToolTip")) as GameObject);
            mTipMonth = ResourceObject.GetComponent<CustomWindow>();
            if (mTipMonth == null)
            {
                mTipMonth = ResourceObject.AddComponent<CustomWindow>();
            }
        }
    }

    /// <summary>
    /// Closes each window that has been created, with DialogState.Ok; the fields keep their
    /// references.
    /// </summary>
    public void ClosTooltip()
    {
        if (mTipWindow != null)
        {
            mTipWindow.CloseWindow(DialogState.Ok);
        }
        if (mTipMedal != null)
        {
            mTipMedal.CloseWindow(DialogState.Ok);
        }
        if (mTipShop != null)
        {
            mTipShop.CloseWindow(DialogState.Ok);
        }
        if (mTipMonth != null)
        {
            mTipMonth.CloseWindow(DialogState.Ok);
        }
    }

    public bool IsShowTip
    {
        get
        {
            // True once any window has been created and not destroyed; this checks the cached
            // fields, not whether a window is visible.
            return mTipWindow != null || mTipMedal != null ||
                mTipShop != null || mTipMonth != null;
        }
    }
}
