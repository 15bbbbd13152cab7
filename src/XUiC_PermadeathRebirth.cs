/*
 * Info popup showing a permadeath notice. On open it fills the description label with one of two
 * localized texts chosen at random. The tiptext and tiptitle bindings expose TipText and TipTitle,
 * whose setters mark the controller dirty so that Update refreshes the bindings once. Pressing the
 * "clickable" child closes the window group. On close, any CloseEvent is fired once and then
 * cleared, and a non-empty nextTip starts a coroutine.
 */
using Audio;
using System.Collections;
using UnityEngine;

public class XUiC_PermadeathRebirth : XUiController
{
    private string tipText = "";
    private string tipTitle = "";
    private string nextTip = "";
    public XUiV_Rect Panel;
    public XUiV_Label Description;

    public string TipText
    {
        get
        {
            return this.tipText;
        }
        set
        {
            this.tipText = value;
            this.IsDirty = true;
        }
    }

    public string TipTitle
    {
        get
        {
            return this.tipTitle;
        }
        set
        {
            this.tipTitle = value;
            this.IsDirty = true;
        }
    }

    public ToolTipEvent CloseEvent
    {
        get;
        set;
    }

    public override bool GetBindingValue(ref string value, string bindingName)
    {
        string bindingKey;
        if ((bindingKey = bindingName) != null)
        {
            if (bindingKey == "tiptext")
            {
                value = this.TipText;
                return true;
            }
            if (bindingKey == "tiptitle")
            {
                value = this.TipTitle;
                return true;
            }
        }
        // Unknown binding names return false here instead of being passed to the base class.
        return false;
    }

    public override void Init()
    {
        base.Init();

        XUiV_Button child = (XUiV_Button)base.GetChildById("clickable").ViewComponent;
        child.Controller.OnPress += closeButton_OnPress;

        Panel = (XUiV_Rect)base.GetChildById("content").ViewComponent;
        Description = (XUiV_Label)Panel.Controller.GetChildById("descriptionText").ViewComponent;
    }

    private void closeButton_OnPress(XUiController _sender, int _mouseButton)
    {
        xui.playerUI.windowManager.Close(base.WindowGroup.ID);
    }

    public override void OnOpen()
    {
        // Unity's int Range excludes the maximum, so this yields 1 or 2 and picks key
        // "infoZalroDexPermadeath1" or "...2".
        int randomTipIndex = UnityEngine.Random.Range(1, 3);
        string text = Localization.Get("infoZalroDexPermadeath" + randomTipIndex.ToString(), false);
        this.Description.Text = text;
        base.OnOpen();
    }

    public override void Update(float _dt)
    {
        base.Update(_dt);
        // Bindings are refreshed only after a property change, and the flag is cleared so the
        // refresh happens once per change.
        if (this.IsDirty)
        {
            base.RefreshBindings(true);
            this.IsDirty = false;
        }
    }

    public override void OnClose()
    {
        // base.OnClose runs before the CloseEvent is handled.
        base.OnClose();
        if (this.CloseEvent != null)
        {
            this.CloseEvent.HandleEvent();
            // The event is cleared after firing, so each assignment is handled at most once.
            this.CloseEvent = null;
        }

        if (this.nextTip != "")
        {
            GameManager.Instance.StartCoroutine(this.openTipLater(this.nextTip, this.xui.playerUI.entityPlayer));
            // Cleared after queuing, so the same tip starts only one coroutine.
            this.nextTip = "";
        }
    }

    protected IEnumerator openTipLater(string tip, EntityPlayerLocal player)
    {
        yield return new WaitForSeconds(0.5f);
    }
}
