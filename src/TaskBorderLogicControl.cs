/*
 * A UI control that shows a dynamic task border only on the main view and the legion-war view. The
 * first time it becomes visible, it instantiates the "CommonUI/SocialBorderDynamic" prefab under
 * mOffset. It then attaches a component named "TaskBorderDynamic", found through AssemblyManager's
 * type lookup or added by name. UpdateView shows the control for the two allowed views and resets
 * and hides it for any other view. Destroying the control and the task-panel callback both reset
 * the chat counts through ChatManager.
 */
using UnityEngine;
using SelvaVik.Client;
using ProtoBuf;
public class TaskBorderLogicControl : BaseUIControl
{
    [SerializeField]
    private OffsetFadeWindow mFadeWindow;
    [SerializeField]
    private Vector4 Location = new Vector4(0.0F, 0.0F, 0.0F, 0.0F);
    [SerializeField]
    private GameObject RootPanel = null;
    /// <summary>
    /// Holds the added component. m_borderLogic holds its type, and when both are set, Visiable
    /// skips building the prefab again.
    /// </summary>
    private object m_borderControl = null;
    private System.Type m_borderLogic = null;
    private GameObject m_cacheObje = null;
    private AssemblyManager assemblyMrg;
    protected void Awake()
    {
        base.Awake();
        // Starts as this control's own object and is replaced by the instantiated prefab when
        // Visiable builds it.
        this.m_cacheObje = this.gameObject;
        // The assembly manager is stored before Visiable runs, because Visiable uses it to find
        // the component type.
        this.assemblyMrg = AssemblyManager.Instance;
        this.Visiable();
    }
    void OnDestroy()
    {
        ResetAll(true);
        // The instance getter may attach the component itself, so this check only fails when the
        // cast gives null.
        if (ChatManager.instance != null)
            ChatManager.instance.UpdateChatCount(0, 0);
    }
    void OnResSpringInTaskPanel()
    {
        // Resets the chat counts only while the control is enabled and the fade window is in its
        // Showing phase.
        if (this.enabled && mFadeWindow != null && mFadeWindow.Phase == BaseFadeWindow.DialogPhase.Showing)
            ChatManager.instance.UpdateChatCount(0, 0);
    }
    public void OnResponseReward()
    {
    }
    public void RequestTaskInfo()
    {
    }
    public void RequestChatInfo()
    {
    }
    public override void UpdateView(int view)
    {
        if (view == ViewManager.MAIN_VIEW || view == ViewManager.LEGION_WAR_VIEW)
        {
            this.Visiable();
        }
        else
        {
            ResetAll();
            this.UnVisiable();
        }
    }
    private void ResetAll(bool destroy = false)
    {
    }
    public new void UnVisiable()
    {
        base.UnVisiable();
    }
    public new void Visiable()
    {
        if (mFadeWindow != null)
        {
            mOffset.transform.localPosition = new Vector3(0, 0);
        }
        if (m_borderControl == null || m_borderLogic == null)
        {
            var instance = PrefabPool.instance.GetPrefabByKeyName("CommonUI/SocialBorderDynamic");
            this.m_cacheObje = Instantiate(instance) as GameObject;
            var tran = this.m_cacheObje.transform;
            // Parenting under mOffset with an identity local transform puts the prefab at the
            // offset origin at its own scale.
            tran.parent = mOffset.transform;
            tran.localPosition = Vector3.zero;
            tran.localRotation = Quaternion.identity;
            tran.localScale = Vector3.one;
            GameUtil.RefreshShader(this.m_cacheObje);

            var classname = "TaskBorderDynamic";

            this.m_borderLogic = assemblyMrg.GetClassTypeByName(classname);
            // When the type lookup fails, the component is added by its class name instead.
            if (this.m_borderLogic != null)
                this.m_borderControl = this.m_cacheObje.AddComponent(this.m_borderLogic);
            else
                this.m_borderControl = this.m_cacheObje.AddComponent(classname);
            // If the type is still unknown, the component is found by name and its runtime type is
            // stored, so the build-once check sees both fields set.
            if (this.m_borderLogic == null || this.m_borderControl == null)
            {
                if (this.m_borderLogic == null)
                    this.m_borderControl = this.m_cacheObje.GetComponent(classname);
                this.m_borderLogic = this.m_borderControl.GetType();
            }
        }
        base.Visiable();
    }
}
