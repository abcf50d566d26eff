/*
 * Numeric error codes for a legal documents timeout and for a user rejecting a document.
 */
namespace cardinal.src.login.authentication
{
	public static class LegalDocsErrorCodes
	{
		public const int DOCUMENTS_TIMEOUT = 3600001;
		public const int USER_REJECTED_DOCUMENT = 3600002;
	}
}
