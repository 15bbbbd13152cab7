/*
 * Shows a popup listing the local player's hired NPCs. On open it gathers the child hire-entry
 * controllers into entryList and blanks them. It then fills them in order from
 * RebirthManager.playerHires, using only entries whose playerID matches the player's entity id. A
 * hire whose entity is loaded gets that entity attached as its companion, unless the entity's
 * class carries the "temp" tag, in which case it is skipped. A hire with no matching entity is
 * still shown with its stored name, id and spawn position. entryList is rebuilt on each open and
 * emptied on close.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Remoting.Messaging;
using Audio;

class XUiC_ManageNPCs : XUiController
{
    public float uiTick = 0.5f;
    /// <summary>
    /// Static, so the timestamp is shared by every instance of this controller rather than kept per
    /// window.
    /// </summary>
    private static float uiCheck = 0f;
    public XUiV_Label LabelDescription;
    public XUiV_Panel Panel;
    private EntityPlayerLocal _player;
    private List<XUiC_HiredNPC> entryList = new List<XUiC_HiredNPC>();

    public override void Init()
    {
        base.Init();
        Panel = (XUiV_Panel)base.GetChildById("Popup").ViewComponent;
        (Panel.Controller.GetChildById("btnCancel") as XUiC_SimpleButton).OnPressed += this.BtnCancel_OnPressed;
        LabelDescription = (XUiV_Label)Panel.Controller.GetChildById("lblDescription").ViewComponent;
    }

    public override void Update(float _dt)
    {
        base.Update(_dt);

        if (Time.time - uiCheck > uiTick)
        {
            uiCheck = Time.time;
        }
    }

    public override void OnOpen()
    {
        base.OnOpen();
        _player = xui.playerUI.entityPlayer;
        if (_player == null)
        {
            // With no local player the window closes itself at once and the hire list is never
            // filled.
            this.OnClose();
            return;
        }

        RefreshHires();
    }

    private void RefreshHires()
    {
        // OnClose clears entryList, so each open starts from an empty list; opening again without
        // a close would add every controller a second time.
        XUiC_HiredNPC[] controlers = GetChildrenByType<XUiC_HiredNPC>();
        foreach (XUiC_HiredNPC controler in controlers)
        {
            controler.ViewComponent.IsVisible = false;
            this.entryList.Add(controler);
        }

        // Every slot is blanked before filling, so a hire shown on a previous open does not linger
        // when fewer hires match now.
        foreach (XUiC_HiredNPC control in entryList)
        {
            control.SetCompanion(null);
            control.ViewComponent.IsVisible = false;
        }

        // index is the next free slot and only moves when a slot is filled, so a skipped "temp"
        // entity leaves no gap in the list.
        int index = 0;
        foreach (var hire in RebirthManager.playerHires)
        {
            if (hire.playerID == _player.entityId)
            {
                EntityNPCRebirth entity = GameManager.Instance.World.GetEntity(hire.hireID) as EntityNPCRebirth;
                if (entity != null)
                {
                    if (!entity.EntityClass.Tags.Test_AnySet(FastTags<TagGroup.Global>.Parse("temp")))
                    {
                        // Once every slot is used, the remaining hires are dropped; with 3 entry
                        // controllers and 5 matching hires, only the first 3 are shown.
                        if (index > this.entryList.Count - 1)
                        {
                            continue;
                        }

                        this.entryList[index].name = hire.name;
                        this.entryList[index].EntityID = hire.hireID;
                        this.entryList[index].position = hire.spawnPosition;
                        this.entryList[index].SetCompanion(entity);
                        this.entryList[index].ViewComponent.IsVisible = true;
                        index++;
                    }
                }
                else
                {
                    // This branch runs when GetEntity finds nothing or finds an entity that is not
                    // an EntityNPCRebirth; the slot is shown from the stored hire data with no
                    // companion attached.
                    if (index > this.entryList.Count - 1)
                    {
                        continue;
                    }

                    this.entryList[index].name = hire.name;
                    this.entryList[index].EntityID = hire.hireID;
                    this.entryList[index].position = hire.spawnPosition;
                    this.entryList[index].ViewComponent.IsVisible = true;
                    index++;
                }
            }
        }
    }

    private void BtnCancel_OnPressed(XUiController _sender, int _mouseButton)
    {
        xui.playerUI.windowManager.Close(windowGroup.ID);
    }

    public override void OnClose()
    {
        // HasWindow is checked first so that IsWindowOpen and Close are only called for a "dialog"
        // group that exists.
        if (xui.playerUI.windowManager.HasWindow("dialog") && xui.playerUI.windowManager.IsWindowOpen("dialog"))
            xui.playerUI.windowManager.Close("dialog");

        entryList.Clear();
        base.OnClose();
    }
}
