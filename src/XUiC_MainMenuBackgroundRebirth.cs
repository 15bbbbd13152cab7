/*
 * Shows a randomly chosen menu background image from a mod folder, picking a new one when the view
 * opens and then every 20 seconds during updates. A static pool of indices, shared by every
 * instance, is drawn from without repeats until it runs out and is refilled. Each newly loaded
 * texture replaces the one this instance loaded before, which is then destroyed.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class XUiC_MainMenuBackgroundRebirth : XUiController
{
    /// <summary>
    /// Indices not yet shown; being static, the no-repeat cycle carries across menu openings and
    /// instances.
    /// </summary>
    private static List<int> backgroundLeft = new List<int>();

    private XUiV_Texture mainMenuTexture;

    private Texture2D loadedTexture;

    public override void Init()
    {
        base.Init();
        mainMenuTexture = base.GetChildById("menuBG").ViewComponent as XUiV_Texture;
    }

    public override bool ParseAttribute(string _name, string _value, XUiController _parent)
    {
        return false;
    }

    public void GetImage()
    {
        string userModsFolder = GameIO.GetUserGameDataDir() + "/Mods";
        // On macOS the data path sits one folder deeper inside the app bundle, hence the extra
        // "..".
        string gameModsFolder = (Application.platform == RuntimePlatform.OSXPlayer) ? (Application.dataPath + "/../../Mods") : (Application.dataPath + "/../Mods");
        string modPath = "";
        // A copy in the game's own Mods folder takes priority over one in the user data folder.
        if (Directory.Exists(gameModsFolder + "/zzz_REBIRTH__Utils"))
        {
            modPath = gameModsFolder + "/zzz_REBIRTH__Utils/Resources/Backgrounds/";
        }
        else
        {
            modPath = userModsFolder + "/zzz_REBIRTH__Utils/Resources/Backgrounds/";
        }
        string[] files = Directory.GetFiles(modPath, "Menu*.jpg");

        // Refilled with indices 0 through 80 only once every index has been drawn.
        if (backgroundLeft.Count == 0)
        {
            for (int i = 0; i < 81; i++)
            {
                backgroundLeft.Add(i);
            }
        }
        // The integer overload of Range excludes its upper bound, so with 5 indices left this
        // picks a position from 0 to 3.
        int number = UnityEngine.Random.Range(0, backgroundLeft.Count - 1);
        int image = backgroundLeft[number];
        backgroundLeft.Remove(image);

        if (File.Exists(files[image]))
        {
            Texture2D texture2D = new Texture2D(0, 0, TextureFormat.RGB24, mipChain: false);
            ImageConversion.LoadImage(texture2D, File.ReadAllBytes(files[image]));
            mainMenuTexture.Texture = texture2D;
            // The old texture is destroyed only after the new one is assigned, so its memory is
            // released without leaving the view empty.
            if (loadedTexture != null)
            {
                UnityEngine.Object.Destroy(loadedTexture);
            }
            loadedTexture = texture2D;
        }
    }

    public override void Update(float _dt)
    {
        float delay = 20f;
        // The last-change time is kept in a shared variable rather than on this controller, so all
        // instances follow one timer.
        if (Time.time - RebirthVariables.menuBackgroundCheck > delay)
        {
            RebirthVariables.menuBackgroundCheck = Time.time;
            GetImage();
        }
        base.Update(_dt);
    }

    public override void OnOpen()
    {
        GetImage();
        base.OnOpen();
    }
}
