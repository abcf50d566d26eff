/*
 * Switchable predicate over data compositions, plus an And or Or choice for filters used together.
 */
using solnerex.core.data.composition;

namespace cardinal.filters {
    public interface IDataCompositionFilter {
        bool FilterComposition(IDataComposition composition);
        bool FilterEnabled { get; set; }
    }

    public enum MultiFilterType {
        And,
        Or
    }
}
