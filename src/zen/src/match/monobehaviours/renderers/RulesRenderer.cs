/*
 * Shows the picture for one emperor rule slot: on each model change it looks up the rule at
 * RuleIndex, finds the matching serialized EmperorRule and shows its sprite, or hides the parent
 * object when the slot has no rule; ShowLargeRule opens the rules dialog.
 */
using System.Linq;
using System.Collections.Generic;
using solnerex.core;
using solnerex.core.commands;
using solnerex.core.match;
using UnityEngine;
using UnityEngine.UI;
using zen.enums;
using zen.match;
using zen.src.match.monobehaviours.renderers.dialogs;

namespace zen.src.match.monobehaviours.renderers
{
  public class RulesRenderer : Subscriber<ZenPlaymatData>
  {
    [System.Serializable]
    private class EmperorRule
    {
      public Rules rule;
      public Sprite Image;
    }

    private EmperorRule cachedEmperorRule;

    [SerializeField]
    private Image image = null;

    [SerializeField]
    private int RuleIndex = 0;

    [SerializeField]
    private List<EmperorRule> EmperorRules = new List<EmperorRule>();

    protected override void modelChanged()
    {
      Rules? rule = model.GetRule(RuleIndex);
      if (rule != null)
      {
        // First throws if no entry in EmperorRules is set up for this rule, so every rule that can
        // appear needs an entry.
        cachedEmperorRule = EmperorRules.First(a => a.rule == rule);
        image.sprite = cachedEmperorRule.Image;
      }
      else
      {
        transform.parent.gameObject.SetActive(false);
      }
    }

    public void ShowLargeRule()
    {
      CommandUtil.Execute(Finder.FindOrThrow<RulesDialogRenderer>().Show());
    }
  }
}
