/*
 * Factory that primes its configurations ahead of use and returns a VisibilityConfiguration on
 * request.
 */
using solnerex.core.data.composition;
using UnityEngine;

namespace solnerex.core.rendererManagement
{
    public interface IConfigurationFactory
    {
        void PrimeConfigurations();
        solnerex.core.rendererManagement.configData.VisibilityConfiguration GetConfiguration();
    }
}
