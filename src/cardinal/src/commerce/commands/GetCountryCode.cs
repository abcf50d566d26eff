/*
 * Command that asks a CountryCodeProvider for the country code and retries failed requests up to
 * maxAttempts times. When done, it exposes either the code or the provider's error status.
 */
using System.Collections;

using UnityEngine;

using solnerex.core;
using solnerex.core.commands;
using solnerex.core.data;
using solnerex.core.data.async;

namespace cardinal.src.commerce.commands
{
  public class GetCountryCode : Command, IFailable
  {
    private readonly CountryCodeProvider provider;

    private readonly int maxAttempts;

    private readonly float minAttemptDuration;

    private ErrorInfo status;

    public GetCountryCode(
      CountryCodeProvider provider = null,
      int maxAttempts = 1,
      float minAttemptDuration = 2.0F)
    {
      // Without a provider argument, one is located through Finder, which throws if none is found.
      this.provider = provider ?? Finder.FindOrThrow<CountryCodeProvider>();
      this.maxAttempts = maxAttempts;
      this.minAttemptDuration = minAttemptDuration;
    }

    public ErrorInfo Status()
    {
      return status;
    }

    public bool Success
    {
      get { return status.Succeeded; }
    }

    bool IFailable.Completed
    {
      get { return base.Completed; }
    }

    public string CountryCode { get; private set; }

    protected override IEnumerator execute()
    {
      // The loop runs while the provider is uninitialized and retry is set. Each pass sends a
      // request, then waits until the provider initializes or reports failure. A maxAttempts of 0
      // or less retries without limit. With maxAttempts 3, retry comes out as 1, 1 and 0 on
      // attempts one to three, so at most three requests are sent.
      for (int previousAttempts = 0, retry = 1; !provider.Initialized && retry != 0; previousAttempts++)
      {
        if (previousAttempts > 0)
        {
          Debug.LogWarningFormat("GetCountryCode attempt #{0} failed, retrying.", previousAttempts);
        }

        float startTime = Time.realtimeSinceStartup;

        ((IAsyncData)provider).Request();

        retry = (maxAttempts <= 0 || (previousAttempts + 1) < maxAttempts) ? 1 : 0;

        while (!provider.Initialized && !provider.Status().Failed)
        {
          yield return null;
        }

        if (provider.Status().Failed)
        {
          // A failed attempt is padded to at least minAttemptDuration seconds of real time, so
          // retries are spaced out rather than sent back to back.
          while (Time.realtimeSinceStartup < startTime + minAttemptDuration)
          {
            yield return null;
          }
        }
      }

      if (provider.Initialized)
      {
        CountryCode = provider.CountryCode;
      }
      else
      {
        // status is set only when no code was obtained, and it copies the provider's last status.
        status = provider.Status();
      }
    }
  }
}
