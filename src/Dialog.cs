/*
 * Static helpers over NGUI that create shared UI containers on demand and show several kinds of
 * popups: registered dialog windows, unregistered effect windows, timed alert items, a table of
 * message boxes, and waiting and reconnect overlays. Dialog windows share one tag-found "Popup"
 * container and one modal backing layer. ShowWindow registers each window's DIALOG_INFO in
 * mDictionaryDialog and counts modal ones in mModalNum, and OnDialogCallback undoes both for a
 * registered ID. ShowWindowEx queues a window in mMapCacheWindows while another dialog is
 * registered, and OnDialogCallback shows one queued window once no dialog remains registered. All
 * state is static, so every caller shares it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Dialog {
    /// <summary>
    /// Holds the inner "Table" widget that alert items are parented to, not the tagged panel;
    /// CreateAlertPanel fills it lazily.
    /// </summary>
    protected static GameObject AlertPanel;
    /// <summary>
    /// The reconnect overlay currently shown. While it is set, ShowWaiting and ShowReconnect return
    /// without doing anything.
    /// </summary>
    private static ShowedDialog Reconnect;
    /// <summary>
    /// Single award window, instantiated on first use by ShowCommonAward and reused afterwards.
    /// </summary>
    private static CommonAward mCommonAward;
    /// <summary>
    /// Created lazily in ShowMessageBox. Its Count supplies the next message box ID, and each box's
    /// onDestroyBox handler removes entries by ID.
    /// </summary>
    private static global::System.Collections.Generic.Dictionary<int, MessageBox> mMessageBoxDic;
    /// <summary>
    /// After setup this points at the UITable GameObject rather than the tagged panel, so boxes are
    /// parented straight into the table.
    /// </summary>
    private static GameObject MsgBoxPanel;

    /// <summary>
    /// The waiting overlay currently shown, cleared by CloseWaiting; ShowWindow closes it before
    /// opening a dialog.
    /// </summary>
    public static ShowedDialog Waiting = null;

    /// <summary>
    /// Registered dialogs keyed by DIALOG_INFO.mId. IsShowWindow reports whether this map is
    /// non-empty, and ShowWindowEx queues instead of showing while it is.
    /// </summary>
    protected static Dictionary<int, DIALOG_INFO> mDictionaryDialog = new Dictionary<int, DIALOG_INFO>();

    /// <summary>
    /// ID counter shared by ShowWindow, ShowWindowEx and ShowEffectWindow, so each of those calls
    /// consumes a fresh ID even when the window is never registered.
    /// </summary>
    private static int mDialogID = 0;
    /// <summary>
    /// Number of registered modal dialogs. ShowWindow increments it, OnDialogCallback decrements
    /// it, and ClearAllWindow resets it to zero; the modal layer is faded out when it is zero or
    /// below.
    /// </summary>
    private static int mModalNum = 0;

    /// <summary>
    /// Raised at the end of ShowWindow after the new dialog is registered. It is not raised when
    /// ShowWindowEx only queues a window, nor by ShowEffectWindow.
    /// </summary>
    public static event Action On_DialogShow;
    /// <summary>
    /// 显示弹出框，将窗口显示在PopupEx上
    /// 推介此种方式
    /// </summary>
    /// <param name="obj"></param>
    public static void PopUp(GameObject obj) {
        // Reuses the first object tagged "PopupEx". If there is none, it builds a panel at depth 5
        // under the scene's UIRoot with a tagged container widget, so later calls find it by tag.
        // The window is only reparented here: it is not registered, faded in or counted as modal.
        GameObject popPanel = GameObject.FindGameObjectWithTag("PopupEx");
        if (popPanel == null) {            
            UIRoot uiRoot = UnityEngine.Object.FindObjectOfType<UIRoot>();
            UIPanel panel = NGUITools.AddChild<UIPanel>(uiRoot.gameObject);
            panel.depth = 5;
            panel.name = "PopUpPanel";
            UIWidget btn = NGUITools.AddChild<UIWidget>(panel.gameObject);
            btn.name = "PopUpContainer";
            btn.tag = "PopupEx";
            popPanel = btn.gameObject;
        }
        NGUITools.AddChild(popPanel, obj.transform);
    }

    public static bool IsShowWindow {
        get {
            // True while at least one dialog registered by ShowWindow has not yet been removed by
            // OnDialogCallback. Queued windows and windows shown through ShowEffectWindow or PopUp
            // do not count.
            return mDictionaryDialog.Count > 0;
        }
    }

    public static bool IsModal {
        get {
            return mModalNum > 0;
        }
    }

    /// <summary>
    /// Queue of windows deferred by ShowWindowEx, keyed by the ID they were given when queued.
    /// OnDialogCallback takes one entry at a time, in dictionary enumeration order.
    /// </summary>
    static Dictionary<int, DIALOG_INFO> mMapCacheWindows = new Dictionary<int, DIALOG_INFO>();

    
    /// <summary>
    /// 清空所有弹出窗口，只放关闭场景时调用
    /// </summary>
    /// <param name="clear"></param>
    public static void ClearAllWindow(bool clear = false) {
        // Closes each registered window with DialogState.Close. The deferral queue is then emptied
        // and the modal count forced to zero, whatever the close callbacks did. The registry
        // itself is emptied here only when clear is true.
        foreach (DIALOG_INFO winfo in mDictionaryDialog.Values) {
            CustomWindow win = winfo.mWindow;
            if (win != null)
                win.CloseWindow(DialogState.Close);
        }
        mMapCacheWindows.Clear();

        if (clear) {
            mDictionaryDialog.Clear();
        }

        mModalNum = 0;
    }

    /// <summary>
    /// 显示对话框窗口方法
    /// 当同时有多个对话框打开时，只有最后显示的对话框可以响应包括关闭时的回调
    /// </summary>
    /// <param name="window">Window内容预设 须挂接CustomWindow的Component或者子类</param>
    /// <param name="center">是否居中显示，默认true</param>
    /// <param name="modal">是否响应全屏事件 默认false，为true时全屏触摸无反应</param>
    /// <param name="callback">回调接口</param>
    public static void ShowWindowEx(GameObject window, bool center = true, bool modal = false, DialogFadeType type = DialogFadeType.FromCenter, DialogCallbackFun callback = null, bool modalClickable = true, bool autoDestroy = true) {
        // While any dialog is registered, the window is not shown. It gets a CustomWindow and a
        // full DIALOG_INFO, including its measured size, and is parked in mMapCacheWindows. When
        // OnDialogCallback later shows it, ShowWindow builds a fresh DIALOG_INFO with a new ID, so
        // only center, modal, fade type, callback, modalClickable and autoDestroy carry over. With
        // no dialog registered, this is a plain ShowWindow call.
        if (window == null)
            return;

        if (IsShowWindow==true) {
            CustomWindow win = window.GetComponent<CustomWindow>();
            if (win == null)
                win = window.AddComponent<CustomWindow>();

            Transform win_trans = window.transform;
            DIALOG_INFO dia = new DIALOG_INFO();
            dia.mWindow = win;
            dia.mId = mDialogID++;
            dia.center = center;
            dia.modal = modal;
            dia.mDestroyCallback = OnDialogCallback;
            dia.mCallback = callback;
            dia.modalClickable = modalClickable;
            dia.autoDestroy = autoDestroy;
            dia.mFadeType = type;
            dia.mWindwoSize = NGUIMath.CalculateRelativeWidgetBounds(win_trans).size;

            win.mDialogInfo = dia;
            mMapCacheWindows.Add(dia.mId, dia);
            return;
        }
        ShowWindow(window, center, modal, type, callback, modalClickable, autoDestroy);
    }


    /// <summary>
    /// Closes every registered window whose GameObject is the given one, with Cancel as the default
    /// state. Unregistered or queued windows are left untouched.
    /// </summary>
    public static void CloseWindow(GameObject window, DialogState state = DialogState.Cancel) {
        foreach (DIALOG_INFO dia in mDictionaryDialog.Values) {
            CustomWindow win = dia.mWindow;
            if (win != null && win.gameObject == window) {
                win.CloseWindow(state);
            }
        }
    }
    /// <summary>
    /// 层级定义，始终显示在最顶层
    /// </summary>
    /// <param name="window"></param>
    /// <param name="center"></param>
    /// <param name="type"></param>
   public static void ShowEffectWindow(GameObject window, bool center = true, DialogFadeType type = DialogFadeType.FromCenter) {        
            // Adds the window to the shared "Popup" container and fades it in, creating the
            // container at panel depth 100 (ShowWindow uses 50) when it is missing. Its
            // DIALOG_INFO has no callbacks and is never added to mDictionaryDialog, so
            // IsShowWindow, CloseWindow and ClearAllWindow do not see it.
            if (window == null) {                
                return;
            }
            NGUITools.SetActive(window, true);
            CustomWindow win = window.GetComponent<CustomWindow>();
            if (win == null)
                win = window.AddComponent<CustomWindow>();

            Transform win_trans = window.transform;
            //检查容器，没有则创建
            GameObject container = GameObject.FindGameObjectWithTag("Popup");
            if (container != null) {
                // A missing modal layer is created from the PopModal prefab at widget depth 0 and
                // left inactive, so later FadeModalLayer calls find it by name.
                Transform modal = container.transform.FindChild(GameUtil.UI_POP_MODAL);
                if (modal == null) {
                    GameObject mbox = NGUITools.AddChild(container, PrefabPool.instance.GetPrefabByKeyName("CommonUI/PopModal"));
                    GameUtil.RefreshShader(mbox);
                    UIWidget widget = mbox.GetComponent<UIWidget>();
                    if (widget != null)
                        widget.depth = 0;
                    modal = mbox.transform;
                    modal.name = GameUtil.UI_POP_MODAL;
                    NGUITools.SetActive(modal.gameObject, false);
                }
                NGUITools.AddChild(container, win_trans);                
                NGUITools.SetActive(win_trans.gameObject,true);
            }
            else {
                // No Popup container exists yet, so one is built under the existing UIRoot, or
                // under a new UI root when the scene has none. No modal layer is created on this
                // branch.
                UIRoot uiRoot = UnityEngine.Object.FindObjectOfType<UIRoot>();
                if (uiRoot == null) {
                    UIPanel ui = NGUITools.CreateUI(false);
                    uiRoot = ui.GetComponent<UIRoot>();
                }
                UIPanel panel = NGUITools.AddChild<UIPanel>(uiRoot.gameObject);
                panel.depth = 100;
                UIWidget btn = NGUITools.AddChild<UIWidget>(panel.gameObject);
                btn.name = "Container";
                btn.tag = "Popup";
                container = btn.gameObject;

                NGUITools.AddChild(container, win_trans);
                NGUITools.SetActive(win_trans.gameObject, true);
            }            

            // Fixed settings: never modal, always auto-destroyed, and no destroy, result or check
            // callbacks.
            DIALOG_INFO dia = new DIALOG_INFO();
            dia.mWindow = win;
            dia.mId = mDialogID++;
            dia.modal = false;
            dia.mDestroyCallback = null;
            dia.mCallback = null;
            dia.mCheckCallback = null;
            dia.autoDestroy = true;
            dia.mFadeType = type;
            dia.mWindwoSize = NGUIMath.CalculateRelativeWidgetBounds(win_trans).size;

            win.mDialogInfo = dia;
            win.WindowFadeIn();
        

    }

    /// <summary>
    /// 显示对话框窗口方法
    /// 当同时有多个对话框打开时，只有最后显示的对话框可以响应包括关闭时的回调
    /// </summary>
    /// <param name="window">Window内容预设 须挂接CustomWindow的Component或者子类</param>
    /// <param name="center">是否居中显示，默认true</param>
    /// <param name="modal">是否响应全屏事件 默认false，为true时全屏触摸无反应</param>
    /// <param name="callback">回调接口</param>
    public static void ShowWindow(GameObject window, bool center = true, bool modal = false, DialogFadeType type = DialogFadeType.FromCenter, DialogCallbackFun callback = null, bool modalClickable = true, bool autoDestroy = true, DialogCheckCallbackFun checkCallback = null, Vector3 position = new Vector3()) {
        if (Waiting != null)  // 关闭菊花 以免导致遮罩层错乱
        {
            CloseWaiting();
        }

        // A null window is ignored. Activation and layer 12 are applied to the hierarchy before
        // the window is parented, and a CustomWindow is added when the prefab lacks one.
        if (window != null) {
            NGUITools.SetActive(window, true);
            NGUITools.SetLayer(window, 12);
            CustomWindow win = window.GetComponent<CustomWindow>();
            if (win == null)
                win = window.AddComponent<CustomWindow>();

            Transform win_trans = window.transform;

            //检查容器，没有则创建
            GameObject container = GameObject.FindGameObjectWithTag("Popup");
            if (container != null) {
                // FadeModalLayer fades the backing layer in for modal windows and out otherwise.
                // The window receives the layer through SetModal only when it is both modal and
                // modalClickable. ShowMessage passes modalClickable false, so it gets the backdrop
                // without SetModal.
                GameObject mbox = FadeModalLayer(modal);
                if (mbox != null) {
                    if (modal && modalClickable) {
                        win.SetModal(mbox.gameObject);
                    }
                }

                NGUITools.AddChild(container, win_trans);               
                NGUITools.SetActive(win_trans.gameObject, true);
            }
            else {
                // First dialog in the scene: the container is built at panel depth 50, and the
                // modal layer is instantiated under the expected name before FadeModalLayer looks
                // it up, so that call finds it instead of creating a second one.
                UIRoot uiRoot = UnityEngine.Object.FindObjectOfType<UIRoot>();
                if (uiRoot == null) {
                    UIPanel ui = NGUITools.CreateUI(false);
                    uiRoot = ui.GetComponent<UIRoot>();
                }
                UIPanel panel = NGUITools.AddChild<UIPanel>(uiRoot.gameObject);
                panel.depth = 50;
                UIWidget btn = NGUITools.AddChild<UIWidget>(panel.gameObject);
                btn.name = "Container";
                btn.tag = "Popup";
                container = btn.gameObject;

                GameObject mbox = NGUITools.AddChild(container, PrefabPool.instance.GetPrefabByKeyName("CommonUI/PopModal"));
                GameUtil.RefreshShader(mbox);
                mbox.name = GameUtil.UI_POP_MODAL;
                mbox = FadeModalLayer(modal);
                if (mbox != null) {
                    if (modal && modalClickable) {
                        win.SetModal(mbox.gameObject);
                    }
                }
                NGUITools.AddChild(container, win_trans);                
                NGUITools.SetActive(win_trans.gameObject, true);
            }

            if (IsShowWindow == true)  // 因为目前框架不支持多个窗口，原来的处理总是会导致关闭所有的窗口
            {
                // Each window already registered is asked to close with DialogState.Close. The new
                // window is registered only afterwards, so it is not among those closed.
                foreach (DIALOG_INFO dia in mDictionaryDialog.Values) {
                    CustomWindow tmp = dia.mWindow;
                    tmp.CloseWindow(DialogState.Close);
                }

            }

            // Paired with the decrement in OnDialogCallback, which happens only for IDs still
            // present in mDictionaryDialog.
            if (modal)
                mModalNum++;

            // The info carries OnDialogCallback as its destroy callback and the measured bounds of
            // the window's widgets. The fade-in runs before registration, and On_DialogShow fires
            // last, once the dialog counts toward IsShowWindow.
            DIALOG_INFO dialogInfo = new DIALOG_INFO();
            dialogInfo.mWindow = win;
            dialogInfo.mId = mDialogID++;
            dialogInfo.modal = modal;
            dialogInfo.mDestroyCallback = OnDialogCallback;
            dialogInfo.mCallback = callback;
            dialogInfo.mCheckCallback = checkCallback;
            dialogInfo.autoDestroy = autoDestroy;
            dialogInfo.mFadeType = type;
            dialogInfo.mWindwoSize = NGUIMath.CalculateRelativeWidgetBounds(win_trans).size;

            win.mDialogInfo = dialogInfo;
            win.Position = position;
            win.WindowFadeIn();

            mDictionaryDialog.Add(dialogInfo.mId, dialogInfo);
            if (On_DialogShow != null)
                On_DialogShow();
        }
    }


    
    /// <summary>
    /// 用于显示模态对话框
    /// </summary>
    private static GameObject FadeModalLayer(bool modal = false) {
        // Looks up the layer named GameUtil.UI_POP_MODAL under the "Popup" container, creates it
        // at widget depth 0 if absent, and activates it. If it has a FadeModalLayer component, the
        // layer fades in or out according to the flag; otherwise it is simply shown or hidden. The
        // layer's GameObject is returned for SetModal.
        GameObject container = GameObject.FindGameObjectWithTag("Popup");
        Transform modalLayer = null;
        if (container != null) {
            modalLayer = container.transform.FindChild(GameUtil.UI_POP_MODAL);
            if (modalLayer == null) {
                GameObject mbox = NGUITools.AddChild(container, PrefabPool.instance.GetPrefabByKeyName("CommonUI/PopModal"));
                UIWidget widget = mbox.GetComponent<UIWidget>();
                if (widget != null)
                    widget.depth = 0;
                modalLayer = mbox.transform;
                modalLayer.name = GameUtil.UI_POP_MODAL;                
            }
            NGUITools.SetActive(modalLayer.gameObject, true);
            if (modalLayer != null) {
                FadeModalLayer mfmodal = modalLayer.GetComponent<FadeModalLayer>();
                if (mfmodal != null) {
                    if (modal)
                        mfmodal.FadeIn();
                    else
                        mfmodal.FadeOut();
                }
                else {
                    if (modal)
                        NGUITools.SetActive(modalLayer.gameObject, true);
                    else
                        NGUITools.SetActive(modalLayer.gameObject, false);
                }                
            }
        }
        return modalLayer.gameObject;
    }

 
    /// <summary>
    /// 关闭自定义CustomWindow后的回调
    /// </summary>
    /// <param name="dialogInfo"></param>
    private static void OnDialogCallback(DIALOG_INFO dialogInfo) {
        // Receives the DIALOG_INFO whose mDestroyCallback points here. For a registered ID it
        // lowers the modal count, destroys the window when autoDestroy is set, unregisters it, and
        // hides the modal layer once no modal dialog remains. It also drops the ID from the
        // deferral queue and hides the layer when that queue is empty.
        if (dialogInfo != null) {
            if (mDictionaryDialog.ContainsKey(dialogInfo.mId)) {
                if (dialogInfo.modal)
                    mModalNum--;

                if (dialogInfo.autoDestroy) {
                    CustomWindow tmp = dialogInfo.mWindow;
                    NGUITools.Destroy(tmp.gameObject);
                }
                mDictionaryDialog.Remove(dialogInfo.mId);

                //关闭当前窗口时，如果没有模态弹出就隐藏模态层,否则不用
                if (mModalNum <= 0) {
                    GameObject container = GameObject.FindGameObjectWithTag("Popup");
                    if (container != null) {                        
                        GameObject mbox = FadeModalLayer(false);
                    }
                }
            }
            //用于回退时，显示以前的
            if (mMapCacheWindows.ContainsKey(dialogInfo.mId)) {
                mMapCacheWindows.Remove(dialogInfo.mId);
            }
            if (mMapCacheWindows.Count <= 0) {
                GameObject container = GameObject.FindGameObjectWithTag("Popup");
                if (container != null) {
                    GameObject mbox = FadeModalLayer(false);
                }
            }
        }
        // Example: dialog A is registered and B was queued by ShowWindowEx. When A's callback
        // arrives the registry becomes empty, so B is removed from the queue and shown via
        // ShowWindow under a new ID. The break limits this to one queued window per callback.
        if (IsShowWindow == false) {
            foreach (DIALOG_INFO tmp in mMapCacheWindows.Values) {
                mMapCacheWindows.Remove(tmp.mId);

                ShowWindow(tmp.mWindow.gameObject, tmp.center, tmp.modal, tmp.mFadeType, tmp.mCallback, tmp.modalClickable, tmp.autoDestroy);
                break;
            }
        }        
    }

    
    public static void Alert(string message) {
        // Default alert: CENTER position, ToUp fade, three seconds. The colour is given as 0–255
        // RGB components scaled into Unity's 0–1 range.
        Alert(message, new Color(166 / 255f, 239 / 255f, 252 / 255f), AlertType.CENTER, DialogFadeType.ToUp, 3f);
    }

    public static void Alert(string message, Color color, AlertType position = AlertType.CENTER, DialogFadeType direct = DialogFadeType.ToUp, float time = 3f) {
        // Nothing happens without a UIRoot in the scene. The alert panel is attached under the
        // "Popup" container when one exists, otherwise under the UIRoot; CreateAlertPanel acts
        // only while AlertPanel is unset.
        UIRoot uiRoot = UnityEngine.Object.FindObjectOfType<UIRoot>();
        if (uiRoot != null) {
            GameObject popPanel = GameObject.FindGameObjectWithTag("Popup");
            if (popPanel != null)
                CreateAlertPanel(popPanel);
            else
                CreateAlertPanel(uiRoot.gameObject);

            DialogManager.instance.RefreshPosition((int)position, new Vector3(0f, 30f), true);

            // Items come from ProtypePool and are reparented under AlertPanel with an identity
            // local transform.
            GameObject item = ProtypePool.instance.SpawnObject(ProtypePool.ProtypeType.AlertItem);
            NGUITools.SetActive(item, true);

            item.transform.parent = AlertPanel.transform; //把预设item挂接
            item.transform.localPosition = Vector3.zero; //所有组件的位置
            item.transform.localScale = Vector3.one;
            item.transform.localRotation = Quaternion.identity;


            if (item != null) {
                ShowedDialog sd = item.GetComponent<ShowedDialog>();
                if (sd == null)
                    sd = item.AddComponent<ShowedDialog>();

                UILabel label = item.GetComponentInChildren<UILabel>();
                label.text = message;

                label.color = color;

                // The background is widened to the label's rendered width, rounded up, plus 10.
                // For example, a label 183.2 units wide gives a background 194 wide. The height is
                // left as the prefab set it.
                UISprite bg = item.GetComponentInChildren<UISprite>();
                if (bg) {
                    Bounds bound = NGUIMath.CalculateAbsoluteWidgetBounds(label.cachedTransform);
                    bg.width = Mathf.CeilToInt(bound.size.x) + 10;
                }

                // The same AlertType index passed to RefreshPosition above also keys the AddAlert
                // registration of this item.
                sd.Positon(position);
                sd.Show(time, direct, false);

                DialogManager.instance.AddAlert((int)position, sd);
            }
        }
    }

    /// <summary>
    /// Runs only while AlertPanel is null, which in Unity also holds after the object has been
    /// destroyed. A new panel at depth 900 tagged "Alert" is created only when no "Alert"-tagged
    /// object exists. Either branch then adds a 1136 by 640 widget with UIWidgetAdapter, named
    /// "Table", and makes that widget AlertPanel.
    /// </summary>
    private static void CreateAlertPanel(GameObject root) {
        if (AlertPanel == null) {
            AlertPanel = GameObject.FindGameObjectWithTag("Alert");
            if (AlertPanel == null) {
                UIPanel panel = NGUITools.AddChild<UIPanel>(root);
                panel.depth = 900;
                panel.tag = "Alert";
                panel.name = "AlerPanel";
                AlertPanel = panel.gameObject;
                AlertPanel.layer = 12;

                UIWidget btn = NGUITools.AddChild<UIWidget>(AlertPanel);
                btn.width = 1136;
                btn.height = 640;

                AlertPanel = btn.cachedGameObject;
                AlertPanel.AddComponent<UIWidgetAdapter>();
                AlertPanel.layer = 12;
                AlertPanel.name = "Table";
            }
            else {
                UIWidget btn = NGUITools.AddChild<UIWidget>(AlertPanel);
                btn.width = 1136;
                btn.height = 640;

                AlertPanel = btn.cachedGameObject;
                AlertPanel.AddComponent<UIWidgetAdapter>();
                AlertPanel.layer = 12;
                AlertPanel.name = "Table";
            }
        }

    }

    /// <summary>
    /// 展开菊花的一些常用信息
    /// </summary>
    /// <param name="message"></param>
    /// <param name="time"></param>
    public static void ShowWaiting(string message = "", float time = float.MaxValue) {
        // Refused entirely while the reconnect overlay is up. Any earlier waiting overlay is
        // closed first, so only the newest is tracked in Waiting. A "WaitPanel" object found
        // anywhere by name is reused; otherwise it is created under the "Popup" container at depth
        // 910. Without that container nothing is shown. An empty message makes the write effect
        // show StringUtil.SYST_DOING, and time defaults to float.MaxValue.
        if (Reconnect != null)
            return;

        CloseWaiting();

        GameObject container = GameObject.FindGameObjectWithTag("Popup");
        if (container != null) {
            GameObject root = GameObject.Find("WaitPanel");
            if (root == null) {
                UIPanel panel = NGUITools.AddChild<UIPanel>(container.gameObject);
                panel.depth = 910;//UIPanel中创建WaitPanel
                panel.name = "WaitPanel";
                root = panel.gameObject;
                root.layer = 12;

                panel.cachedTransform.localPosition = new Vector3(0, 0, 0);
            }//end root nullable

            GameObject waiting = NGUITools.AddChild(root, PrefabPool.instance.GetPrefabByKeyName("CommonUI/Waiting"));
            if (waiting != null) {
                ShowedDialog dialog = waiting.GetComponent<ShowedDialog>();
                if (dialog == null)
                    dialog = waiting.AddComponent<ShowedDialog>();

                UILabel label = waiting.GetComponentInChildren<UILabel>();
                label.text = message;

                UILabelWriteEffect label_anim = waiting.GetComponent<UILabelWriteEffect>();
                if (label_anim != null) {
                    if (string.IsNullOrEmpty(message))
                    {   
                        label_anim.Content = StringUtil.SYST_DOING;//黑卡需要
                    }
                    else
                        label_anim.Content = message;//以防不刷

                  }

                dialog.Show(time, DialogFadeType.None, true);
                Waiting = dialog;
            }
        }
    }
    
    public static void CloseWaiting() {
        // Clearing the field after Close means repeated calls from ShowWindow, ShowWaiting or
        // ShowReconnect have no further effect.
        if (Waiting != null) {
            Waiting.Close();
            Waiting = null;
        }
    }

    //重连提示
    public static void ShowReconnect(string message="重连中") {
        // Uses the same container and WaitPanel lookup as ShowWaiting, except that a newly created
        // panel gets depth 911. The overlay is shown for int.MaxValue with no fade and stored in
        // Reconnect, which blocks ShowWaiting until CloseReconnect runs. A non-empty message
        // disables the write effect; an empty one is passed to it as Content.
        if (Reconnect != null)
            return;

        CloseWaiting();
        CloseReconnect();
        GameObject container = GameObject.FindGameObjectWithTag("Popup");
        if (container != null) {
            GameObject root = GameObject.Find("WaitPanel");
            if (root == null) {
                UIPanel panel = NGUITools.AddChild<UIPanel>(container.gameObject);
                panel.depth = 911;//UIPanel中创建WaitPanel
                panel.name = "WaitPanel";
                root = panel.gameObject;
                root.layer = 12;
                panel.cachedTransform.localPosition = new Vector3(0, 0, 0);
            }//end root nullable

            GameObject waiting = NGUITools.AddChild(root, PrefabPool.instance.GetPrefabByKeyName("CommonUI/ReconnectGame"));
            if (waiting != null) {
                ShowedDialog dialog = waiting.GetComponent<ShowedDialog>();
                if (dialog == null)
                    dialog = waiting.AddComponent<ShowedDialog>();

                UILabel label = waiting.GetComponentInChildren<UILabel>();
                label.text = message;

                UILabelWriteEffect label_anim = waiting.GetComponent<UILabelWriteEffect>();
                if (label_anim != null) {
                    if (string.IsNullOrEmpty(message)) {
                        label_anim.Content = message;
                    }
                    else
                        label_anim.enabled = false;//以防不刷
                }

                dialog.Show(int.MaxValue, DialogFadeType.None, true);
                Reconnect = dialog;
            }
        }
    }

    /// <summary>
    /// 关闭菊花和和取消操作
    /// </summary>
    public static void CloseReconnect() {
        // Also makes ShowWaiting usable again, since it returns early while Reconnect is set.
        if (Reconnect != null) {
            Reconnect.Close();
            Reconnect = null;
        }
    }
    
    /// <summary>
    /// Returns null without showing anything when the message is empty or a registered
    /// MessageWindow already shows identical content. Otherwise the box is shown modal with
    /// modalClickable false before its labels are filled in. A null title falls back to the same
    /// default as the parameter.
    /// </summary>
    public static GameObject ShowMessage(string message, string title = "提示", DialogCallbackFun callback = null, string OkLabel = "确定", string CancelLabel = "取消") {
        if (HasTheSameMessageDialog(message))
            return null;
		if (!string.IsNullOrEmpty (message)) {
			GameObject messageBox = UnityEngine.Object.Instantiate (PrefabPool.instance.GetPrefabByKeyName ("CommonUI/DialogMessage")) as GameObject;
			ShowWindow (messageBox, true, true, DialogFadeType.FromCenter, callback, false);
			GameUtil.RefreshShader (messageBox);

			MessageWindow window = messageBox.GetComponent<MessageWindow> ();
			window.OKLabel = OkLabel;
			window.CancelLabel = CancelLabel;
			window.Content = message;
			window.Title = title == null ? "提示" : title;

			return messageBox;
				
		}
        return null;
    }

    /// <summary>
    /// Like ShowMessage but uses the DialogCheck prefab, skips the duplicate check and returns
    /// nothing. The callback goes to ShowWindow's checkCallback slot while the plain callback stays
    /// null, and a CheckWindow is added if the prefab lacks one.
    /// </summary>
    public static void ShowCheckMessage(string message, string title = "提示", DialogCheckCallbackFun callback = null, string OkLabel = "确定", string CancelLabel = "取消") {
        if (!string.IsNullOrEmpty(message)) {
            GameObject messageBox = UnityEngine.Object.Instantiate(PrefabPool.instance.GetPrefabByKeyName("CommonUI/DialogCheck")) as GameObject;
            ShowWindow(messageBox, true, true, DialogFadeType.FromCenter, null, false, true, callback);
            GameUtil.RefreshShader(messageBox);

            CheckWindow window = messageBox.GetComponent<CheckWindow>();
            if (window == null)
                window = messageBox.AddComponent<CheckWindow>();

            window.OKLabel = OkLabel;
            window.CancelLabel = CancelLabel;
            window.Content = message;
            window.Title = title;

        }

    }

    //显示公共奖励展示框
    //数组的三个元素为一组，表示物品，物品的数量，物品的id
    public static void ShowCommonAward(object[] args)
    {
        // The award window is instantiated once and reused. It is shown via ShowEffectWindow even
        // when fewer than three arguments are given, in which case Set is not called. Arguments
        // are read in triples of item, count and id, and each triple becomes a JSON object with
        // string values.
        if (args == null)
            return;

        if (mCommonAward == null) {
            GameObject award = UnityEngine.Object.Instantiate(PrefabPool.instance.GetPrefabByKeyName("CommonUI/CommonAward")) as GameObject;
            GameUtil.RefreshShader(award);

            mCommonAward = award.GetComponent<CommonAward>();
            if (mCommonAward == null) {
                mCommonAward = award.AddComponent<CommonAward>();
            }
        }
        NGUITools.SetActive(mCommonAward.cacheGameObject, true);
        ShowEffectWindow(mCommonAward.cacheGameObject);

        if (args.Length < 3)
            return;

        string arg = "{\"data\":[";
        BetterList<string> list = new BetterList<string>();
        // Only complete triples are used. With 7 arguments, i takes 0 and 3 (2<7 and 5<7 hold),
        // then stops at 6 because 8<7 fails, so the seventh element is ignored. The result looks
        // like {"data":[{"item":"a","num":"2","id":"9"},...]}.
        for (int i = 0, cnt = args.Length; i + 2 < cnt; i += 3) {
            list.Add("{\"item\":\"" + args[i] + "\",\"num\":\"" + args[i + 1] + "\",\"id\":\"" + args[i + 2] + "\"}");
        }
        string temp = string.Join(",", list.ToArray());
        arg = arg + temp + "]}";
                    mCommonAward.Set(arg);
    }

    public static void ShowMessageBox(GameObject box, DialogCallbackFun callback, MEG_BOX_TYPE type, bool destroy = false) {
        // Requires a UIRoot; otherwise the box is left unparented and gets no callbacks. On first
        // use the "MsgBox" panel (depth 40) is found or created. If it has no table, a 1136 by 640
        // adapter widget holding a 5-column downward UITable is added, and MsgBoxPanel becomes
        // that table's GameObject.
        UIRoot uiRoot = UnityEngine.Object.FindObjectOfType<UIRoot>();
        UITable table = null;
        if (uiRoot != null) {
            if (MsgBoxPanel == null) {
                MsgBoxPanel = GameObject.FindGameObjectWithTag("MsgBox");
                if (MsgBoxPanel == null) {
                    UIPanel panel = NGUITools.AddChild<UIPanel>(uiRoot.gameObject);
                    panel.depth = 40;
                    panel.tag = "MsgBox";
                    panel.name = "MsgBoxPanel";
                    MsgBoxPanel = panel.gameObject;
                    MsgBoxPanel.layer = 12;

                    UIWidget btn = NGUITools.AddChild<UIWidget>(MsgBoxPanel);
                    btn.width = 1136;
                    btn.height = 640;
                    btn.cachedGameObject.AddComponent<UIWidgetAdapter>();
                    table = NGUITools.AddChild<UITable>(btn.cachedGameObject);
                    MsgBoxPanel = table.gameObject;
                    table.columns = 5;
                    table.direction = UITable.Direction.Down;
                    table.padding = new Vector2(5, 5);

                    MsgBoxPanel.name = "Table";
                    MsgBoxPanel.layer = 12;
                    MsgBoxPanel.transform.localPosition = new Vector3(-200, 260, 0);
                }
                table = MsgBoxPanel.GetComponentInChildren<UITable>();
                if (table == null) {
                    UIWidget bg = NGUITools.AddChild<UIWidget>(MsgBoxPanel);
                    bg.width = 1136;
                    bg.height = 640;
                    bg.cachedGameObject.AddComponent<UIWidgetAdapter>();
                    table = NGUITools.AddChild<UITable>(bg.cachedGameObject);
                    MsgBoxPanel = table.gameObject;
                    table.columns = 5;
                    table.direction = UITable.Direction.Down;
                    table.padding = new Vector2(5, 5);

                    MsgBoxPanel.name = "Table";
                    MsgBoxPanel.layer = 12;
                    MsgBoxPanel.transform.localPosition = new Vector3(-200, 260, 0);
                }
            }

            // When MsgBoxPanel was already cached, the table is found again from it.
            // GetComponentInChildren also checks the object itself, which is the table.
            if (table == null) {
                table = MsgBoxPanel.GetComponentInChildren<UITable>();
            }

            //挂接messagebox窗口
            Transform tfm = box.transform;
            //attach the window to the container
            tfm.parent = MsgBoxPanel.transform;
            tfm.localPosition = Vector3.zero;
            tfm.localRotation = Quaternion.identity;
            tfm.localScale = Vector3.one;

            table.Reposition();

            MessageBox msgBox = box.GetComponent<MessageBox>();
            if (msgBox == null)
                msgBox = box.AddComponent<MessageBox>();

			// The ID is the dictionary's current entry count. The onDestroyBox closure removes
			// that ID if present and re-lays out the captured table.
			int ID = 0;
			if (mMessageBoxDic == null) {
				mMessageBoxDic = new global::System.Collections.Generic.Dictionary<int, MessageBox>();
			}
			ID = mMessageBoxDic.Count;

            msgBox.Init(ID, destroy, type);
            msgBox.onDialogCallbackFun = callback;
            msgBox.onDestroyBox = delegate(MessageBox tmp) {

                if (mMessageBoxDic.ContainsKey(tmp.ID))
                {
                    mMessageBoxDic.Remove(tmp.ID);
                }
                table.Reposition();
            };
        }

    }
    /// <summary>
    /// True only for a window whose CustomWindow is registered in mDictionaryDialog. Null objects,
    /// objects without a CustomWindow, queued windows and effect windows all give false.
    /// </summary>
    public static bool IsShowingWindow(GameObject win) {

        if (win == null)
            return false;

        CustomWindow window = win.GetComponent<CustomWindow>();

        if (window == null)
            return false;

        foreach (DIALOG_INFO tmp in mDictionaryDialog.Values) {
            if (tmp.mWindow == window) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Compares exact Content strings, considering only registered windows whose CustomWindow is a
    /// MessageWindow; ShowMessage uses this to skip duplicates.
    /// </summary>
    private static bool HasTheSameMessageDialog(string msg) {
        foreach (DIALOG_INFO tmp in mDictionaryDialog.Values) {
            MessageWindow window = tmp.mWindow as MessageWindow;

            if (window == null)
                continue;

            if (window.Content == msg) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 显示服务器返回的错误码
    /// </summary>
    /// <param name="errcode"></param>
    /// <param name="param"></param>
    public static void AlertServerErrorCode(uint errcode, params object[] param) {
        // The error code is cast to int to look up the GameText entry, and an unknown code shows
        // nothing. The entry's desc is a format string filled from param: a desc of "need {0}
        // gold" with param 50 gives "need 50 gold". The result is shown with Alert's defaults.
        GameText text = GameText.ReadConfigItem((int)errcode);

        if (text == null)
            return;

        string message = string.Format(text.desc, param);
        Alert(message);
    }
}
