/*
 * Combines child composition filters into one filter that applies And or Or logic, and starts
 * disabled.
 */
using solnerex.core.data.composition;

namespace cardinal.filters
{
    public class MultiFilter : IDataCompositionFilter
    {
        private readonly MultiFilterType type;
        private readonly IDataCompositionFilter[] filters;

        public MultiFilter (IDataCompositionFilter[] filters, MultiFilterType type)
        {
            this.filters = filters;
            this.type = type;
            FilterEnabled = false;
        }

        public bool FilterEnabled { get; set; }

        public bool FilterComposition (IDataComposition composition)
        {
            var result = true;

            if (FilterEnabled) 
            {
                foreach (var item in filters) 
                {
                    if (item.FilterEnabled) 
                    {
                        result = item.FilterComposition (composition);
                        // && binds before ||, so Or stops at the first pass and And at the first
                        // fail, and the result is that of the last enabled child checked: Or over
                        // false, true, false gives true after two checks. With this filter off or
                        // no child enabled, it returns true, even for Or.
                        if (result && type == MultiFilterType.Or || !result && type == MultiFilterType.And) 
                        {
                            break;
                        }
                    }
                }
            }

            return result;
        }
    }
}
