/*
 * Enables its Selectable only when every tracked validated component reports Valid. When the data
 * source changes, it rebuilds the tracked list from the named validation groups, or from every
 * IValidatedData component if no group name is set. Each update then re-evaluates interactability
 * from that list.
 */
using System.Collections.Generic;
using System.Linq;
using solnerex.core.data.composition;
using UnityEngine;
using UnityEngine.UI;

namespace cardinal.src.account.creation
{
    [RequireComponent(typeof(Selectable))]
    public class ACSubmitButton : Subscriber
    {
        [SerializeField]
        private string validationGroupName;
        
        private readonly List<IValidatedData> validatedData = new List<IValidatedData>();
        
        protected override void dataChanged()
        {
            base.dataChanged();
            validatedData.Clear();
            // The list is rebuilt from the current data source on every change.
            if (null == data)
            {
                validatedData.Clear();
            }
            else if (!string.IsNullOrEmpty(validationGroupName))
            {
                // Several groups can share the name; components from each match are added, so one
                // component may appear twice.
                var groups = data.GetMany<FormValidationGroup>();
                foreach (var group in groups)
                {
                    if (group.groupName.Equals(validationGroupName))
                    {
                        validatedData.AddRange(group.validatedComponents);
                    }
                }
            }
            else
            {
                // With no group name set, every component in the data source that implements
                // IValidatedData is tracked.
                validatedData.AddRange(this.data.Where(component => component is IValidatedData).Select(component => (IValidatedData) component));
            }
        }

        private Selectable button;

        public Selectable Button
        {
            get { return button; }
        }
        
        void Awake()
        {
            // Throws if no Selectable is present, so update can use button without a null check.
            GameObjectUtil.GetComponentOrThrow(this, out button);   
        }
        
        protected override void update()
        {
            base.update();
            // An empty list disables the button, because TrueForAll on an empty list would return
            // true and enable it.
            button.interactable = (validatedData.Count > 0) ? validatedData.TrueForAll(isValid) : false;
        }

        private static bool isValid(IValidatedData data)
        {
            return data.Valid;
        }
    }
}
