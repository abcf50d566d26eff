/*
 * Holds the legal documents to sign, the agreement checkboxes and the selected document. It marks
 * itself dirty on every real change so subscribed views refresh. The list is fixed at
 * construction. The selection starts at the first document, or at none for an empty list, and
 * Reset returns everything to that starting state.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using cardinal.login.messages.incoming;
using solnerex.core.data.composition;
using System.Linq;

namespace cardinal.src.login.legaldocs
{
    public class LegalDocsData : VersionedDataComponent
    {
        public readonly ReadOnlyCollection<RequiredLegalDocument> List;
        bool docsReadChecked;
        bool eighteenPlusChecked;
        public readonly bool ShowEighteenPlusToggle;
        int? selectedIndex;

        public LegalDocsData(IEnumerable<RequiredLegalDocument> docs)
        {
            // Copies the input into a new list, so later changes to the source sequence do not
            // reach this data.
            List = new ReadOnlyCollection<RequiredLegalDocument>(new System.Collections.Generic.List<RequiredLegalDocument>(docs));

            if (List.Count > 0)
            {
                selectedIndex = 0;
            }

            ShowEighteenPlusToggle = List.Any(item => String.Equals(item.docType, RequiredLegalDocument.BETA, StringComparison.OrdinalIgnoreCase));
        }

        public RequiredLegalDocument Selected { get { return selectedIndex.HasValue ? List[selectedIndex.Value] : null; } }

        public bool RequiredTogglesChecked
        {
            get
            {
                // With the age toggle shown, read checked and age unchecked gives false, and
                // checking age as well gives true. Without the age toggle, the read checkbox alone
                // decides.
                return 
                    //ShowEighteenPlusToggle implies that the door is a Beta doc, by our code rules
                    (ShowEighteenPlusToggle && !EighteenPlusChecked) == false 
                    && DocsReadChecked;
            }
        }

        public bool DocsReadChecked
        {
            get
            {
                return docsReadChecked;
            }
            set
            {
                // Assigning the current value is ignored, so repeated writes from bound toggles
                // cause no extra refresh.
                if (docsReadChecked != value)
                {
                    docsReadChecked = value;
                    markDirty();
                }
            }
        }

        public bool EighteenPlusChecked
        {
            get { return eighteenPlusChecked; }
            set
            {
                if (eighteenPlusChecked != value)
                {
                    eighteenPlusChecked = value;
                    markDirty();
                }
            }
        }

        public void Reset()
        {
            DocsReadChecked = false;
            EighteenPlusChecked = false;
            if(List.Count == 0)
            {
                SelectedIndex = null;
            }
            else
            {
                SelectedIndex = 0;
            }
        }

        public int? SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (selectedIndex != value)
                {
                    if (value != null)
                    {
                        // Null clears the selection; any other value must lie in 0 to Count minus
                        // 1. With three documents, setting 3 throws IndexOutOfRangeException and
                        // leaves the selection unchanged.
                        if (value.Value < 0 || value.Value >= List.Count)
                        {
                            throw new IndexOutOfRangeException();
                        }
                    }

                    selectedIndex = value;
                    markDirty();
                }
            }
        }
    }
}
