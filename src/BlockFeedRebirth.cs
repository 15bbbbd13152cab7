/*
 * Extends a loot block with settings read from block properties in Init: an update rate that
 * becomes the block's tick rate, an entity range, and a nest resource name and quantity.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

public class BlockFeedRebirth : BlockLoot
{
    protected float updateRate = 5f;
    public String contentName = "";
    public String strNestResource = "ZalroDexWoodStick";
    public int numNestResourceQuantity = 5;
    public float maxRange = 10;
    public Stopwatch watch = new Stopwatch();
    private List<EntityAlive> entsInRange;

    public override void Init()
    {
        base.Init();
        if (this.Properties.Values.ContainsKey("UpdateRate"))
        {
            updateRate = StringParsers.ParseFloat(this.Properties.Values["UpdateRate"]);
        }
        if (this.Properties.Values.ContainsKey("MaxEntityRange"))
        {
            maxRange = StringParsers.ParseFloat(this.Properties.Values["MaxEntityRange"]);
        }
        if (base.Properties.Values.ContainsKey("NestResource"))
        {
            this.strNestResource = base.Properties.Values["NestResource"];

        }
        if (base.Properties.Values.ContainsKey("NestResourceQuantity"))
        {
            // The quantity is parsed as a float and cut to an int, so 5.9 gives 5.
            this.numNestResourceQuantity = (int)StringParsers.ParseFloat(base.Properties.Values["NestResourceQuantity"]);

        }
    }

    private byte convertRotation(
     BlockValue _oldBV,
     BlockValue _newBV)
    {
        // Keeps the old block's rotation and ignores the new block value.
        return _oldBV.rotation;
    }

    public override ulong GetTickRate()
    {

        // Converts updateRate to ticks at 20 ticks per second, so the default of 5 gives 100.
        return (ulong)(updateRate * 20);
    }
}
