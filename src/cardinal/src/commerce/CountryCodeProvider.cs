/*
 * Base for components that obtain a country code asynchronously. Subclasses supply the request,
 * its status and the code itself, and the explicit IAsyncData.Request forwards to request. A
 * non-empty code marks the provider as initialized, and reading CountryCode before then throws
 * InvalidOperationException.
 */
using System;

using UnityEngine;

using solnerex.core;
using solnerex.core.data.async;

namespace cardinal.src.commerce
{
  public abstract class CountryCodeProvider : MonoBehaviour, IAsyncData
  {
    protected abstract string countryCode { get; }
    protected abstract void request();
    void IAsyncData.Request()
    {
      request();
    }

    public abstract ErrorInfo Status();

    public bool Initialized
    {
      get { return !String.IsNullOrEmpty(countryCode); }
    }

    private void assertInitialized()
    {
      if (!Initialized)
        throw new InvalidOperationException("CountryCodeProvider not initialized!");
    }

    public string CountryCode
    {
      get
      {
        assertInitialized();
        return countryCode;
      }
    }
  }
}
