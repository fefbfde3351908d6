/*
 * Holds inspector references for the activity panel's two tab toggles, its daily-sign object and
 * its exchange-code component.
 */
using UnityEngine;

public class ActivityBindingParams : BindingParams 
{
    [SerializeField]
    private UIToggle ToggleDailySign;
    [SerializeField]
    private UIToggle ToggleExchange;

	[SerializeField]
	private GameObject DailySign;
	[SerializeField]
	private ExchangeCode Exchange;
}
