/*
 * Builds and keeps a sorted list of hanger models for one card, drawn from the components of a
 * DataComposition: its keywords, statuses, suppress effects, card type, extra hangers, shout
 * hangers, referenced archetypes and the stacked children of its entity. Nothing is rebuilt when a
 * source changes. Instead, each read of Version or Hangers calls updateHangers, which compares
 * every source's current version with the last one stored here. On any difference it marks the
 * model dirty and calls repopulateHangerList, which merges the sources into sets, filters them
 * through the static allow and block lists, turns tokens into cached hanger models and sorts the
 * result with HangerSort.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using cardinal.data;
using cardinal.match.data.entityStacking;
using cardinal.match.data;
using cardinal.match.moz;
using cardinal.src.data;
using cardinal.src.match.moz;
using solnerex.core.archetypes;
using solnerex.core.attributes;
using solnerex.core.data;
using solnerex.core.data.composition;
using solnerex.core.ids;
using solnerex.core.match;
using hydra.attributes;
using hydra.enums;

/// <summary>
/// The HangerListData holds data for showing Card hangers
/// </summary>
public class HangerListData : VersionedModel
{
    /// <summary>
    /// Sources looked up from Data by its setter. Each may be null when the composition lacks that
    /// component, and each use in this class checks for null first.
    /// </summary>
    private HydraStatusData statusData;
    private HydraKeywordData keywordData;
    private HydraSuppressEffectData suppressEffectsData;
    private HydraCardTypeData cardTypeData;
    private HydraAdditionalHangersData additionalHangersData;
    private IAttribute<ArchetypeID[]> referencedArchsAttribute;
    private ShoutCardData shoutData;
    private DataComposition _Data;

    /// <summary>
    /// The last version seen for each source, with 0 meaning nothing seen or no source. A mismatch
    /// between one of these and the source's current Version is what triggers a rebuild.
    /// </summary>
    private ulong keywordsVersion;
    private ulong shoutVersion;
    private ulong statusVersion;
    private ulong referencedArchsVersion;
    private ulong suppressEffectsVersion;
    private ulong cardTypeVersion;
    private ulong additionalHangersVersion;

    /// <summary>
    /// Keywords that never become hangers, whichever source supplies them, including attachments.
    /// </summary>
    private static readonly HashSet<Keywords> blacklistKeywords = new HashSet<Keywords>(KeywordComparer.Default)
    {
        Keywords.VFX,
        Keywords.Ongoing,
    };

    /// <summary>
    /// Only these statuses become hangers; every other status gathered during a rebuild is dropped.
    /// </summary>
    private static readonly HashSet<Statuses> whitelistStatuses = new HashSet<Statuses>(StatusesComparer.Default)
    {
        Statuses.Cover,
        Statuses.Shackle,
    };

    /// <summary>
    /// Only these suppress effects become hangers, each in either an applied or a descriptive form.
    /// </summary>
    private static readonly HashSet<SuppressEffects> whitelistSuppressEffects = new HashSet<SuppressEffects>(SuppressEffectsComparer.Default)
    {
        SuppressEffects.CantBeShackled,
        SuppressEffects.CantBeSilenced,
        SuppressEffects.Silence,
    };

    /// <summary>
    /// One comparer instance is shared by every HangerListData; it holds no per-list state.
    /// </summary>
    private static IComparer<IMozHangerModel> hangerSort = new HangerSort();
    /// <summary>
    /// Orders hangers by kind first: attachments, then buff/debuff effects, referenced cards and
    /// shout hangers, and last the token-based and text hangers. Within a kind, titles are compared
    /// and a kind-specific key breaks ties.
    /// </summary>
    private class HangerSort : IComparer<IMozHangerModel>
    {
        /// <summary>
        /// Display rank for tokens: a token's index in this list is its sort position, so earlier
        /// entries show first. The static constructor builds it once and it is never changed
        /// afterwards.
        /// </summary>
        private static ReadOnlyCollection<Enum> tokenOrder;
        public HangerSort()
        {
        }

        static HangerSort()
        {
            List<Enum> tokenList = new List<Enum>();
            //order list for Sticky Hangers
            //Keywords
            tokenList.Add(Keywords.Safestrike); //Safestrike
            tokenList.Add(Keywords.Rout); //Rout
            tokenList.Add(Keywords.Regenerate); //Regenerate
            tokenList.Add(Keywords.Drain); //Drain
            tokenList.Add(Keywords.Activate); //Activate
            tokenList.Add(Keywords.Lethal); //Lethal
            tokenList.Add(Keywords.Charge); //Charge
            tokenList.Add(Keywords.LastGasp); //Last Gasp
            //Statuses
            tokenList.Add(Statuses.Shackle); //Shackle
            //Keywords
            tokenList.Add(Keywords.Trap); //Trap
            tokenList.Add(Keywords.Ward); //Ward
            tokenList.Add(Keywords.Breakthrough); //Breakthrough
            tokenList.Add(Keywords.Prophecy); //Prophecy
            tokenList.Add(Keywords.Guard); //Guard
            tokenList.Add(Keywords.Summon); //Summon
            //Statuses
            tokenList.Add(Statuses.Cover); //Cover
            //Super Types
            tokenList.Add(Supertypes.Unique); //Unique

            tokenOrder = tokenList.AsReadOnly();
        }

        /// <summary>
        /// Returns a negative, zero or positive value as List.Sort expects. The order of the
        /// if/else branches below fixes the rank of the hanger kinds.
        /// </summary>
        public int Compare(IMozHangerModel x, IMozHangerModel y)
        {
            int order = 0;
            AttachmentHangerModel attachmentX = x as AttachmentHangerModel;
            AttachmentHangerModel attachmentY = y as AttachmentHangerModel;
            BuffDebuffEffectHangerModel buffX = x as BuffDebuffEffectHangerModel;
            BuffDebuffEffectHangerModel buffY = y as BuffDebuffEffectHangerModel;
            ReferencedCardHangerModel refX = x as ReferencedCardHangerModel;
            ReferencedCardHangerModel refY = y as ReferencedCardHangerModel;
            ShoutCardData.ShoutHanger shoutX = x as ShoutCardData.ShoutHanger;
            ShoutCardData.ShoutHanger shoutY = y as ShoutCardData.ShoutHanger;

            // A pair takes the first branch that either member matches. When only one member is of
            // that kind, the other arrives as null and compareHangers puts the matching one first.
            // Example: an attachment against a keyword hanger takes this branch with y null,
            // compareHangers returns -1, and the attachment sorts earlier.
            if (attachmentX != null || attachmentY != null)
            {
                order = compareAttachments(attachmentX, attachmentY);
            }
            else if (buffX != null || buffY != null)
            {
                order = compareBuffs(buffX, buffY);
            }
            else if (refX != null || refY != null)
            {
                order = compareReferencedCards(refX, refY);
            }
            else if (shoutY != null || shoutX != null)
            {
                order = compareShouts(shoutX, shoutY);
            }
            else
            {
                order = compareTokens(x, y);
            }

            return order;
        }

        /// <summary>
        /// Shout hangers with equal titles are ordered by Level. At least one argument is non-null
        /// here, and a single null already gives a non-zero order, so Level is only read when both
        /// are present.
        /// </summary>
        private static int compareShouts(ShoutCardData.ShoutHanger x, ShoutCardData.ShoutHanger y)
        {
            int order = compareHangers(x, y);
            if (order == 0)
            {
                return x.Level.CompareTo(y.Level);
            }
            return order;
        }

        /// <summary>
        /// Equal titles fall back to EntityID, so two buff stacks with the same title still get a
        /// fixed order.
        /// </summary>
        private static int compareBuffs(BuffDebuffEffectHangerModel x, BuffDebuffEffectHangerModel y)
        {
            int order = compareHangers(x, y);
            if (order == 0)
            {
                order = x.EntityID.CompareTo(y.EntityID);
            }
            return order;
        }

        /// <summary>
        /// Equal titles fall back to the ID of the attached entity.
        /// </summary>
        private static int compareAttachments(AttachmentHangerModel x, AttachmentHangerModel y)
        {
            int order = compareHangers(x, y);
            if (order == 0)
            {
                order = x.Entity.EntityID.CompareTo(y.Entity.EntityID);
            }
            return order;
        }

        /// <summary>
        /// Equal titles fall back to the archetype id.
        /// </summary>
        private static int compareReferencedCards(ReferencedCardHangerModel x, ReferencedCardHangerModel y)
        {
            int order = compareHangers(x, y);
            if (order == 0)
            {
                order = x.ArchID.CompareTo(y.ArchID);
            }
            return order;
        }

        /// <summary>
        /// A non-null model sorts before null, and two nulls compare equal. Two models compare by
        /// Title using string.CompareTo, which is culture-sensitive.
        /// </summary>
        private static int compareHangers(IMozHangerModel x, IMozHangerModel y)
        {
            int order = 0;
            if (x != null)
            {
                if (y != null)
                {
                    order = x.Title.CompareTo(y.Title);
                }
                else
                {
                    order = -1;
                }
            }
            else
            {
                if (y != null)
                {
                    order = 1;
                }
            }

            return order;
        }

        /// <summary>
        /// Takes the enum value from keyword, status and suppress-effect hangers. Any other model
        /// type, and null, yields null.
        /// </summary>
        private static Enum getToken(IMozHangerModel hanger)
        {
            Enum token = null;
            KeywordHangerModel keywordHanger = hanger as KeywordHangerModel;
            if (keywordHanger != null)
            {
                token = keywordHanger.Keyword;
            }
            else
            {
                StatusHangerModel statusHanger = hanger as StatusHangerModel;
                if (statusHanger != null)
                {
                    token = statusHanger.Status;
                }
                else
                {
                    SuppressEffectHangerModel suppressEffectHanger = hanger as SuppressEffectHangerModel;
                    if (suppressEffectHanger != null)
                    {
                        token = suppressEffectHanger.SuppressEffect;
                    }
                }
            }
            return token;
        }

        /// <summary>
        /// Ranks each hanger by its token's position in tokenOrder. A hanger with no token gets
        /// int.MaxValue and sorts last. A token missing from tokenOrder gets -1 from IndexOf, so it
        /// sorts before every listed token. Example: Charge (index 6) sorts before Ward (index 10),
        /// and any suppress effect (-1) sorts before both.
        /// </summary>
        private static int compareTokens(IMozHangerModel x, IMozHangerModel y)
        {
            int order = 0;

            Enum tokenX = getToken(x);
            Enum tokenY = getToken(y);
            int index2X;
            int index2Y;

            if(tokenX != null)
            {
                index2X = tokenOrder.IndexOf(tokenX);
            }
            else
            {
                index2X = int.MaxValue;
            }

            if (tokenY != null)
            {
                index2Y = tokenOrder.IndexOf(tokenY);
            }
            else
            {
                index2Y = int.MaxValue;
            }
            order = index2X.CompareTo(index2Y);

            // Two unlisted tokens on hangers of the same type fall back to the enum's underlying
            // value. Two hangers with no token, or unlisted tokens on different hanger types, stay
            // equal, and because List.Sort is not stable their relative order is not fixed.
            if (order == 0 && index2X == -1 && x.GetType() == y.GetType())
            {
                order = tokenX.CompareTo(tokenY);
                if (order == 0)
                {
                    order = x.GetType().Name.CompareTo(y.GetType().Name);
                }
            }

            return order;
        }
    }

    /// <summary>
    /// This is the list of hangers and their data that will be displayed
    /// </summary>
    private readonly List<IMozHangerModel> hangers;
    /// <summary>
    /// This is the read only version of the list of hangers, this WILL update automatically
    /// </summary>
    private readonly ReadOnlyCollection<IMozHangerModel> _Hangers;

    /// <summary>
    /// Cache of unique HangerModels so that there are not a bunch of instantances floating around
    /// </summary>
    private readonly Dictionary<Keywords, IMozHangerModel> keywordHangers = new Dictionary<Keywords, IMozHangerModel>(KeywordComparer.Default);
    /// <summary>
    /// Cache of unique HangerModels so that there are not a bunch of instantances floating around
    /// </summary>
    private readonly Dictionary<Statuses, IMozHangerModel> statusHangers = new Dictionary<Statuses, IMozHangerModel>(StatusesComparer.Default);
    /// <summary>
    /// Cache of unique HangerModels so that there are not a bunch of instantances floating around
    /// </summary>
    private readonly Dictionary<SuppressEffects, IMozHangerModel> appliedSuppressEffectsHangers = new Dictionary<SuppressEffects, IMozHangerModel>(SuppressEffectsComparer.Default);
    /// <summary>
    /// Cache of unique HangerModels so that there are not a bunch of instantances floating around
    /// </summary>
    private readonly Dictionary<SuppressEffects, IMozHangerModel> descriptiveSuppressEffectsHangers = new Dictionary<SuppressEffects, IMozHangerModel>(SuppressEffectsComparer.Default);
    /// <summary>
    /// Cache of unique HangerModels so that there are not a bunch of instantances floating around
    /// </summary>
    private readonly Dictionary<ArchetypeID, IMozHangerModel> referencedCardHangers = new Dictionary<ArchetypeID, IMozHangerModel>();

    /// <summary>
    /// Working sets that are cleared and refilled on each rebuild. They merge the card's own data
    /// with its attachments' data and drop duplicates before hangers are made.
    /// </summary>
    private readonly HashSet<Keywords> keywords = new HashSet<Keywords>(KeywordComparer.Default);
    private readonly HashSet<Statuses> statuses = new HashSet<Statuses>(StatusesComparer.Default);
    private readonly HashSet<SuppressEffects> suppressEffects = new HashSet<SuppressEffects>(SuppressEffectsComparer.Default);
    private readonly HashSet<string> additionalStrings = new HashSet<string>();
    private readonly HashSet<ArchetypeID> referencedArchetypes = new HashSet<ArchetypeID>();

    /// <summary>
    /// Create a new, data free, HangerListData
    /// <para/>You should use this to create a HangerListData then set Data later with data for the hangers
    /// </summary>
    public HangerListData()
    {
        // The read-only view wraps this same list. The list is only ever cleared and refilled,
        // never replaced, so a Hangers reference held by a caller reflects each rebuild.
        this.hangers = new List<IMozHangerModel>();
        this._Hangers = new ReadOnlyCollection<IMozHangerModel>(this.hangers);
    }

    /// <summary>
    /// Gets the version number of this model.
    /// </summary>
    /// <value>The version.</value>
    public override ulong Version
    {
        get
        {
            // Runs the source checks first, so a rebuild caused by a source change, along with its
            // markDirty call, happens before the base version is returned.
            this.updateHangers();
            return base.Version;
        }
    }

    /// <summary>
    /// The data this model is filled with
    /// </summary>
    public DataComposition Data
    {
        get
        {
            return this._Data;
        }
        set
        {
            // Assigning the same instance again does nothing. Assigning null while a composition
            // is set throws. On a fresh instance, null equals the current null and is ignored.
            if (this._Data != value)
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                _Data = value;
                // Zeroed versions make each non-null source with a non-zero Version look changed
                // on the next read, which forces a rebuild from the new composition.
                this.keywordsVersion = 0;
                this.statusVersion = 0;
                this.attachmentsVersion = 0;
                this.suppressEffectsVersion = 0;
                this.additionalHangersVersion = 0;
                this.cardTypeVersion = 0;
                // Each source is looked up afresh from the new composition. The update and rebuild
                // methods treat a null result as an absent source.
                value.TryGetOne(out keywordData);
                value.TryGetOne(out statusData);
                value.TryGetOne(out suppressEffectsData);
                value.TryGetOne(out cardTypeData);
                value.TryGetOne(out additionalHangersData);
                value.TryGetOne(out shoutData);
                entity = null;
                // Attachment stacks exist only when there is an entity; repopulateHangerList
                // relies on this when it walks attachmentStacks.
                if(value.TryGetOne(out entity))
                {
                    attachmentStacks = new EntityStacks(entity, new AttachmentHangerGrouper());
                }
                else
                {
                    attachmentStacks = null;
                }
                referencedArchsAttribute = value.GetOne<AttributeDataComponent>()
                    .GetAttribute(HydraAttributes.HydraReferencedArchs);

                this.markDirty();
            }
        }
    }

    /// <summary>
    /// Gets the Read-Only list of Hanger Models, this data will update automatically
    /// </summary>
    public ReadOnlyCollection<IMozHangerModel> Hangers
    {
        get
        {
            // Reading the list runs the same version check as Version, so the collection returned
            // is current as of this call.
            this.updateHangers();
            return this._Hangers;
        }
    }

    /// <summary>
    /// Text hangers are not cached; every rebuild makes new instances.
    /// </summary>
    private IMozHangerModel getHanger(string value)
    {
        return new StringHangerModel(value);
    }
    
    /// <summary>
    /// Returns the same KeywordHangerModel instance for a keyword across rebuilds, creating it on
    /// the first request.
    /// </summary>
    private IMozHangerModel getHanger(Keywords value)
    {
        IMozHangerModel model;
        if (!this.keywordHangers.TryGetValue(value, out model))
        {
            // Hanger wasn't cached, make a new one
            model = new KeywordHangerModel(value);
            this.keywordHangers.Add(value, model);
        }

        return model;
    }

    /// <summary>
    /// Returns true only when keywordData exists and its version differs from the stored one, and
    /// stores the new version. A missing source resets the stored version to 0 and reports no
    /// change. The status, shout, referenced-archetype, suppress-effect, card-type and extra-hanger
    /// checks follow the same pattern.
    /// </summary>
    private bool updateKeywords()
    {
        bool didUpdate = false;
        if (this.keywordData == null)
        {
            this.keywordsVersion = 0;
        }
        else
        {
            if (this.keywordsVersion != keywordData.Version)
            {
                this.keywordsVersion = keywordData.Version;
                didUpdate = true;
            }
        }
        return didUpdate;
    }

    private bool updateShouts()
    {
        bool didUpdate = false;
        if (this.shoutData == null)
        {
            this.shoutVersion = 0;
        }
        else
        {
            if (this.shoutVersion != shoutData.Version)
            {
                this.shoutVersion = shoutData.Version;
                didUpdate = true;
            }
        }
        return didUpdate;
    }

    private bool updateStatuses()
    {
        bool didUpdate = false;
        if (this.statusData == null)
        {
            this.statusVersion = 0;
        }
        else
        {
            if (this.statusVersion != statusData.Version)
            {
                this.statusVersion = statusData.Version;
                didUpdate = true;
            }
        }
        return didUpdate;
    }

    private bool updateReferencedArchs()
    {
        bool didUpdate = false;
        if (this.referencedArchsAttribute == null)
        {
            this.referencedArchsVersion = 0;
        }
        else
        {
            if (this.referencedArchsVersion != referencedArchsAttribute.Version)
            {
                this.referencedArchsVersion = referencedArchsAttribute.Version;
                didUpdate = true;
            }
        }
        return didUpdate;
    }

    private IMozHangerModel getHanger(Statuses value)
    {
        IMozHangerModel model;
        if (!this.statusHangers.TryGetValue(value, out model))
        {
            // Hanger wasn't cached, make a new one
            model = new StatusHangerModel(value);
            this.statusHangers.Add(value, model);
        }

        return model;
    }

    /// <summary>
    /// The applied and descriptive forms of one effect are cached in separate dictionaries, so they
    /// are always distinct instances.
    /// </summary>
    private IMozHangerModel getHanger(SuppressEffects value, bool applied)
    {
        IMozHangerModel model;
        Dictionary<SuppressEffects, IMozHangerModel> cache = applied ? this.appliedSuppressEffectsHangers : this.descriptiveSuppressEffectsHangers;
        if (!cache.TryGetValue(value, out model))
        {
            // Hanger wasn't cached, make a new one
            model = new SuppressEffectHangerModel(value, applied);
            cache.Add(value, model);
        }

        return model;
    }

    private bool updateSuppressEffects()
    {
        bool didUpdate = false;
        if (this.suppressEffectsData == null)
        {
            this.suppressEffectsVersion = 0;
        }
        else
        {
            if (this.suppressEffectsVersion != suppressEffectsData.Version)
            {
                this.suppressEffectsVersion = suppressEffectsData.Version;
                didUpdate = true;
            }
        }
        return didUpdate;
    }

    private bool updateCardType()
    {
        bool didUpdate = false;
        if (this.cardTypeData == null)
        {
            this.cardTypeVersion = 0;
        }
        else
        {
            if (this.cardTypeVersion != cardTypeData.Version)
            {
                this.cardTypeVersion = cardTypeData.Version;
                didUpdate = true;
            }
        }
        return didUpdate;
    }

    private bool updateAdditionalHangers()
    {
        bool didUpdate = false;
        if (this.additionalHangersData == null)
        {
            this.additionalHangersVersion = 0;
        }
        else
        {
            if (this.additionalHangersVersion != additionalHangersData.Version)
            {
                this.additionalHangersVersion = additionalHangersData.Version;
                didUpdate = true;
            }
        }
        return didUpdate;
    }

    /// <summary>
    /// Buff hangers are made new on every rebuild and carry the stack count.
    /// </summary>
    private IMozHangerModel getHanger(BuffDebuffEffectData value, int count)
    {
        IMozHangerModel model = new cardinal.src.match.moz.BuffDebuffEffectHangerModel(value.Composition, count);
        return model;
    }

    /// <summary>
    /// Set by the Data setter. attachmentStacks groups this entity's children, and
    /// attachmentsVersion stores the version of its Children collection.
    /// </summary>
    private EntityComponent entity;
    private EntityStacks attachmentStacks;
    private ulong attachmentsVersion;

    /// <summary>
    /// Reports a change when the Children collection's own Version moves, or otherwise when the
    /// summed versions of the children move.
    /// </summary>
    private bool updateAttachments()
    {
        bool updateHangers = false;

        if(this.entity == null)
        {
            this.attachmentsVersion = 0;
        }
        else
        {
            if (this.attachmentsVersion != this.entity.Children.Version)
            {
                this.attachmentsVersion = this.entity.Children.Version;

                // Zeroing the cached sum before recomputing it rebases the sum on the current
                // children, so later calls compare against them.
                this.cachedRecursiveVersion = 0; //force update
                this.updateRecursiveHangers();

                updateHangers = true;
            }
            else //only update
            {
                // With an unchanged collection, only a change in some child's version can trigger
                // a rebuild.
                updateHangers = this.updateRecursiveHangers();
            }
        }

        return updateHangers;
    }

    private ulong cachedRecursiveVersion;
    /// <summary>
    /// Folds every child's version into one sum to detect a change in any child. Example: children
    /// at versions 3 and 5 sum to 8. If the first moves to 4, the sum is 9, which differs from the
    /// cached 8, so the method returns true. With unchecked arithmetic the sum wraps on ulong
    /// overflow.
    /// </summary>
    private bool updateRecursiveHangers()
    {
        bool notFullyUpdated = false;
        ulong newRecursiveVersion = 0ul;

        foreach (EntityComponent child in this.entity.Children)
        {
            newRecursiveVersion += child.Version;
        }

        if (cachedRecursiveVersion != newRecursiveVersion)
        {
            this.cachedRecursiveVersion = newRecursiveVersion;

            notFullyUpdated = true;
        }
        else
        {
            notFullyUpdated = false;
        }

        return notFullyUpdated;
    }

    /// <summary>
    /// Referenced card hangers are cached per archetype id. An id found in neither the cache nor
    /// the archetype table leaves model at null, and that null is returned.
    /// </summary>
    private IMozHangerModel getHanger(ArchetypeID value)
    {
        IMozHangerModel model;
        ArchetypeComponent archComponent;
        if (!this.referencedCardHangers.TryGetValue(value, out model)
            && this.archetypes.All.TryGetValue(value, out archComponent))
        {
            // Hanger wasn't cached, make a new one
            model = new ReferencedCardHangerModel(archComponent);
            this.referencedCardHangers.Add(value, model);
        }

        return model;
    }

    private void updateHangers()
    {
        // The checks are joined with ||, so evaluation stops at the first source that reports a
        // change and later sources keep their old stored versions. repopulateHangerList then
        // re-stores the versions of every source.
        bool updateHangers = this.updateKeywords() || this.updateStatuses() || this.updateAttachments()
            || this.updateSuppressEffects() || this.updateCardType() || this.updateAdditionalHangers() || this.updateReferencedArchs() || this.updateShouts();

        if (updateHangers)
        {
            this.markDirty();
            this.repopulateHangerList();
        }
    }

    private Archetypes _archetypes;
    /// <summary>
    /// Looked up with Archetypes.Find on first use and kept for the lifetime of the object.
    /// </summary>
    private Archetypes archetypes
    {
        get
        {
            if(_archetypes == null)
            {
                _archetypes = Archetypes.Find();
            }
            return _archetypes;
        }
    }

    /// <summary>
    /// Rebuilds from scratch. The order in which hangers are added does not decide display order,
    /// because the list is sorted at the end. The keyword and suppress-effect sets must be filled,
    /// including from attachments, before their loops turn them into hangers.
    /// </summary>
    private void repopulateHangerList()
    {
        this.hangers.Clear();

        // The Unique supertype hanger is added only when the data has no entity.
        if (this.cardTypeData != null
            && this.entity == null
            && this.cardTypeData.Supertypes.Contains(Supertypes.Unique))
        {
            this.hangers.Add(new SuperTypeHangerModel(Supertypes.Unique));
        }

        this.statuses.Clear();
        if (this.statusData != null)
        {
            this.statuses.UnionWith(this.statusData);
        }

        if (this.additionalHangersData != null)
        {
            this.statuses.UnionWith(this.additionalHangersData.Statuses);
        }

        // Statuses from the card's own data and its extra hangers pass through the whitelist here.
        foreach (Statuses token in this.statuses)
        {
            if (whitelistStatuses.Contains(token))
            {
                this.hangers.Add(this.getHanger(token));
            }
        }

        this.suppressEffects.Clear();
        // Records whether the card has its own suppress-effect data. An effect later counts as
        // applied only if that data contains it, so an effect that comes only from extra hangers
        // or attachments is shown as descriptive. Example: Silence in suppressEffectsData gets the
        // applied model, while CantBeShackled from an attachment alone gets the descriptive one.
        bool appliedSuppressEffects = this.suppressEffectsData != null;
        if (appliedSuppressEffects)
        {
            suppressEffects.UnionWith(this.suppressEffectsData);
        }

        if (this.additionalHangersData != null)
        {
            suppressEffects.UnionWith(this.additionalHangersData.SuppressEffects);
        }

        this.keywords.Clear();
        if (this.keywordData != null)
        {
            this.keywords.UnionWith(this.keywordData);
        }

        if (this.additionalHangersData != null)
        {
            this.keywords.UnionWith(this.additionalHangersData.Keywords);
        }

        this.additionalStrings.Clear();
        if (this.additionalHangersData != null)
        {
            this.additionalStrings.UnionWith(this.additionalHangersData.AdditionalStrings);
        }

        this.referencedArchetypes.Clear();
        // The attribute's array may be null, which is treated as no references.
        if (this.referencedArchsAttribute != null && this.referencedArchsAttribute.Value != null)
        {
            this.referencedArchetypes.UnionWith(this.referencedArchsAttribute.Value);
        }

        // attachmentStacks is non-null here because the Data setter builds it whenever entity is
        // set.
        if (this.entity != null && this.entity.Children.Count > 0)
        {
            foreach (EntityStack stack in this.attachmentStacks.Stacks)
            {
                EntityComponent attachMent = stack.Entity;
                // These locals shadow the fields with the same names: they describe the
                // attachment, while the fields still hold the card's own data.
                HydraCardTypeData cardTypeData = attachMent.GetOne<HydraCardTypeData>();
                // An enchant-unit attachment gets its own hanger, and its keywords, suppress
                // effects, statuses, references and extra text are also merged into the card's
                // sets.
                if (cardTypeData.CardType.HasValue && cardTypeData.CardType.Value == CardTypes.EnchantUnit)
                {
                    // Hanger displayed on card face
                    this.hangers.Add(new AttachmentHangerModel(attachMent, stack.Count));

                    HydraKeywordData keywordData = attachMent.GetOne<HydraKeywordData>();
                    HydraAdditionalHangersData additionalHangersData = attachMent.GetOne<HydraAdditionalHangersData>();
                    HydraSuppressEffectData suppressEffectdata = attachMent.GetOne<HydraSuppressEffectData>();
                    HydraStatusData statusData = attachMent.GetOne<HydraStatusData>();
                    IEnumerable<ArchetypeID> referencedArchsData = attachMent.GetAttribute<ArchetypeID[]>(HydraAttributes.HydraReferencedArchs).Value;
                    if (referencedArchsData == null)
                        referencedArchsData = Enumerable.Empty<ArchetypeID>();
                    
                    this.keywords.UnionWith(keywordData);
                    this.keywords.UnionWith(additionalHangersData.Keywords);
                    this.suppressEffects.UnionWith(suppressEffectdata);
                    this.suppressEffects.UnionWith(additionalHangersData.SuppressEffects);
                    this.statuses.UnionWith(statusData);
                    this.statuses.UnionWith(additionalHangersData.Statuses);
                    this.referencedArchetypes.UnionWith(referencedArchsData);
                    this.additionalStrings.UnionWith(additionalHangersData.AdditionalStrings);
                }
                else
                {
                    // Other attachments produce a hanger only when they carry
                    // BuffDebuffEffectData; the stack count shows how many grouped children that
                    // hanger stands for.
                    BuffDebuffEffectData buffInfo;
                    if(attachMent.TryGetOne(out buffInfo))
                    {
                        this.hangers.Add(this.getHanger(buffInfo, stack.Count));
                    }
                }
            }
        }

        // Runs after the attachment loop, so keywords granted by enchant attachments also become
        // hangers, apart from blacklisted ones.
        foreach (Keywords token in this.keywords)
        {
            if (!blacklistKeywords.Contains(token))
            {
                this.hangers.Add(this.getHanger(token));
            }
        }

        // Shout hangers come prebuilt from ShoutCardData and bypass the allow and block lists.
        if (this.shoutData != null)
        {
            var hangerArray = this.shoutData.Hangers;
            if (hangerArray != null)
                this.hangers.AddRange(hangerArray);
        }

        foreach (SuppressEffects token in this.suppressEffects)
        {
            if (whitelistSuppressEffects.Contains(token))
            {
                bool applied = appliedSuppressEffects && this.suppressEffectsData.Contains(token);
                this.hangers.Add(this.getHanger(token, applied));
            }
        }

        // The method-group conversion picks the ArchetypeID overload of getHanger here, and the
        // string overload on the next line.
        this.hangers.AddRange(this.referencedArchetypes.Select(getHanger));
        this.hangers.AddRange(this.additionalStrings.Select(getHanger));

        // Sorting last means the order in which hangers were added never reaches the display.
        this.hangers.Sort(hangerSort);

        // Stores every source's current version, including sources whose checks the short-circuit
        // in updateHangers skipped, so the next read rebuilds only on a new change.
        this.additionalHangersVersion = this.additionalHangersData == null ? 0 : this.additionalHangersData.Version;
        this.attachmentsVersion = this.entity == null ? 0 : this.entity.Children.Version;
        this.cardTypeVersion = this.cardTypeData == null ? 0 : this.cardTypeData.Version;
        this.keywordsVersion = this.keywordData == null ? 0 : this.keywordData.Version;
        this.statusVersion = this.statusData == null ? 0 : this.statusData.Version;
        this.suppressEffectsVersion = this.suppressEffectsData == null ? 0 : this.suppressEffectsData.Version;
        this.referencedArchsVersion = this.referencedArchsAttribute == null ? 0 : this.referencedArchsAttribute.Version;
        this.shoutVersion = this.shoutData == null ? 0 : this.shoutData.Version;
    }
}
