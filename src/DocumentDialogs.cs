/*
 * Unity component that holds the serialized license-agreement and beta-agreement Dialog
 * references, exposes them read-only, and is located in the scene by the static Get through
 * Finder.FindOrThrow.
 */
using cardinal.src.account;
using cardinal.src.dialogs;
using solnerex.core;
using hydra.attributes;

internal class DocumentDialogs : UnityEngine.MonoBehaviour
{
    [UnityEngine.SerializeField]
    Dialog licenseAgreementDialog;

    [UnityEngine.SerializeField]
    Dialog betaAgreementDialog;

    public Dialog LicenseAgreementDialog {
        get { return licenseAgreementDialog; }
    }

    public Dialog BetaAgreementDialog {
        get { return betaAgreementDialog; }
    }

    public static DocumentDialogs Get() {
        return Finder.FindOrThrow<DocumentDialogs>();
    }
}
