/*
 * Shows on the attached Text the GameObject's name followed by the serialized amount formatted as
 * currency for the culture that this same name identifies.
 */
using solnerex.core.util;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class CurrencyLocalizationTester : MonoBehaviour
{
    [SerializeField]
    private float currency = 1234.56f;
    void Start()
    {
        Text text = this.GetComponent<Text>();
        // The GameObject must be named after a culture, such as fr-FR.
        CultureInfo culture = new CultureInfo(this.name);
        if (culture == null)
        {
            text.text = "ERROR: " + this.name;
        }
        else
        {
            text.text = string.Format("{0}   --   {1}", this.name, currency.ToString("C", culture));
        }
    }
}
