/*
 * Groups SleeperGroupRebirth entries under min and max bounds; the full constructor stores the
 * caller's list reference itself, not a copy.
 */
using System.Collections.Generic;

public class RebirthEntityGroup
{
    public int min;
    public int max;
    public List<SleeperGroupRebirth> entities = new List<SleeperGroupRebirth>();

    public RebirthEntityGroup()
    {

    }

    public RebirthEntityGroup(int _min, int _max, List<SleeperGroupRebirth> _entities)
    {
        min = _min;
        max = _max;
        entities = _entities;
    }
}
