/*
 * Holds one button model per MenuOptions value in the given collection, in enumeration order and
 * exposed read-only, along with the selected option, which is null when nothing is selected.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using solnerex.core.data.composition;
using solnerex.core.localization;
using UnityEngine.Assertions;

namespace cardinal.src.settings
{
    public class MenuOptionsData : DataComponent
    {
        public MenuOptions? Selected;
        public readonly ReadOnlyCollection<OptionsMenuButtonModel> Options;



        /// <summary>
        /// Each value goes through OptionsMenuButtonModel, which throws for an action it has no
        /// label for, so one unmapped option makes the whole construction fail.
        /// </summary>
        public MenuOptionsData(ICollection<MenuOptions> options)
        {
            var menuOptions = new List<OptionsMenuButtonModel>(options.Count);
            foreach (var option in options)
            {
                menuOptions.Add(new OptionsMenuButtonModel(option));
            }

            Options = menuOptions.AsReadOnly();

        }
    }
}
