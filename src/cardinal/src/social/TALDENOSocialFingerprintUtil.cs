/*
 * Reports that a device fingerprint can always be computed, and supplies it from
 * OverridableDeviceID.DeviceUniqueIdentifier.
 */
namespace cardinal.src.social {
	public static class TALDENOSocialFingerprintUtil {

		public static bool CanFingerprintBeCalculated() {
			bool canFingerprintBeCalculated = true;
			return canFingerprintBeCalculated;
		}

		public static string CalculateDeviceFingerprint() {
			return cardinal.src.foyer.OverridableDeviceID.DeviceUniqueIdentifier;
		}
	}
}
