using System;
using solnerex.core.commerce.messages.incoming;

namespace solnerex.core.commerce {
/// <summary>
/// The status a commerce command reports for the server's failure replies: a code per kind of
/// failure, with the server's error key as the exception message.
/// </summary>
public static class CommerceErrorCodes
{
	public const int PRODUCT_PURCHASE_FAILED = 2110002;
	public const int PRODUCT_OPEN_FAILED = 2110003;
	public const int PRODUCT_SALE_FAILED = 2110004;

	public static ErrorInfo GetProductPurchaseFailed(ProductPurchaseFailure msg)
	{
		return failed(PRODUCT_PURCHASE_FAILED, msg.Error);
	}

	public static ErrorInfo GetProductOpenFailed(ProductsOpenedFailure msg)
	{
		return failed(PRODUCT_OPEN_FAILED, msg.Error);
	}

	public static ErrorInfo GetProductSaleFailed(ProductSaleFailure msg)
	{
		return failed(PRODUCT_SALE_FAILED, msg.Error);
	}

	private static ErrorInfo failed(int code, solnerex.core.localization.LocalizableText error)
	{
		return new ErrorInfo { Code = code, Exception = new Exception(error == null ? null : error.ID) };
	}
}
}
