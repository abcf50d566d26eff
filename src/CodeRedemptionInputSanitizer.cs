/*
 * Removes every whitespace character from the InputField on the same object whenever
 * ValidateOnChange is called; Start must run first so the field is cached.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(InputField))]
public class CodeRedemptionInputSanitizer : MonoBehaviour
{
	private InputField codeInputField;

	private void Start()
	{
		codeInputField = GetComponent<InputField>();
	}

	public void ValidateOnChange()
	{
		codeInputField.text = new string(codeInputField.text.Where(c => !char.IsWhiteSpace(c)).ToArray());
	}
}
