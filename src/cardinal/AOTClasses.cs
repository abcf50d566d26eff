/*
 * Declares private static fields that each hold an instance of a closed generic type built from
 * game enums, IDs and a local dictionary type, so the static initializer creates each of these
 * combinations concretely.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;
using JsonFx.Json;
using solnerex.core;
using solnerex.core.events;
using hydra.messages;
using hydra.enums;

using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace cardinal
{
	public static class AOTClasses
	{
        static Dictionary<solnerex.core.match.SolitaireID, int> _SolitaireGameLossMapTrickery = new Dictionary<solnerex.core.match.SolitaireID, int>( );
        static Dictionary<Keywords, int> _HydraKeywordList = new Dictionary<Keywords, int>( );

        static IntDictionary<long> _IntDictionaryLongTrickery = new IntDictionary<long>( );

        static Dictionary<TextLocalization.Locale, string> _DictionaryTextLocalizationLocaleStringTrickery = new Dictionary<TextLocalization.Locale, string>();
        /// <summary>
        /// The tuple type has no parameterless constructor, unlike the empty collections above, so
        /// both of its items must be supplied when it is created.
        /// </summary>
        static Tuple<solnerex.core.match.EntityID, solnerex.core.match.selection.messages.TargetPreference> _TwoTupleEntityIDTargetPreferenceTrickery = new Tuple<solnerex.core.match.EntityID, solnerex.core.match.selection.messages.TargetPreference>(new solnerex.core.match.EntityID(System.Guid.Empty), solnerex.core.match.selection.messages.TargetPreference.Unconstrained);
    }
}
