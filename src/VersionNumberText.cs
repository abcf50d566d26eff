/*
 * Sets the attached Text once at start to the string L.LT returns for prefixLocaleKey, followed by
 * a fixed version number.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class VersionNumberText : MonoBehaviour
{
	public string prefixLocaleKey = "login.versionPrefix";

	public Text textField
	{
		get
		{
			return GameObjectUtil.GetComponentOrThrow<Text>(transform);
		}
	}

	void Start()
	{
		textField.text = L.LT(prefixLocaleKey) + " 1.14.1.658";
    }
}
