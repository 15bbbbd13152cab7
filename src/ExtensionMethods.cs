/*
 * Reads values from a string-keyed dictionary, falling back to false, an empty string or 0 when a
 * key is missing, and writes values as their ToString text. Also builds an entity's attack ray.
 * The ray starts at the entity's position, raised by a height that depends on its walk type. It
 * points at a randomly tagged collider on the attack target, or along a direction taken from the
 * entity's rotation when no target or matching collider is found.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class ExtensionMethods {
    public static bool GetBool(this Dictionary<string, string> dictionary, string key) {
        if (!dictionary.ContainsKey(key))
            return false;
        bool result;
        // TryParse leaves result false when the text is not a valid boolean, so a stored "yes"
        // reads as false.
        bool.TryParse(dictionary[key], out result);
        return result;
    }
    public static string GetString(this Dictionary<string, string> dictionary, string key) {
        return dictionary.ContainsKey(key) ? dictionary[key] : string.Empty;
    }
    public static int GetInt(this Dictionary<string, string> dictionary, string key) {
        if (!dictionary.ContainsKey(key))
            return 0;
        int result;
        int.TryParse(dictionary[key], out result);
        return result;
    }
    /// <summary>
    /// Stores value.ToString(), so Set(key, 5) followed by GetInt(key) returns 5. A null value
    /// throws on ToString.
    /// </summary>
    public static void Set(this Dictionary<string, string> dictionary, string key, object value) {
        if (dictionary.ContainsKey(key))
            dictionary[key] = value.ToString();
        else
            dictionary.Add(key, value.ToString());
    }
    public static Ray GetAttackRay(this EntityAlive entityAlive) {
        return new Ray(entityAlive.GetAttackOrigin(), entityAlive.GetAttackVector());
    }
    public static Vector3 GetAttackOrigin(this EntityAlive entityAlive) {
        var attackOrigin = entityAlive.position + new Vector3(0f, entityAlive.GetAttackHeight(), 0f);
        return attackOrigin;
    }
    public static float GetAttackHeight(this EntityAlive entityAlive) {
        var walktype = entityAlive.GetWalkType();
        // Walk type 21 gives 0.2, 22 gives 0.5, and any other walk type gives 0.7.
        return walktype == 21 ? 0.2f : (walktype == 22 ? 0.5f : 0.7f);
    }
    public static Vector3 GetAttackVector(this EntityAlive entityAlive) {
        var attackTarget = entityAlive.GetAttackTarget();
        if (attackTarget == null)
            return entityAlive.GetDefaultLookVector();
        // One random body tag is drawn per call, and the first child collider carrying that tag is
        // used. If no child has it, the default look vector is returned.
        var collider = attackTarget.GetComponentsInChildren<Collider>().Where(x => x.CompareTag(RebirthUtilities.GetRandomBodyTag())).FirstOrDefault();
        if (collider == null)
            return entityAlive.GetDefaultLookVector();
        // The result is not normalized, so its length equals the distance to the collider.
        Vector3 attackVector = collider.transform.position - (entityAlive.transform.position + new Vector3(0f, entityAlive.GetAttackHeight(), 0f));
        return attackVector;
    }
    public static Vector3 GetDefaultLookVector(this EntityAlive entityAlive) {
        // Worked example: rotation (0,0,0) gives num = -1, z2 ≈ 0, num2 = -1 and y = 0, so the
        // vector is (0,0,1).
        float num = Mathf.Cos(entityAlive.rotation.y * 0.0175f - 3.1415927f);
        float z2 = Mathf.Sin(entityAlive.rotation.y * 0.0175f - 3.1415927f);
        float num2 = -Mathf.Cos(entityAlive.rotation.x * 0.0175f);
        float y = Mathf.Sin(entityAlive.rotation.x * 0.0175f);
        var result = new Vector3(z2 * num2, y, num * num2);
        return result;
    }
}
