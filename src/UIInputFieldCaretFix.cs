/*
 * When the input field is selected, briefly swaps its text for a single space, forces a layout
 * rebuild and restores the original text. Its layout is therefore recomputed on every selection
 * while the content ends unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
 
[RequireComponent(typeof(InputField))]
public class UIInputFieldCaretFix : MonoBehaviour, ISelectHandler {
	
	private InputField _inputField;
	/// <summary>
	/// Cached on first use; RequireComponent ensures the InputField is present.
	/// </summary>
	private InputField inputField {
		get {
			if(_inputField == null){
				_inputField = GetComponent<InputField>();
			}
			return _inputField;
		}
	}

	public void OnSelect(BaseEventData eventData)
	{
		string origText = inputField.text;
		inputField.text = " ";
		inputField.Rebuild(CanvasUpdate.Layout);
		inputField.text = origText;
	}   	
}
