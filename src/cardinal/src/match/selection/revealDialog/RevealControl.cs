using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using UnityEngine;
using solnerex.core;
using hydra.match;

namespace cardinal.src.match.selection.revealDialog
{
    /// <summary>
    /// A MonoBehaviour wrapper of a RevealModel. The control is a convenient
    /// way to pick up a RevealModel configured from the existing selection
    /// system.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "MonoBehaviour")]
    public class RevealControl : MonoBehaviour
    {
        private RevealModel model;

        /// <summary>
        /// An initialization indicator for clients to check.
        /// </summary>
        public bool Initialized { get; private set; }

        /// <summary>
        /// The underlying RevealModel. Throws InvalidOperationException if the
        /// control is not Initialized.
        /// </summary>
        public RevealModel Model
        {
            get
            {
                if (!this.Initialized)
                {
                    throw new InvalidOperationException("RevealControl not initialized!");
                }
                return this.model;
            }
        }

        /// <summary>
        /// Waits frame by frame for the match consumer to initialize, since the prompt and entities
        /// are read from its selection model.
        /// </summary>
        private IEnumerator Start()
        {
            HydraMatchMessageConsumer trueTimeline = Finder.FindOrThrow<HydraMatchMessageConsumer>();

            while (!trueTimeline.Initialized)
            {
                yield return null;
            }

            HydraSelectionControl selection = Finder.FindOrThrow<HydraSelectionControl>();
            HydraEntities entities = trueTimeline.SelectionModel.Entities;

            this.model = new RevealModel(selection.Indicators, trueTimeline.SelectionModel.Prompt, entities, selection.Buttons);
            // Set last, so clients polling Initialized never see it true with a null model.
            this.Initialized = true;
        }
    }
}
