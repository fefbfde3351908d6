/*
 * Keeps a sprite just left of a label's printed text. The position is recalculated one fixed
 * update after the object is enabled, and again after each text change while the object is active.
 */
using UnityEngine;
using System.Collections;


public class UILableSprite : MonoBehaviour
{
	[SerializeField]
	private UILabel Label; // 文本标签

	[SerializeField]
	private UISprite AttachdSprite; // 附着在文本上的Sprite

	void OnDisable()
	{
		// Drops any pending reposition when the object is disabled.
		StopAllCoroutines();
	}

	void OnEnable()
	{
		StartCoroutine(OnLabelUpdate());
	}

	/// <summary>
	/// Falls back to the first child UILabel when none is serialized.
	/// </summary>
	private UILabel textLable
	{
		get {
			if (Label == null) {
				Label = GetComponentInChildren<UILabel>();
			}
			return Label;
		}
	}

	private UISprite attachSprite
	{
		get {
			if (AttachdSprite == null)	 {
				AttachdSprite = GetComponentInChildren<UISprite>();
			}
			return AttachdSprite;
		}
	}

	public string text
	{
		get {
			return textLable.text;
		}
		set {
			// The text is set and the sprite repositioned only when the value really changes; the
			// active check matters because Unity cannot start a coroutine on an inactive object.
			if (string.Compare(textLable.text, value) != 0) {
				textLable.text = value;
				if (NGUITools.GetActive(gameObject))	{
					StartCoroutine(OnLabelUpdate());
				}
			}
		}
	}

	public Color textColor
	{
		get {
			return textLable.color;
		}
		set {
			textLable.color = value;
		}
	}

	IEnumerator OnLabelUpdate()
	{
		// Waits a fixed step before measuring.
		yield return new WaitForFixedUpdate();
		
		textLable.UpdateNGUIText();

		Vector2 size = NGUIText.CalculatePrintedSize(textLable.text);
		Vector3 position = attachSprite.cachedTransform.localPosition;
		// Example: label x 100, text width 50, sprite width 20 gives 100 - 50 - 10 - 2 = 38.
		position.x = textLable.cachedTransform.localPosition.x - size.x - attachSprite.width * 0.5f - 2;
		attachSprite.cachedTransform.localPosition = position;
	}
}
