/*
 * Unity component that forwards rank queries, data requests and the version to a WargRankedSource
 * supplied through SetSource. Only Initialized checks for a missing source. Every other member
 * besides SetSource dereferences it, so SetSource must run before they are used.
 */
using solnerex.core.data.@async;
using UnityEngine;

namespace cardinal.src.ranked
{
    public class RankProvider : MonoBehaviour, IAsyncData, IVersionedModel, IRankDefinitions
    {
        
        //Source
        private WargRankedSource source;

        public bool Initialized
        {
            // False until a source is set and that source reports itself initialized.
            get { return source != null && source.Initialized; }
        }

        public IRank CurrentRank
        {
            get { return source.CurrentRank; }
        }

        public void SetSource(WargRankedSource source)
        {
            this.source = source;
        }

        public bool IsLegendaryRank(uint rankProgress)
        {
            return source.IsLegendaryRank(rankProgress);
        }

        public IRank CalculateRank(uint? legendRank, uint? rankProgress)
        {
            return source.CalculateRank(legendRank, rankProgress);
        }

        void IAsyncData.Request()
        {
            source.Request();
        }

        public ulong Version
        {
            get
            {
                return source.Version;
            }
        }
    }
}
