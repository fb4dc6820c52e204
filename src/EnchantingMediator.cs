/*
 * Mediator that opens and closes the enchanting, hero-selection and rule panels in response to
 * EnchantingNote notifications, taking instances from Pool on the 2D UI layer and recycling them
 * on hide. Each panel field doubles as the shown flag, so a repeated show is ignored for the first
 * two panels. Opening the enchanting panel first hides every active fixed-depth panel and
 * remembers them, and hiding it reactivates that remembered set.
 */
using System.Collections.Generic;

using JZWLEngine.Managers;

using PureMVC.Patterns;
using PureMVC.Interfaces;

using UnityEngine;

using NetProtocol;

public class EnchantingMediator : Mediator
{
    public static string NAME = "EnchantingMediator";

    EnchantingPanel _enchantingPanel;
    SelectHeroPanel _selectHeroPanel;
    EnchantingRulePanel _enchantingRulePanel;

    List<Panel> _enterShownPanels;

    public EnchantingMediator()
        : base(NAME)
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void OnRemove()
    {

    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> notifications = new List<string>();
        notifications.Add(EnchantingNote.SHOW_ENCHANTING_PANEL);
        notifications.Add(EnchantingNote.HIDE_ENCHANTING_PANEL);
        notifications.Add(EnchantingNote.UPDATE_ENCHANTING_PANEL);
        notifications.Add(EnchantingNote.SHOW_ENCHATING_SELECT_HERO_PANEL);
        notifications.Add(EnchantingNote.HIDE_ENCHATING_SELECT_HERO_PANEL);
        notifications.Add(EnchantingNote.SHOW_ENCHANTING_RULE_PANEL);
        notifications.Add(EnchantingNote.HIDE_ENCHANTING_RULE_PANEL);

        return notifications;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case EnchantingNote.SHOW_ENCHANTING_PANEL:

                // Other panels are hidden only on a real open, so _enterShownPanels is captured
                // once per opening.
                if (this._enchantingPanel == null)
                {
                    _HideEnterPanels();
                    this._enchantingPanel = Pool.Get("GUI_EnchantingPanel", Scene.Instance.uiLayer2D).GetComponent<EnchantingPanel>();
                    // A fresh panel starts in the no-hero-selected state.
                    _enchantingPanel.UpdateEnchantingPanel(EnchantingPanel.EnchantState.Not_Select_Hero, 0);
                }

                break;

            case EnchantingNote.HIDE_ENCHANTING_PANEL:

                if (_enchantingPanel != null)
                {
                    Pool.Recycle(_enchantingPanel.gameObject);
                    this._enchantingPanel = null;
                    // Restoration runs only when the panel existed, which is also when
                    // _enterShownPanels was filled.
                    _ShowEnterPanels();
                }
                break;

            case EnchantingNote.UPDATE_ENCHANTING_PANEL:

                if (this._enchantingPanel != null && notification.Body != null)
                {
                    // Body must be an object array holding an EnchantState followed by a boxed
                    // int; any other shape fails the casts.
                    object[] bodys = (object[])notification.Body;
                    this._enchantingPanel.UpdateEnchantingPanel((EnchantingPanel.EnchantState)bodys[0], (int)bodys[1]);
                }
                break;

            case EnchantingNote.SHOW_ENCHATING_SELECT_HERO_PANEL:

                if (_selectHeroPanel == null)
                {
                    this._selectHeroPanel = Pool.Get("GUI_SelectHeroPanel", Scene.Instance.uiLayer2D).GetComponent<SelectHeroPanel>();
                    _selectHeroPanel.UpdateSelectHeroPanel();
                }
                break;

            case EnchantingNote.HIDE_ENCHATING_SELECT_HERO_PANEL:

                if (_selectHeroPanel != null)
                {
                    Pool.Recycle(_selectHeroPanel.gameObject);
                    this._selectHeroPanel = null;
                }
                break;

            case EnchantingNote.SHOW_ENCHANTING_RULE_PANEL:

                if (this._enchantingRulePanel == null)
                {
                    this._enchantingRulePanel = Pool.Get("GUI_EnchantingRulePanel", Scene.Instance.uiLayer2D).GetComponent<EnchantingRulePanel>();
                }

                // The rule panel is refreshed on every show, including when it is already open.
                this._enchantingRulePanel.UpdateEnchantingRulePanel();

                break;

            case EnchantingNote.HIDE_ENCHANTING_RULE_PANEL:

                if (this._enchantingRulePanel != null)
                {
                    Pool.Recycle(_enchantingRulePanel.gameObject);
                    this._enchantingRulePanel = null;
                }
                break;

        }
    }

    void _HideEnterPanels()
    {
        // Only panels active at this moment are recorded, so panels that were already hidden stay
        // hidden on restore.
        _enterShownPanels = Panel.allPanelsWithFixDepth.FindAll(p => p.gameObject.activeSelf);
        // justHide is set on all recorded panels before any is deactivated, so each one carries
        // the flag while it turns off.
        _enterShownPanels.ForEach(p => p.justHide = true);
        _enterShownPanels.ForEach(p =>
        {
            p.gameObject.SetActive(false);
        });
    }

    void _ShowEnterPanels()
    {
        _enterShownPanels.ForEach(p =>
        {
            // Entries that Unity has destroyed in the meantime compare equal to null and are
            // skipped.
            if (p != null)
            {
                p.gameObject.SetActive(true);
            }
        });

        // justHide is cleared only after every panel is active again, mirroring the order used
        // when hiding.
        _enterShownPanels.ForEach(p =>
        {
            if (p != null)
            {
                p.justHide = false;
            }
        });

        _enterShownPanels = null;
    }
}
