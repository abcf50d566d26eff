using System;
using System.Collections.Generic;
using solnerex.core.bundles;

namespace solnerex.core.U5bundles.bundlemanager
{
  /// <summary>
  /// The bundle manager under the name the bundle preloader finds it by. It also tells its
  /// listeners of every bundle or asset download error.
  /// </summary>
  public class BundleManager : DictionaryBackedAssetBundles
  {
    public event Action<ErrorInfo> HandleBundleError;

    /// <summary>
    /// The names of the bundles in the cached manifest.
    /// </summary>
    public IEnumerable<string> BundleNames
    {
      get { return getAllBundleNames(); }
    }

    public override void HandleError(string request, string reason)
    {
      base.HandleError(request, reason);
      if(HandleBundleError != null)
      {
        HandleBundleError(new ErrorInfo { Code = ErrorInfo.ERROR_GENERIC.Code, Exception = new Exception(request + ": " + reason) });
      }
    }
  }
}
