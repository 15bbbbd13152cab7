/*
 * Forces client-side fog colour, wind, rain and clouds from values parsed from XML attributes.
 * Each value has a sentinel default that leaves its setting untouched. ParseXmlAttribute fills the
 * fields and Execute applies them; a dedicated server skips everything.
 */
using System;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.Scripting;

public class MinEventActionChangeWeatherRebirth : MinEventActionRemoveBuff
{
    private string fogColor = "";

    private float windForce = 0f;

    /// <summary>
    /// -1 means "not set". Execute applies rain and clouds only when they are above -1.
    /// </summary>
    private float rain = -1f;

    private float clouds = -1f;

    public override void Execute(MinEventParams _params)
    {
        if (GameManager.IsDedicatedServer)
        {
            return;
        }
        // The split happens before the emptiness check, but the parts are used only when a colour
        // is given.
        string[] array = fogColor.Split(',');
        // An empty or whitespace-only fogColor leaves the fog alone.
        if (fogColor.Trim().Length > 0)
        {
            if (fogColor == "clear")
            {
                SkyManager.SetFogDebugColor(Color.grey);
            }
            else
            {
                // A colour needs at least three comma-separated floats as red, green and blue,
                // such as "0.5,0.4,0.3". Any extra parts are ignored.
                SkyManager.SetFogDebugColor(new Color(float.Parse(array[0]), float.Parse(array[1]), float.Parse(array[2])));
            }
        }
        // The default of 0 means no wind override, because only positive values pass. Larger
        // values are capped at 200.
        if (windForce > 0f)
        {
            WeatherManager.forceWind = Mathf.Clamp(windForce, -1f, 200f);
        }
        // Values above 1 are clamped to 1.
        if (rain > -1f)
        {
            WeatherManager.forceRain = Mathf.Clamp(rain, -1f, 1f);
        }
        if (clouds > -1f)
        {
            WeatherManager.forceClouds = Mathf.Clamp(clouds, -1f, 1f);
        }
    }

    public override bool ParseXmlAttribute(XAttribute _attribute)
    {
        if (base.ParseXmlAttribute(_attribute))
        {
            return true;
        }
        XName name = _attribute.Name;
        if (name == null)
        {
            return false;
        }
        if (name == "fogColor")
        {
            fogColor = _attribute.Value;
            return true;
        }
        if (name == "windForce")
        {
            windForce = float.Parse(_attribute.Value);
            return true;
        }
        if (name == "rain")
        {
            rain = float.Parse(_attribute.Value);
            return true;
        }
        if (name == "clouds")
        {
            clouds = float.Parse(_attribute.Value);
            return true;
        }
        return false;
    }
}
