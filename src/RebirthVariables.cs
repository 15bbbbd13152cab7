using System;
using Platform;
using UnityEngine;
using Random = System.Random;

public partial class RebirthVariables {
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class RandomWeapon {
        public ItemValue Weapon { get; set; }
        public WeaponType Type { get; set; }

        /// <summary>
        /// Pairs an item with whether it is used as a melee or a ranged weapon, so callers can pick
        /// handling by type without inspecting the item.
        /// </summary>
        public RandomWeapon(ItemValue weapon, WeaponType type) {
            Weapon = weapon;
            Type = type;
        }
    }

    public enum WeaponType {
        Melee,
        Ranged
    }
}
