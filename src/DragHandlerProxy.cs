using UnityEngine;

/// <summary>
/// 用于处理长按刷新事件代理类
/// Handle the class proxy for the update evnets.
/// </summary>
public class DragHandlerProxy : MonoBehaviour 
{
    /// <summary>
    /// 响应Drag时间的回调函数，目前项目只用到了Drag属性
    /// response callback method
    /// <param name="delta"> touch delta x and Y value</param>
    /// </summary>
	public delegate void OnDragHandler(Vector2 delta);
    /// <summary>
    /// 响应Tooltip时间的回调函数
    /// response callback method
    /// </summary>
	public delegate void OnTooltipHandler(bool show);
    /// <summary>
    /// 响应Click时间的回调函数
    /// response callback method
    /// </summary>
	public delegate void OnClickHandler();

    /// <summary>
    /// On Drag Call with delta param
    /// </summary>
	public OnDragHandler OnDragHandlerCallback;
    /// <summary>
    /// On Tooltip Call with show param
    /// </summary>
	public OnTooltipHandler OnTooltipHandlerCallback;
    /// <summary>
    /// On Click Call none param
    /// </summary>
	public OnClickHandler OnClickHandlerCallback;
	
    /// <summary>
    /// 是否按下，如果按下则系统处于可以执行拖拽事件的状态
    /// </summary>
	private bool bPressed;
    /// <summary>
    /// 时间戳
    /// </summary>
	private float timestamp;
	/// <summary>
	/// At 0.001 seconds, one frame of holding is enough to pass the threshold.
	/// </summary>
	private const float COMFIRM_TIME = 0.001f;
	
    /// <summary>
    /// Unity 生命周期 
    /// 主要做了对预置 长按时间的触发函数
    /// </summary>
    void Update() {
		// The timer counts only while pressed and below the threshold, so it stops just past it.
		if (bPressed && timestamp < COMFIRM_TIME)
        {
			timestamp += Time.deltaTime;
			ComfirmPress();
		}
	}
	
    /// <summary>
    /// 确认开始长按事件
    /// 主要是对确认时间的校验
    /// </summary>
	void ComfirmPress()
    {
		if (timestamp >= COMFIRM_TIME)
        {
		}
	}
	
	void OnClick() 
	{
		if(OnClickHandlerCallback != null)
		{
			OnClickHandlerCallback();
		}
	}

    /// <summary>
    /// 当点击时触发该函数
    /// </summary>
    /// <param name="isPressed"></param>
	void OnPress(bool isPressed) {
		// A new press restarts the timer; repeated press events while held do not.
		if (isPressed && !bPressed) {
			bPressed = isPressed;
			timestamp = 0;
		}
		if (!isPressed && bPressed) {
			bPressed = isPressed;
			if (timestamp >= COMFIRM_TIME) {
			}
		}
	}
	
    /// <summary>
    /// 响应长按拖拽事件
    /// </summary>
    /// <param name="delta"> touch delta x and y vaule</param>
	void OnDrag(Vector2 delta) {
		// Each forwarded drag resets the timer, so at most about one drag is forwarded per frame,
		// after Update lifts it past the threshold again.
		if (bPressed && timestamp >= COMFIRM_TIME) {
			timestamp = 0;
			if (OnDragHandlerCallback != null) OnDragHandlerCallback(delta);
		}
	}

	void OnTooltip(bool show)
	{
		if(OnTooltipHandlerCallback != null) OnTooltipHandlerCallback(show);
	}
}
