/*
 * Shows one of three gem visuals for a color according to Mode: Awake hides all three, then each
 * frame Update activates only the object that matches the current mode.
 */
using UnityEngine;
using hydra.enums;

public class GemSelector : MonoBehaviour {
    public enum Modes { Disabled = 0, Unselected = 1, Selected = 2 }

    public Colors color;
    [SerializeField] private GameObject gemSelected;
    [SerializeField] private GameObject gemUnselected;
    [SerializeField] private GameObject gemDisabled;
    
    /// <summary>
    /// Defaults to Disabled (0), so the disabled gem appears on the first Update.
    /// </summary>
    private Modes _Mode;

    void Awake () {
        this.gemSelected.SetActive(false);
        this.gemUnselected.SetActive(false);
        this.gemDisabled.SetActive(false);
    }

    public Modes Mode {
        get { return _Mode; }
        set {
            if (_Mode != value) {
                _Mode = value;
            }
        }
    }

    void Update () {
        this.gemSelected.SetActive(this.Mode == Modes.Selected);
        this.gemUnselected.SetActive(this.Mode == Modes.Unselected);
        this.gemDisabled.SetActive(this.Mode == Modes.Disabled);
    }
}
