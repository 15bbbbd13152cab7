/// <summary>
/// Main menu variant that, outside dedicated servers, wires an extra link button and rewrites the
/// version label to show the mod's version next to the game's version, also writing the mod version
/// to the log.
/// </summary>
public class XUiC_MainMenuRebirth : XUiC_MainMenu
{
    public XUiC_SimpleButton btnRebirthDiscord;

    public override void Init()
    {
        base.Init();
        // Dedicated servers skip this block, so the button field stays null there.
        if (!GameManager.IsDedicatedServer)
        {
            btnRebirthDiscord = base.GetChildById("btnRebirthDiscord") as XUiC_SimpleButton;
            btnRebirthDiscord.OnPressed += new XUiEvent_OnPressEventHandler(this.btnRebirthDiscord_OnPressed);
            
            var window = this.xui.playerUI.nguiWindowManager.GetWindow(EnumNGUIWindow.Version);
            var component = window.GetComponent<UILabel>();
            var version = ModManager.GetMod("zzz_REBIRTH__Utils", true);
            
            component.text = $"[bf9ad9]REBIRTH[-] {version.Version?.ToString()} / {Constants.cVersionInformation.LongString}";
            
            Log.Out("Rebirth Version: " + (version.Version?.ToString()));
        }
    }
    
    private void btnRebirthDiscord_OnPressed(XUiController _sender, int _mouseButton)
    {
        // Opens the external link in the system's default handler.
        UnityEngine.Application.OpenURL("https://community.example/discord");
    }
}
